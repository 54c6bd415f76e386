// Stand-in for the Unity engine, not Unity's code: time, input, screen, levels, saved prefs and
// the frame loop that runs the scripts (Engine, the host's side: build settings, loads, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>deltaTime is the frame time times timeScale; the level clock is scaled too.</summary>
		public static float deltaTime, timeScale = 1, timeSinceLevelLoad;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode? keyUp;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.scenes, name)); }
	}

	/// <summary>Kept in a file beside the program and read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, int> values = File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value)); }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>The host's side: the build settings, the loaded scene and one frame at a time, 60 a second.</summary>
	public static class Engine
	{
		public static string[] scenes = new string[0];
		/// <summary>The host builds the named scene's objects.</summary>
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> dying = new List<GameObject>();
		internal static int pending = -1;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
		}

		/// <summary>Drops the scene with its coroutines, resets the level clock and builds the new one.</summary>
		public static void Load(int index)
		{
			objects.Clear();
			dying.Clear();
			routines.Clear();
			touching.Clear();
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index];
			build(scenes[index]);
		}

		/// <summary>One frame with this input alone: Awake, Start, Update, coroutines, LateUpdate,
		/// contacts, OnGUI; then time advances, destroyed objects go and a requested level loads.</summary>
		public static void Step(Touch? touch = null, KeyCode? keyUp = null)
		{
			Input.touches = touch.HasValue ? new[] { touch.Value } : new Touch[0];
			Input.keyUp = keyUp;
			Time.deltaTime = Time.timeScale / 60;
			Awake(objects);
			Each("Start");
			Each("Update");
			foreach (var c in Live().SelectMany(g => g.components).ToList())
				c.Tick();
			foreach (var routine in routines.ToList())
				Resume(routine);
			Each("LateUpdate");
			Contacts();
			Each("OnGUI");
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var g in dying.SelectMany(Tree).ToList())
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
			}
			dying.Clear();
			if (pending >= 0)
			{
				var index = pending;
				pending = -1;
				Load(index);
			}
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }
		internal static List<Collider> Colliders() { return Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList(); }
		static IEnumerable<GameObject> Tree(GameObject g) { return g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g); }

		/// <summary>Awake once for each script of an active object, enabled or not.</summary>
		internal static void Awake(IEnumerable<GameObject> found)
		{
			foreach (var script in found.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (!script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake");
				}
		}

		/// <summary>Start runs once, before an enabled script's first Update; the rest only after it.</summary>
		static void Each(string methodName)
		{
			foreach (var script in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (script.enabled && script.gameObject.activeInHierarchy && script.started != (methodName == "Start"))
				{
					script.started = true;
					Call(script, methodName);
				}
		}

		internal static void Call(MonoBehaviour script, string methodName, object value = null)
		{
			var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Resume(routine);
		}

		/// <summary>Runs a coroutine to its next yield once its wait, in scaled time, is over.</summary>
		static void Resume(Routine routine)
		{
			if (!routine.owner.gameObject.activeInHierarchy)
				routines.Remove(routine);
			else if (Time.timeSinceLevelLoad >= routine.until)
			{
				if (!routine.steps.MoveNext())
					routines.Remove(routine);
				else if (routine.steps.Current is WaitForSeconds wait)
					routine.until = Time.timeSinceLevelLoad + wait.seconds;
			}
		}

		/// <summary>Each active object with a Rigidbody and a Collider against every other active
		/// Collider: both get OnCollisionEnter on starting to overlap and OnCollisionExit on parting.</summary>
		static void Contacts()
		{
			var colliders = Colliders();
			foreach (var moving in colliders.Where(c => c.rigidbody != null))
				foreach (var other in colliders.Where(c => c != moving))
				{
					bool overlap = Vector3.Distance(moving.transform.position, other.transform.position) < moving.radius + other.radius;
					if (overlap == touching.Contains((moving, other)))
						continue;
					if (overlap)
						touching.Add((moving, other));
					else
						touching.Remove((moving, other));
					var message = overlap ? "OnCollisionEnter" : "OnCollisionExit";
					moving.gameObject.SendMessage(message, new Collision(other));
					other.gameObject.SendMessage(message, new Collision(moving));
				}
		}
	}
}
