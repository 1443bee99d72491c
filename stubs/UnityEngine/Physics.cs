// stand-in for the unity engine, not unity itself: 2d bodies, circle colliders, contacts and rays
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float drag;
		public Vector2 velocity;

		public void AddForce (Vector2 force) { velocity += force * Time.deltaTime; }
	}

	// a circle, its offset turned with the object
	public class Collider2D : Component
	{
		public float radius = 0.5f;
		public Vector2 offset;
		public bool isTrigger;

		internal Vector2 centre => transform.position + transform.rotation * offset;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public struct RaycastHit2D
	{
		public Transform transform;
	}

	public static class Physics2D
	{
		// the pairs of colliders that overlapped in the last step
		internal static HashSet<(Collider2D, Collider2D)> touching = new();

		// the nearest collider on a layer in the mask; a ray that starts inside a circle hits it at once
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			direction = direction * (1 / direction.magnitude);
			foreach (Collider2D collider in SceneManager.All<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector2 from = origin - collider.centre;
				float along = Vector2.Dot(from, direction), inside = Vector2.Dot(from, from) - collider.radius * collider.radius;
				float at = inside <= 0 ? 0 : along * along < inside ? -1 : -along - (float)Math.Sqrt(along * along - inside);
				if (at >= 0 && at <= distance)
				{
					distance = at;
					hit.transform = collider.transform;
				}
			}
			return hit;
		}

		// moves the bodies, then tells the colliders that part, meet and stay
		internal static void Step () {
			foreach (Rigidbody2D body in SceneManager.All<Rigidbody2D>())
			{
				body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			// Contacts are found here for any two colliders, with no Rigidbody2D needed, and
			// overlapping bodies are never pushed apart; Unity needs a Rigidbody2D on one and
			// separates solid bodies.
			List<Collider2D> colliders = SceneManager.All<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && !(a.isTrigger && b.isTrigger) && Vector2.Distance(a.centre, b.centre) < a.radius + b.radius)
					{
						now.Add((a, b));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
			{
				Tell("OnTriggerExit2D", a, b);
			}
			HashSet<(Collider2D, Collider2D)> before = touching;
			touching = now;
			foreach ((Collider2D a, Collider2D b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				if (!before.Contains((a, b)))
				{
					Tell(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a, b);
				}
				if (trigger)
				{
					Tell("OnTriggerStay2D", a, b);
				}
			}
		}

		// both objects are told, each with the other's collider or a collision naming the other's object
		static void Tell (string message, Collider2D a, Collider2D b) {
			bool collision = message == "OnCollisionEnter2D";
			a.gameObject.SendMessage(message, collision ? new Collision2D { gameObject = b.gameObject } : b, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(message, collision ? new Collision2D { gameObject = a.gameObject } : a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
