using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	// Use this for initialization

	// our variables are declared
	public GameObject gameOverPanel, winPanel; // these two display text relating to the outcome of the game
	public int nextSceneIndex; // indexing the scenes

	public AudioSource audio;

	// set them to false before start since the game has barely started LOL
	void Start () {

		gameOverPanel.SetActive(false);
		winPanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// this bit of code is involved with the camera rotation part, if the player is seen by the camera
	// then all enemies know the player is nearby and will start hunting them
	void PlayerSeenByCamera ()
	{
		// BroadcastMessage reaches only this object and its children, so only enemies placed under
		// the game manager get GoToPlayer.
		gameObject.BroadcastMessage("GoToPlayer");
	}

	// method made for if the player or code is in a condition that results in a game over
	void GameOver (float delay)
	{
		audio.Play();
		gameOverPanel.SetActive(true);
		// Each call queues its own restart after delay seconds. The scene is reloaded by name,
		// which resets all state.
		Invoke("Restart", delay);
	}

	// method for returning to the beginning of the scene if the player dies.
	void Restart ()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	// if the player collides with the money then it is time to end this level.
	void Win (float delay)
	{
		winPanel.SetActive(true);
		// nextSceneIndex is a build index, loaded once the win delay has passed.
		Invoke("NextScene", delay);
	}

	// method for ending the current scene and proceeding to the next level
	void NextScene()
	{
		SceneManager.LoadScene(nextSceneIndex);
	}
}
