using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	// we are adding some assets inside the Unity editor
	public float speed;
	public float rotationSpeed;
	public GameObject gameManager;
	public float gameOverDelay;

	// an animator that will accompany the player when walking
	private Animator anim;

	// applying physics using a rigidbody
	private Rigidbody2D myRigidBody;

	// boolean for checking if the player is moving
	private bool isMoving;


	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		myRigidBody = GetComponent<Rigidbody2D>();
	}
	// the methods for moving the player

	// I use the fixed update for better physics and movement on collision
	void FixedUpdate () 
	{
	
		// applying axis to the horizontal and vertical of the player character
		float rotation = Input.GetAxis("Horizontal");
		float front_speed = Input.GetAxis("Vertical");

		// rotation based on how the arrow keys of horizontal are pressed
		transform.Rotate(0f, 0f, -rotation * rotationSpeed);

		// force applied to the player on its direction
		myRigidBody.AddForce(transform.up * front_speed * speed);

		// checking if the player is moving
		if(front_speed != 0)
		{
			// if the player is moving then applying movement to the player object within scene
			isMoving = true;
		}

		else {isMoving = false; }

		// The Animator must have a bool parameter named "Moving".
		Animation(isMoving);
	}

	// Update is called once per frame
	void Update () {
	
	}

	// NOTE: this animation code only works while the object is moving.
	// If the object is in any other form it will animate that way
	void Animation (bool isMoving) // true or false depending on if the animation is occuring
	{
		// setting the animation to playoe when the moving condition is present
		anim.SetBool("Moving", isMoving);
	}

	// defining game over
	void GameOver () // calls the game manager and shows that the game is over if the player dies
	{
		// Enemies send GameOver with no argument, so the delay always comes from this component.
		gameManager.SendMessage("GameOver", gameOverDelay);
	}
}
