// the start: builds the level as its scene would, steps it with the keys held on standard input, prints what happens
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

class Level
{
	static GameObject player, securityCamera;
	static GameManager manager;
	static List<GameObject> police;

	/// <summary>
	/// SetBuild loads scene 0 at once, so Build has run before the first line is read. Each input
	/// line then holds both axes for its whole run of steps.
	/// </summary>
	static void Main () {
		SceneManager.SetBuild(("Level", Build));
		int step = 0;
		string line;
		// a line a time: horizontal vertical steps
		while ((line = Console.ReadLine()) != null)
		{
			// A line like "0 1 50" holds up for 50 steps, one second at the stub's 0.02 s a step.
			// A line with fewer than three numbers throws on keys[1] or keys[2].
			float[] keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
			Input.SetAxis("Horizontal", keys[0]);
			Input.SetAxis("Vertical", keys[1]);
			for (int i = 0; i < keys[2]; i++)
			{
				Engine.Step();
				// The step count runs on across lines, so a report comes every 25 frames, half a
				// second of game time, however the lines split the steps.
				if (++step % 25 == 0)
				{
					// GUI.drawn is cleared before each frame's OnGUI, so the marks printed are
					// those of the last step only.
					Console.WriteLine($"step {step}: player {(Vector2)player.transform.position} facing {Facing(player)}; police {string.Join(" ", police.Select(p => (Vector2)p.transform.position))}; camera facing {Facing(securityCamera)}; minimap marks {string.Join(" ", GUI.drawn.Select(d => new Vector2(d.position.x, d.position.y)))}; game over panel {manager.gameOverPanel.activeSelf}, win panel {manager.winPanel.activeSelf}");
				}
			}
		}
	}

	/// <summary>
	/// The turn about z in degrees from the y axis, counterclockwise, kept in 0 to 359. For a
	/// quarter turn left, up = (-1, 0) and atan2(1, 0) gives 90. Adding 360 before the remainder
	/// keeps negative angles positive.
	/// </summary>
	static int Facing (GameObject thing) => (int)Math.Round(Mathf.Atan2(-thing.transform.up.x, thing.transform.up.y) * Mathf.Rad2Deg + 360) % 360;

	static GameObject Thing (string name, float x, float y, float radius, bool isTrigger) {
		GameObject thing = new GameObject(name) { tag = name };
		thing.transform.position = new Vector3(x, y, 0);
		Collider2D collider = thing.AddComponent<Collider2D>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
		return thing;
	}

	/// <summary>
	/// SceneManager calls this on every load, reloads included, and each call resets the statics
	/// the printout reads.
	/// </summary>
	static void Build () {
		Console.WriteLine("scene Level loads");
		GameObject gameManager = new GameObject("GameManager");
		manager = gameManager.AddComponent<GameManager>();
		manager.gameOverPanel = new GameObject("GameOverPanel");
		manager.winPanel = new GameObject("WinPanel");
		manager.audio = gameManager.AddComponent<AudioSource>();
		// nextSceneIndex stays 0: the build holds this one level

		player = Thing("Player", 0, 0, 0.4f, false);
		// This must be set before Patrol runs, as each police's ray mask is 1 << player.layer.
		player.layer = 8;
		player.AddComponent<Rigidbody2D>().drag = 2;
		player.AddComponent<Animator>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.speed = 10;
		movement.rotationSpeed = 3;
		movement.gameManager = gameManager;
		movement.gameOverDelay = 1;

		new GameObject("MainCamera").AddComponent<CameraFollow>().player = player;
		// This Camera is the game's own script with a player field. The UnityEngine.Camera on the
		// same object holds the view size.
		Camera minimapCamera = new GameObject("MinimapCamera").AddComponent<Camera>();
		minimapCamera.gameObject.AddComponent<UnityEngine.Camera>().orthographicSize = 10;
		minimapCamera.player = player;
		Minimap minimap = minimapCamera.gameObject.AddComponent<Minimap>();
		minimap.player = player.transform;
		// a blank placeholder for the icon's art
		minimap.Icon = new Sprite { texture = new Texture2D(4, 4) };
		minimap.MinimapCam = minimapCamera;
		minimap.Size = new Vector2(100, 100);
		// Patrol reads player, so the player is built first. The same list feeds the minimap and
		// the printout.
		minimap.Enemies = police = new List<GameObject> { Patrol(gameManager, 4, 2), Patrol(gameManager, -8, 4) };

		// the camera's view is a trigger ahead of it, so it sweeps as the camera turns
		securityCamera = Thing("SecurityCamera", 0, -3, 1.5f, true);
		// The offset turns with the object, so unturned, the view is a circle of radius 1.5 about
		// the origin.
		securityCamera.GetComponent<Collider2D>().offset = new Vector2(0, 3);
		CameraScript sweep = securityCamera.AddComponent<CameraScript>();
		sweep.gameManager = gameManager;
		sweep.rotationSpeed = 1;
		sweep.startRotation = 135;
		sweep.endRotation = 225;
		sweep.alarm = securityCamera.AddComponent<AudioSource>();

		// With radii 0.5 and 0.4, the player touches the money once their centres are nearer than
		// 0.9.
		Money money = Thing("Money", 0, 10, 0.5f, true).AddComponent<Money>();
		money.player = player;
		money.gameManager = gameManager;
		money.winDelay = 1;
	}

	// a police going round the square of side 4 from its lower left corner at x, y
	static GameObject Patrol (GameObject gameManager, float x, float y) {
		GameObject officer = Thing("Police", x, y, 0.25f, false);
		officer.transform.parent = gameManager.transform;
		officer.AddComponent<Rigidbody2D>().drag = 2;
		// This is a second, larger trigger on the body's object. The physics stub never pairs two
		// colliders of one object.
		Collider2D sight = officer.AddComponent<Collider2D>();
		sight.radius = 2;
		sight.isTrigger = true;
		EnemyScript enemy = officer.AddComponent<EnemyScript>();
		enemy.player = player;
		enemy.layerMask = 1 << player.layer;
		// The nodes point up, right, down and left, a clockwise round. Patrol(4, 2) gets corners
		// (4, 2), (4, 6), (8, 6) and (8, 2), and Direction up matches the first.
		enemy.PatrolNodes = new List<GameObject> { Node(x, y, 0, 1), Node(x, y + 4, 1, 0), Node(x + 4, y + 4, 0, -1), Node(x + 4, y, -1, 0) };
		enemy.Direction = Vector3.up;
		enemy.patrolSpeed = 2;
		enemy.speed = 3;
		enemy.diameter = 0.5f;
		enemy.audio = officer.AddComponent<AudioSource>();
		return officer;
	}

	static GameObject Node (float x, float y, float dx, float dy) {
		GameObject node = Thing("PatrolNode", x, y, 0.25f, true);
		node.AddComponent<PatrolNode>().Directions = new List<Vector3> { new Vector3(dx, dy, 0) };
		return node;
	}
}
