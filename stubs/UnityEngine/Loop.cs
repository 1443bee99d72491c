// stand-in for the unity engine, not unity itself: the frame loop, time, input, logging, gui and scenes
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// the host steps the loop, a frame a call
	public static class Engine
	{
		public static void Step () {
			foreach (MonoBehaviour behaviour in SceneManager.All<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			Call("FixedUpdate");
			Physics2D.Step();
			foreach (var invoke in SceneManager.invokes.Where(i => i.time <= Time.time).ToList())
			{
				SceneManager.invokes.Remove(invoke);
				invoke.behaviour.Call(invoke.methodName);
			}
			Call("Update");
			Call("LateUpdate");
			GUI.drawn.Clear();
			Call("OnGUI");
			Time.frame++;
			SceneManager.LoadPending();
		}

		static void Call (string methodName) { SceneManager.All<MonoBehaviour>().ForEach(b => b.Call(methodName)); }
	}

	public static class Time
	{
		internal static int frame;

		/// <summary>
		/// Fixed at 0.02 here; in Unity deltaTime is the length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => frame * deltaTime;
	}

	// the host holds the keys
	public static class Input
	{
		static Dictionary<string, float> axes = new();

		/// <summary>
		/// An unset axis gives 0 here; Unity throws for an axis its input settings don't define.
		/// </summary>
		public static float GetAxis (string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }

		// nothing is drawn here
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	// no renderer: what was drawn in the last frame, for the host to read
	public static class GUI
	{
		public static readonly List<(Rect position, Texture2D image)> drawn = new();

		public static void DrawTexture (Rect position, Texture2D image) { drawn.Add((position, image)); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		internal static List<GameObject> objects = new();
		internal static List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new();
		static (string name, Action fill)[] build = { };
		static Scene active;
		static int pending = -1;

		internal static List<T> All<T> () => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

		// the host gives the build's scenes in order, each with what fills it, and the first loads at once
		public static void SetBuild (params (string name, Action fill)[] scenes) {
			build = scenes;
			pending = 0;
			LoadPending();
		}

		public static Scene GetActiveScene () => active;

		// as in unity, the scene changes at the end of the frame
		public static void LoadScene (string sceneName) { pending = Array.FindIndex(build, s => s.name == sceneName); }

		public static void LoadScene (int sceneBuildIndex) { pending = sceneBuildIndex; }

		// every object and pending invoke of the old scene ends, and the new one is filled
		internal static void LoadPending () {
			if (pending < 0)
			{
				return;
			}
			objects.Clear();
			invokes.Clear();
			Physics2D.touching.Clear();
			active = new Scene { name = build[pending].name, buildIndex = pending };
			pending = -1;
			build[active.buildIndex].fill();
		}
	}
}
