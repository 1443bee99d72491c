using UnityEngine;
using System.Collections.Generic;


public class Minimap : MonoBehaviour {

	public Transform player; // stores the player data (position/rotation)
	public Sprite Icon; // icon when we need to indicate to the player something
	/// <summary>
	/// Camera here is the project's own Camera script, not UnityEngine.Camera.
	/// </summary>
	public Camera MinimapCam; // the camera used for the minimap
	public Vector2 Size; // the size of the Minimap

	// a list of gameobjects for where everything is on the maps
	public List<GameObject> Enemies;

	private Camera camera;

	void OnGUI ()

	{
		// drawing the icon for the player and each enemy on the map
		drawIcon(player.position);

		foreach (GameObject enemy in Enemies)
		{
			drawIcon(enemy.transform.position);
		}
	}

	// the map sits in the top left corner with the minimap camera's view filling it, and the screen's y goes down
	void drawIcon (Vector3 position)
	{
		// The full name is needed because the project's Camera class hides UnityEngine.Camera.
		// Scale is pixels per world unit: with Size.y 200 and orthographicSize 10, an enemy 3
		// units right lands 30 px right of centre.
		Vector3 offset = (position - MinimapCam.transform.position) * (Size.y / 2 / MinimapCam.GetComponent<UnityEngine.Camera>().orthographicSize);

		// The y offset is subtracted because GUI y grows downward. The icon is drawn at its
		// texture size with its top-left corner, not its centre, on the point.
		GUI.DrawTexture(new Rect(Size.x / 2 + offset.x, Size.y / 2 - offset.y, Icon.texture.width, Icon.texture.height), Icon.texture);
	}
	// Use this for initialization
	void Start () {

		// gets the camera component on this object
		camera = GetComponent<Camera>();

	}
	
	// Update is called once per frame
	void Update () {

	}
}
