using UnityEngine;

/// <summary>
/// Security camera that sweeps between two angles about the z axis and raises the alarm while the
/// player stays in its trigger.
/// </summary>
public class CameraScript : MonoBehaviour {

	// private stuff like the player bool and whether or not the player is visible
	// Note every asset declared here is defined in the unity editor
	public GameObject player;
	public GameObject gameManager;
	public float rotationSpeed;
	public float startRotation;
	public float endRotation;
	private float currentRotation;

	public AudioSource alarm;

	private bool rotateForward;
	private bool alarmPlay;

	// this is for raycasting to see if the object is within sight
	private bool inSight;

	// Use this for initialization
	void Start () {

		// assigns the player object by tag
		player = GameObject.FindGameObjectWithTag("Player");

		inSight = false;
		rotateForward = true;

		// The sweep always begins at startRotation, whatever rotation the object had in the scene.
		transform.rotation = Quaternion.AngleAxis(startRotation, Vector3.forward);
		currentRotation = startRotation;

		alarmPlay = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// note: this code is meant for the cameras to rotate as if it were like a security camera
		// the camera will rotate to a certain degree and will rotate back and forth in a pattern
		// the code for the rotation starts here

		if (currentRotation > endRotation)
		{
			rotateForward = false;
		}

		else if (currentRotation < startRotation)
		{
			rotateForward = true;
		}

		// The inclusive bounds let one more step pass each end: with start 0, end 90 and speed 2,
		// the angle reaches 92 before turning back and -2 before going forward again.
		if (currentRotation <= endRotation && rotateForward)
		{
			// the camera will rotate
			currentRotation += rotationSpeed;
			transform.rotation = Quaternion.AngleAxis(currentRotation, Vector3.forward);
		}

		else if (currentRotation >= startRotation && !rotateForward)
		{
			currentRotation -= rotationSpeed;
		}

		transform.rotation = Quaternion.AngleAxis(currentRotation, Vector3.forward);
		// this is the end of the rotation code

		// speak to the gameManager when the player is within the camera sight

		if (inSight)
		{
			// Sent every frame the player is in sight, so enemies keep getting pushed toward the
			// player.
			gameManager.gameObject.SendMessage("PlayerSeenByCamera");
		}
	
	}

	// if in area of the camera, send message to the gameManager and play an alarm
	void OnTriggerStay2D (Collider2D other)
	{
		if (other.gameObject == player)
		{
			// The first frame in the trigger plays the alarm. Later frames queue one reset 5
			// seconds out, so the alarm replays at most about every 5 seconds while the player
			// stays.
			if (!alarmPlay) {
				playAlarm(); 
			}

			else if (!IsInvoking("resetAlarm")) {
				Invoke("resetAlarm", 5); 
			}
			
			inSight = true;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		// Clears sight when any collider leaves, not only the player.
		inSight = false;
	}

	void playAlarm()
	{
		alarmPlay = true;

		alarm.Play();
	}

	void resetAlarm()
	{
		alarmPlay = false;
	}
}
