// Stand-in for the Unity engine's static services (not Unity): time, input, screen, application,
// debug output, saved preferences and 2D physics settings. Nothing here simulates physics.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's time, scaled by timeScale.</summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	/// <summary>The input of one frame; the host sets it before the frame, and the frame clears it.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool mouseDown, mouseUp;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>For the host: the finger touches (true) or leaves (false) the screen at that point this frame.</summary>
		public static void SetTouch(bool down, Vector3 position)
		{
			mousePosition = position;
			mouseDown = down;
			mouseUp = !down;
		}

		/// <summary>For the host: the key goes down this frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>A setting here: reachable unless the host or a test says otherwise.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static int loadedLevel { get { return Engine.loadedLevel; } }

		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(int level) { Engine.RequestLevel(level); }

		/// <summary>Prints the address; opens nothing.</summary>
		public static void OpenURL(string url) { Engine.Log("open page: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("log: " + message); }
	}

	/// <summary>Saved preferences, kept in a text file (key, tab, value a line) at <see cref="path"/>.</summary>
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
		static Dictionary<string, string> values;

		/// <summary>A setting: the file that holds the preferences; tests point it at a temporary one.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 2) values[parts[0]] = parts[1];
				}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>Records the pair; the host reports no contact between ignored layers.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }
	}
}
