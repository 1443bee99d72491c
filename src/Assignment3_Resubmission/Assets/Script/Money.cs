using UnityEngine;
using UnityEngine.SceneManagement;

public class Money : MonoBehaviour {


	// variables srtting up the player data
	public GameObject player;

	public GameObject gameManager;

	// how long to wait before winning
	public float winDelay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// if the player collides with the money
	// then contact the game manager and let it know the player wins
	void OnTriggerEnter2D (Collider2D other)
	{
		// this code us used strictly for mtesting purposes
		Debug.Log("MONEY!");

		// we check the tag on the player 
		if (other.gameObject.CompareTag("Player"))
		{
		
			print("win");

			// winDelay goes to Win as its float argument. Only colliders tagged Player win;
			// everything else just logs.
			gameManager.SendMessage("Win", winDelay);
		}
	}
}
