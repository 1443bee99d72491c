using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the player, taken from where both sit in the scene at
/// start.
/// </summary>
public class Camera : MonoBehaviour {

	public GameObject player;

	public Vector3 offset;

	// Use this for initialization
	void Start () {

		// putting the offset as the difference between the camera and player
		offset = transform.position - player.transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {

		// setting the position of the camera and changing it based on the offset and position
		transform.position = player.transform.position + offset;
	}
}
