using UnityEngine;

/// <summary>
/// Same follow behaviour as Camera, but applied after all Update calls have run.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public GameObject player; // the camera now follows the player 

	// stores the offset of the camera from the player
	private Vector3 offset;

	// Use this for initialization
	void Start () {

		// setting the offset
		offset = transform.position - player.transform.position;
	}

	// NOTE: lateUpdate used so that the Camera Does not jitter like mad and moves in simultaneously with the player
	void LateUpdate () {

		// sets the position
		transform.position = player.transform.position + offset;
	
	}
}
