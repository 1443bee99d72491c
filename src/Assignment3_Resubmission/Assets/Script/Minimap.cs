using UnityEngine;
using System.Collections.Generic;


public class Minimap : MonoBehaviour {

	public Transform player; // stores the player data (position/rotation)
	public Sprite Icon; // icon when we need to indicate to the player something
	public Camera MinimapCam; // the camera used for the minimap
	public Vector2 Size; // the size of the Minimap

	// a list of gameobjects for where everything is on the maps
	public List<GameObject> Enemies;

	private Camera camera;

	void OnGUI ()

	{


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
