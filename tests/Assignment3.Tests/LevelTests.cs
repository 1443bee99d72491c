// one class, as the engine's state is shared
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// xUnit makes a new instance per test and runs one class's tests one at a time. The constructor's
/// load clears objects, invokes and contacts, but Time and Input keep their values from earlier
/// tests.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Counts loads of scene 0. It is 1 after the constructor and goes up by one on each reload.
	/// </summary>
	int loads;

	// a fresh scene, with a next one in the build
	public LevelTests () { SceneManager.SetBuild(("Test", () => loads++), ("Next", () => { })); }

	/// <summary>
	/// Each step is 0.02 s of Time.time, so 50 steps make one second.
	/// </summary>
	static void Steps (int count) {
		for (int i = 0; i < count; i++)
		{
			Engine.Step();
		}
	}

	/// <summary>
	/// The angle is signed, from -180 to 180, unlike the program's 0 to 359, so a clockwise turn
	/// reads negative.
	/// </summary>
	static float Facing (Transform transform) => (float)Math.Round(Mathf.Atan2(-transform.up.x, transform.up.y) * Mathf.Rad2Deg);

	static GameObject Thing (string name, float x, float y, float radius, bool isTrigger = false) {
		GameObject thing = new GameObject(name) { tag = name };
		thing.transform.position = new Vector3(x, y, 0);
		Collider2D collider = thing.AddComponent<Collider2D>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
		return thing;
	}

	static GameObject Player (float x, float y) {
		GameObject player = Thing("Player", x, y, 0.5f);
		player.layer = 8;
		player.AddComponent<Rigidbody2D>();
		return player;
	}

	// a body, a sight trigger of radius 2, and followRange 2 as the script has it
	static EnemyScript Police (GameObject player, float x, float y) {
		GameObject officer = Thing("Police", x, y, 0.25f);
		officer.AddComponent<Rigidbody2D>();
		Collider2D sight = officer.AddComponent<Collider2D>();
		sight.radius = 2;
		sight.isTrigger = true;
		EnemyScript enemy = officer.AddComponent<EnemyScript>();
		enemy.player = player;
		enemy.layerMask = 1 << 8;
		enemy.Direction = Vector3.up;
		enemy.patrolSpeed = 1;
		enemy.audio = officer.AddComponent<AudioSource>();
		return enemy;
	}

	static GameManager Manager () {
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.gameOverPanel = new GameObject("GameOverPanel");
		manager.winPanel = new GameObject("WinPanel");
		manager.audio = manager.gameObject.AddComponent<AudioSource>();
		return manager;
	}

	[Fact]
	public void DrivingPushesAlongTheFacingAndTurns () {
		GameObject player = Player(0, 0);
		Animator anim = player.AddComponent<Animator>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.speed = 10;
		movement.rotationSpeed = 5;
		// A quarter turn clockwise points up along +x, so throttle pushes in +x only.
		player.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 1);
		Steps(1);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y, 4);
		Assert.True(anim.GetBool("Moving"));

		// right turns it clockwise
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 0);
		// Two steps at rotationSpeed 5 take the facing from -90 to -100, 5 degrees a step.
		Steps(2);
		Assert.Equal(-100, Facing(player.transform));
		Assert.False(anim.GetBool("Moving"));
	}

	[Fact]
	public void CamerasKeepTheirOffsetToThePlayer () {
		GameObject player = Player(0, 0);
		GameObject main = Thing("Main", 1, 2, 0.1f);
		main.AddComponent<CameraFollow>().player = player;
		GameObject minimap = Thing("Minimap", -3, 1, 0.1f);
		minimap.AddComponent<Camera>().player = player;
		// The first step runs each script's Start with the player still at the origin. The
		// expected positions are the player's new place plus the start offsets (1, 2) and (-3, 1).
		Steps(1);
		player.transform.position = new Vector3(5, 5, 0);
		Steps(1);
		Assert.Equal(new Vector3(6, 7, 0), main.transform.position);
		Assert.Equal(new Vector3(2, 6, 0), minimap.transform.position);
	}

	[Fact]
	public void SecurityCameraSweepsBackAndForth () {
		CameraScript sweep = new GameObject("Camera").AddComponent<CameraScript>();
		sweep.rotationSpeed = 4;
		sweep.endRotation = 10;
		List<float> facings = new List<float>();
		for (int i = 0; i < 8; i++)
		{
			Steps(1);
			facings.Add(Facing(sweep.transform));
		}
		// startRotation stays 0. The list turns back only after a step passes an end: at 12,
		// beyond 10, and at -4, below 0.
		Assert.Equal(new float[] { 4, 8, 12, 8, 4, 0, -4, 0 }, facings);
	}

	[Fact]
	public void CameraSeeingThePlayerSendsEveryPolice () {
		GameManager manager = Manager();
		GameObject player = Player(0, 10);
		EnemyScript left = Police(player, -10, -0.5f);
		EnemyScript right = Police(player, 10, -0.5f);
		left.transform.parent = right.transform.parent = manager.transform;
		CameraScript sweep = Thing("Camera", 0, 0, 1, true).AddComponent<CameraScript>();
		sweep.gameManager = manager.gameObject;
		sweep.alarm = sweep.gameObject.AddComponent<AudioSource>();

		// a police alone in the view sets off nothing
		Police(player, 0, 0);
		Steps(1);
		Assert.False(sweep.alarm.isPlaying);
		Assert.Equal(0, left.GetComponent<Rigidbody2D>().velocity.x);

		// The player is now 0.5 from the view's centre, under 1 + 0.5, so it enters the view.
		player.transform.position = new Vector3(0, -0.5f, 0);
		Steps(1);
		Assert.True(sweep.alarm.isPlaying);
		Assert.True(left.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.True(right.GetComponent<Rigidbody2D>().velocity.x < 0);
		// Left, at x = -10, now faces +x, toward the player.
		Assert.Equal(-90, Facing(left.transform));

		// held in view, the alarm sounds again after five seconds, not each step
		Steps(260);
		// 260 steps is 5.2 s, past one wait. With the flag cleared, 10 more steps show no sound
		// straight after.
		sweep.alarm.isPlaying = false;
		Steps(10);
		Assert.False(sweep.alarm.isPlaying);
	}

	[Fact]
	public void PoliceChaseWhomTheyNearOrSeeElsePatrol () {
		GameObject player = Player(0, 0);
		EnemyScript near = Police(player, -3, 0);
		near.followRange = 4;
		// This police is 2.2 away, beyond followRange 2, but its sight trigger of 2 and the
		// player's 0.5 overlap, and its ray is clear.
		EnemyScript seeing = Police(player, 2.2f, 0);
		// a wall on a layer of the mask stands in this one's ray
		EnemyScript blocked = Police(player, 0, -2.2f);
		blocked.layerMask = 1 << 8 | 1 << 9;
		// The wall spans y -1.5 to -0.9, between blocked at -2.2 and the player's edge at -0.5, so
		// the ray meets the wall first.
		Thing("Wall", 0, -1.2f, 0.3f).layer = 9;
		Steps(2);
		Assert.True(near.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Equal(-90, Facing(near.transform));
		Assert.True(seeing.GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.Equal(0, blocked.GetComponent<Rigidbody2D>().velocity.y);
		// With no velocity it still moved up 0.04, which fits two steps at patrolSpeed 1 and 0.02
		// s.
		Assert.Equal(-2.16f, blocked.transform.position.y, 4);
	}

	[Fact]
	public void PatrolNodesTurnPoliceOnly () {
		GameObject player = Player(200, 0);
		EnemyScript enemy = Police(player, 0, 0);
		enemy.diameter = 0.5f;
		Thing("Node", 0, 1, 0.25f, true).AddComponent<PatrolNode>().Directions = new List<Vector3> { Vector3.right };
		// the player on a node, beyond the police's ray, changes nothing
		Thing("Node", 200, 0, 0.25f, true).AddComponent<PatrolNode>().Directions = new List<Vector3> { Vector3.up };

		// it takes the node's direction once it is diameter past where it entered
		Steps(45);
		Assert.Equal(Vector3.up, enemy.Direction);
		Steps(15);
		Assert.Equal(Vector3.right, enemy.Direction);
	}

	[Fact]
	public void PoliceTouchingThePlayerEndsTheGameAndRestarts () {
		GameManager manager = Manager();
		GameObject player = Player(0, 0);
		player.AddComponent<Animator>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.gameManager = manager.gameObject;
		movement.gameOverDelay = 1;
		EnemyScript enemy = Police(player, 0, 10);
		Steps(1);
		Assert.False(manager.gameOverPanel.activeSelf);

		// The bodies are 0.6 apart, under 0.25 + 0.5, so they collide.
		enemy.transform.position = new Vector3(0, 0.6f, 0);
		Steps(1);
		Assert.True(enemy.audio.isPlaying);
		Assert.True(manager.audio.isPlaying);
		Assert.True(manager.gameOverPanel.activeSelf);
		// The delay is 50 steps. At 46 steps after the touch the scene is still up; at 56, scene 0
		// has reloaded.
		Steps(45);
		Assert.Equal(1, loads);
		Steps(10);
		Assert.Equal(2, loads);
	}

	[Fact]
	public void MoneyWinsForThePlayerOnly () {
		GameManager manager = Manager();
		// Index 1 of the constructor's build is Next, the scene expected after the win.
		manager.nextSceneIndex = 1;
		GameObject player = Player(5, 0);
		Money money = Thing("Money", 0, 0, 0.5f, true).AddComponent<Money>();
		money.gameManager = manager.gameObject;
		money.winDelay = 1;
		// A police body overlapping the money at the origin must not win.
		Thing("Police", 0, 0, 0.25f);
		Steps(1);
		Assert.False(manager.winPanel.activeSelf);

		player.transform.position = new Vector3(0, 0.9f, 0);
		Steps(1);
		Assert.True(manager.winPanel.activeSelf);
		Steps(45);
		Assert.Equal("Test", SceneManager.GetActiveScene().name);
		Steps(10);
		Assert.Equal("Next", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MinimapMarksThePlayerAndThePoliceFromItsCamera () {
		GameObject player = Player(3, 4);
		Camera camera = Thing("Minimap", 1, 1, 0.1f).AddComponent<Camera>();
		camera.player = player;
		Minimap minimap = camera.gameObject.AddComponent<Minimap>();
		minimap.player = player.transform;
		minimap.Icon = new Sprite { texture = new Texture2D(4, 4) };
		minimap.MinimapCam = camera;
		camera.gameObject.AddComponent<UnityEngine.Camera>().orthographicSize = 8;
		minimap.Size = new Vector2(100, 80);
		minimap.Enemies = new List<GameObject> { Thing("Police", -5, 2, 0.25f) };
		Steps(1);
		// The expected numbers fit 80 / (2 × 8) = 5 per unit about the map centre (50, 40), with y
		// pointing down. The player, 2 right and 3 up of the camera, gives (60, 25). The police, 6
		// left and 1 up, gives (20, 35).
		Assert.Equal(new[] { (60f, 25f), (20f, 35f) }, GUI.drawn.Select(d => (d.position.x, d.position.y)));
	}
}
