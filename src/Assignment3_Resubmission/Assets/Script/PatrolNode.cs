/*
 * Trigger that hands its direction list to entering Police-tagged enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatrolNode : MonoBehaviour {

	public List<Vector3> Directions;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Police")
		{
			// Direct picks one of these at random for the enemy's patrol.
			other.GetComponentInParent<EnemyScript>().Direct(Directions, transform);
		}
	}
}
