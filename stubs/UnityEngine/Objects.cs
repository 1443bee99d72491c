// stand-in for the unity engine, not unity itself: game objects, components and messages by name
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal List<Component> components = new();

		// a new object belongs to the active scene
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public GameObject gameObject => this;

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public bool CompareTag (string tag) => this.tag == tag;

		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject FindGameObjectWithTag (string tag) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

		/// <summary>
		/// The options are ignored here; in Unity, RequireReceiver logs an error when nothing has
		/// the method.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = 0) { Send(new[] { this }, methodName, value); }

		// the object and all below it in the hierarchy
		public void BroadcastMessage (string methodName) { Send(SceneManager.objects.Where(o => o.transform.IsChildOf(transform)), methodName, null); }

		// to every behaviour of those objects
		static void Send (IEnumerable<GameObject> to, string methodName, object value) { to.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().ForEach(b => b.Call(methodName, value)); }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T>();

		public T GetComponentInParent<T> () {
			T found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
		}
	}

	// world positions only; the parent is for the hierarchy
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 up => rotation * Vector3.up;

		// in 2d only the turn about z
		public void Rotate (float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.AngleAxis(zAngle, Vector3.forward); }

		public bool IsChildOf (Transform parent) => this == parent || this.parent != null && this.parent.IsChildOf(parent);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print (object message) { Debug.Log(message); }

		public void Invoke (string methodName, float time) { SceneManager.invokes.Add((this, methodName, Time.time + time)); }

		public bool IsInvoking (string methodName) => SceneManager.invokes.Exists(i => i.behaviour == this && i.methodName == methodName);

		// calls the method of that name, private ones too; an inactive object gets no calls
		internal void Call (string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || !gameObject.activeSelf)
			{
				return;
			}
			method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new();

		public void SetBool (string name, bool value) { bools[name] = value; }

		public bool GetBool (string name) => bools.TryGetValue(name, out bool value) && value;
	}

	// no sound here: it says whose sound plays
	public class AudioSource : Component
	{
		/// <summary>
		/// A settable field that stays true here; in Unity isPlaying is read-only and turns false
		/// when the clip ends.
		/// </summary>
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Debug.Log(gameObject.name + " plays its sound");
		}
	}

	// only the half height of its view in world units
	public class Camera : Component
	{
		public float orthographicSize = 5;
	}

	public class Texture2D
	{
		public int width, height;

		public Texture2D (int width, int height) { (this.width, this.height) = (width, height); }
	}

	public class Sprite
	{
		public Texture2D texture;
	}
}
