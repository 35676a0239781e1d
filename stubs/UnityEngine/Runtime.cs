// Stand-in for the Unity engine: input, time, resources, saved preferences, the log and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { A, F, G, S, Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>
	/// The host sets what is held; what went down or up is worked out frame by frame.
	/// </summary>
	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseHeldBefore;
		internal static Touch[] touchesHeld = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return touchesHeld.ToArray(); } }
		public static int touchCount { get { return touchesHeld.Length; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseHeldBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseHeldBefore; }
	}

	/// <summary>
	/// A frame lasts 1/60 s; deltaTime is scaled, so a pause (timeScale 0) holds game time.
	/// </summary>
	public static class Time {
		internal const float frame = 1 / 60f;
		public static float timeScale = 1;
		internal static float time;
		public static float deltaTime { get { return frame * timeScale; } }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class TextAsset : Object {
		public string text;
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: a text file as a TextAsset, an image as
	/// a blank Texture2D or Sprite of its size, a missing one as null.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (Path.GetExtension(file) != ".png") return new TextAsset { name = path, text = File.ReadAllText(file) };
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D(png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
		}
		public static T Load<T>(string path) where T : Object {
			Object asset = Load(path);
			Texture2D texture = asset as Texture2D;
			if (typeof(T) == typeof(Sprite) && texture != null) return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) as T;
			return asset as T;
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Write(message.ToString()); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
	}

	public static class Application {
		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "fishing"); } }

		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void CaptureScreenshot(string path) { Debug.Log("Screenshot: " + path); }
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
	}
}
