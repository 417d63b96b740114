// A stand-in for the Unity engine: the player loop, one frame a call, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Host-facing, not a Unity member: what Unity's player does with the build settings' scenes.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static bool quit;
		internal static List<(string name, Action build)> levels;
		internal static List<Object> dead = new List<Object>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static int next = -1;

		public static void Begin(params (string name, Action build)[] buildSettings)
		{
			levels = buildSettings.ToList();
			PlayerPrefs.prefs.Clear();
			Input.held = new HashSet<string>();
			quit = false;
			Load(0);
		}

		public static void Frame(IEnumerable<string> buttons, Dictionary<string, float> axes)
		{
			Input.last = Input.held;
			Input.held = new HashSet<string>(buttons);
			Input.axes = axes;
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
			// times per frame.
			Run("FixedUpdate");
			Physics2D.Step();
			Run("Update");
			foreach (var c in coroutines.ToArray())
				if (c.at <= Time.timeSinceLevelLoad && c.owner.gameObject)
				{
					coroutines.Remove(c);
					Resume(c.owner, c.routine);
				}
			GUI.drawn.Clear();
			Run("OnGUI");
			foreach (Object o in dead)
			{
				o.destroyed = true;
				scene.Remove(o as GameObject);
			}
			dead.Clear();
			if (next >= 0) Load(next);
			else Time.timeSinceLevelLoad += Time.deltaTime;
		}

		internal static void LoadLevel(int index) { next = index; }

		static void Load(int index)
		{
			scene.Clear();
			coroutines.Clear();
			next = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].name;
			Time.timeSinceLevelLoad = 0;
			levels[index].build();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		}

		static void Run(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started) Call(b, method);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.timeSinceLevelLoad + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Call(Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Engine.levels.Count; } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s, so Update and FixedUpdate always see the same step, unlike Unity, where
		/// deltaTime varies from frame to frame.
		/// </summary>
		public static float deltaTime { get { return .02f; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool anyKeyDown { get { return held.Any(b => !last.Contains(b)); } }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !last.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && last.Contains(name); }
		/// <summary>
		/// Returns the typed value unchanged, unlike Unity, which smooths GetAxis for keyboard
		/// input.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, float> prefs = new Dictionary<string, float>();

		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out float v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"), path + ".*").FirstOrDefault();
			// Only .png and .guiskin files load, as Texture2D and GUISkin; any other asset type
			// gives null here, unlike Unity.
			switch (Path.GetExtension(file))
			{
			case ".png": return new Texture2D { name = path };
			case ".guiskin": return new GUISkin { name = path };
			default: return null;
			}
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
