// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, PlayerPrefs and
// Resources. The host sets input and screen size before a frame; PlayerPrefs.Save writes the file
// named by the environment variable PLAYERPREFS_FILE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedDeltaTime = Engine.frameTime;
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input
	{
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// No touches are ever reported: touchCount is fixed at 0 and touches is empty, so GetTouch
		/// throws for every index, whereas Unity reports the device's touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An axis the host never set reads as 0 here; Unity throws an ArgumentException for an
		/// axis name that is not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		// Host side: what the player does before the next frame.
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !held[button]) down[button] = true;
			if (!pressed && held[button]) up[button] = true;
			held[button] = pressed;
		}
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keysHeld.Add(key)) keysDown.Add(key);
			if (!pressed) keysHeld.Remove(key);
		}
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			for (int i = 0; i < 3; i++) held[i] = false;
			keysHeld.Clear(); axes.Clear();
			mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float sleepTimeout;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// This is fixed at LinuxPlayer whatever the host runs on, while Unity gives the actual
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLevel(name); return new AsyncOperation(Engine.frameCount + 1); }
		public static void OpenURL(string url) { Engine.Emit("url " + url); }
		public static void Quit() { Engine.Emit("quit"); }
	}

	public class AsyncOperation : YieldInstruction
	{
		int doneAtFrame;
		internal AsyncOperation(int doneAtFrame) { this.doneAtFrame = doneAtFrame; }
		public bool isDone { get { return Engine.frameCount >= doneAtFrame; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(Engine.frameCount + 1); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); } }

		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static float GetFloat(string key, float defaultValue) { float v; return floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { floats[key] = value; }
		public static void DeleteAll() { ints.Clear(); floats.Clear(); }

		public static void Save()
		{
			if (string.IsNullOrEmpty(file)) return;
			IEnumerable<string> lines = ints.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => "int " + p.Key + " " + p.Value)
				.Concat(floats.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => "float " + p.Key + " " + p.Value.ToString("R", CultureInfo.InvariantCulture)));
			File.WriteAllLines(file, lines);
		}

		/// <summary>Reads the saved file back, as at the program's start.</summary>
		public static void Load()
		{
			DeleteAll();
			if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split(' ');
				if (parts.Length != 3) continue;
				if (parts[0] == "int") ints[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else floats[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
		}

		/// <summary>Every saved value, for the host's prefs command.</summary>
		public static IEnumerable<string> Dump()
		{
			return ints.Select(p => p.Key + " = " + p.Value).Concat(floats.Select(p => p.Key + " = " + p.Value.ToString(CultureInfo.InvariantCulture))).OrderBy(s => s, StringComparer.Ordinal);
		}
	}
}
