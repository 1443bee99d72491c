using UnityEngine;
using System.Collections.Generic;
using System;


//  NOTE be sure to import List and System at any time when you need to use them
// Dealing with the C# unity problem and using the stuff above.
 
public class EnemyScript : MonoBehaviour {


	// setting up player and stuff
	public GameObject player;

	// the distance from the object before the NPC picks up speed to chase
	public float followRange = 2f;

	// determining if the bool is in range
	private bool inRange;

	// determines of the enemy is within the player sight
	private bool inSight;

	// offset pointing towards the player
	public float offset = 0.25f;

	// moving down the patrol path
	public Vector3 Direction;

	// defining how fast the enemy object moves
	public float speed = 0.1f;

	// list of patrol nodes (gives enemies their squares to walk in)
	public List<GameObject>PatrolNodes;

	// making the enemies patrol
	private bool patroling = true;

	// how fast the enemies move
	public float patrolSpeed;

	// layermask for raycasting
	public LayerMask layerMask;

	// determining if the enemy is turning or not
	private bool turning;

	// used for emergencies
	private Vector3 contactPoint;

	// moving the enemy by a certain diameter
	public float diameter;

	// storing the direction
	private Vector3 direction;


	private Transform lastNode;


	// seeing if the enemy is returning to their patrol
	private bool returningToPatrol;

	public AudioSource audio;

	// Use this for initialization
	void Start () {

		// enemies are not in range at the start
		inRange = false;

		// enemies cant detect the player at the start
		inSight = false;

		// setting the last node to the current node
		lastNode = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// used for the enemies raycasting stuff 
	void FixedUpdate ()
	{
		// check to see if the player is in range
		checkIfInRange();

		// the movement code for the Enemies
		movement();

	}
		
	/// <summary>
	/// Sight needs both the player inside the trigger and the ray's first hit on layerMask tagged
	/// Player. When the ray hits nothing, transform is null and the tag is null, so the check
	/// fails.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		// assigning a variable to the direction between the enemy and player
		Vector2 direction = player.transform.position - transform.position;

		// using a layermask that draws a ray within a certain distance to see if the player is sight.
		string hitColliderTag = Physics2D.Raycast(transform.position, direction, 100, layerMask).transform?.gameObject.tag;

		// drawing the ray for debugging
		Debug.DrawRay(transform.position, direction, Color.blue);
			
		// if the player is within sight of the enemy then the enemies will chase the player
		// else if, they will not!
		// NOTE: we do an and conditional check to see if it is the player first and 
		// that the tag on the name is the player
		if (other.tag == "Player" && hitColliderTag == "Player")
		{
			inSight = true;
		}
	}

	/// <summary>
	/// Only the player leaving clears sight. Any collider leaving sets returningToPatrol.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{

		// if the player is in range of the enemy, then inSight becomes false
		if (other.tag == "Player") {inSight = false;}
	
		// enemies are basically telling the moveemnt method to change targets
		// that being from the player back to patrol if the player is out of range
		returningToPatrol = true;
	}

	// NOTE: all the functions are used throughout the movement function

	// method checking for the player and if the player is within range
	void checkIfInRange ()
	{
		// determines how close or far the player is from the enemy
		float distance = Vector2.Distance(transform.position, player.transform.position);

		// only apply the code if the assigned distance is greater than what we have indicated
		if (distance < followRange || inSight)
		{
			// Closeness alone is enough to start a chase, even without line of sight.
			inRange = true;

			// patroling will be false because the enemy is chasing the player!
			patroling = false;
		}
		else if (!inSight)
		{		
			inRange = false;
			patroling = true;
		}
	} // the end of the checkIfInRage function

	/// <summary>
	/// Runs from FixedUpdate. A chase pushes the Rigidbody2D with force, while patrolling moves the
	/// transform directly.
	/// </summary>
	void movement()
	{
		// the enemy will be attracted to the player when within the enemy range or sight
		if (inRange || inSight)
		{
			// the direction between the player and its position and moving towards the player
			Vector2 direction = player.transform.position - transform.position;

			// this line of code helps with the enemy turning towards the player with an increment
			float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

			// the Quarternion for the rotation of the enemy object up and down the map
			transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);

			// using the speed for the enemies running toward the player and keeping up with its speed
			GetComponent<Rigidbody2D>().AddForce(direction * speed);
		}
		// if the enemy does not meet either meeting conditions, then it must patrol!
		// enemies will only patrol if the player is not within range or line of sight
		else if (patroling)
		{
			// for the enemy patrolling the scene 
			float distancePatrol = patrolSpeed * Time.deltaTime;

			// moving along the patrol direction
			transform.position += Direction * distancePatrol;

			// the angle of the patrol direction
			float angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;

			// setting the quaternion to the direction 
			Quaternion toRotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);

			// setting up the rotation
			transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime * 10);

			// if the enemy reaches its max turn, then the direction is fixed in that way
			if (turning && Vector3.Distance(transform.position, contactPoint) > diameter)
			{

				// The random direction picked at a node is adopted only after the enemy has moved
				// more than diameter away from where it touched that node.
				Direction = direction;
			}
				
		}
		else
		{
			// this is when nothing in the above conditions are met, the enemy will stop moving for a bit.
			// I was kind of failing at getting the enemy to stop moving after awhile before I added this bit, 
			// nothing else seems to work, but thisp does the trick.

			GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		}

	}// end of movement function

	// Function that sends the enemy towards the player

	void GoToPlayer()
	{
		// this exact bit of code turns the enemy to the player and pushes it towards them
		Vector2 direction = player.transform.position - transform.position;
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

		transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
		GetComponent<Rigidbody2D>().AddForce(direction * speed);
	}

	// Used for finding the patrol ndoes and reaching them

	public void Direct(List<Vector3> Directions, Transform position)
	{
		// finding the direction out of all those possible
		System.Random rand = new System.Random();
		// The upper bound of Next is exclusive, so any entry can be picked. An empty Directions
		// list throws here.
		direction = Directions[rand.Next(0, Directions.Count)];

		// a little arbitrary, but setting the turning to true for the enemies
		turning = true;

		// point of contact is based on the current position of the enemy
		contactPoint = gameObject.transform.position;

		// setting the last position to the last node in the whole path
		lastNode = position;
	}


	// NOTE: this is for the confrontations in the GameManager, the enemies will cause a game over
	// if they collide with the player, this method helps carry out that function

	void OnCollisionEnter2D(Collision2D other)
	{
		audio.Play();
		// No argument is sent. Objects without a GameOver method, such as walls, ignore it, and
		// the sound still plays on every collision.
		other.gameObject.SendMessage("GameOver", SendMessageOptions.DontRequireReceiver);
	}
}
