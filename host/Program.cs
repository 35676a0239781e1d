using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads Menu, then reads commands, one a line, and runs frames of 1/60 s.
/// </summary>
public static class Program {
	private static int fingerId;

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Run(line);
		}
	}

	public static void Start(int width = 1280, int height = 720) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Scenes.Register();
		Engine.SetScreen(width, height);
		Engine.Seed(1);
		Engine.LoadScene("Menu");
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		try {
			switch (a[0]) {
				case "click": Click(a); break;
				case "key": Hold(a[1], 0); break;
				case "hold": Hold(a[1], float.Parse(a[2])); break;
				case "touch": Touch(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3])); break;
				case "wait": Wait(float.Parse(a[1])); break;
				case "screen": Engine.SetScreen(int.Parse(a[1]), int.Parse(a[2])); Engine.Frame(); break;
				case "show": Show(); break;
				default: Console.WriteLine("commands: click NAME|X Y, key KEY, hold KEY SECONDS, touch X Y SECONDS, wait SECONDS, screen W H, show, quit"); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Console.WriteLine("bad command: " + line);
		}
	}

	static void Wait(float seconds) {
		for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--) Engine.Frame();
	}

	/// <summary>
	/// A press, a frame, a release, a frame, at a screen point or on the object with that name or text.
	/// </summary>
	static void Click(string[] a) {
		float x, y;
		if (a.Length != 3 || !float.TryParse(a[1], out x) || !float.TryParse(a[2], out y)) {
			string name = string.Join(" ", a.Skip(1));
			Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name || Text(t) == name);
			if (target == null) {
				Console.WriteLine("nothing named " + name);
				return;
			}
			Vector3 p = Camera.main.WorldToScreenPoint(target.position);
			x = p.x;
			y = p.y;
		}
		Engine.Mouse(true, x, y);
		Engine.Frame();
		Engine.Mouse(false, x, y);
		Engine.Frame();
	}

	static void Hold(string key, float seconds) {
		KeyCode code = (KeyCode)Enum.Parse(typeof(KeyCode), key, true);
		Engine.Hold(code, true);
		Wait(seconds);
		Engine.Hold(code, false);
		Engine.Frame();
	}

	/// <summary>
	/// A finger goes down, stays for the given time and is lifted.
	/// </summary>
	static void Touch(float x, float y, float seconds) {
		UnityEngine.Touch touch = new UnityEngine.Touch { position = new Vector2(x, y), fingerId = ++fingerId, phase = TouchPhase.Began };
		Engine.Touches(touch);
		Engine.Frame();
		touch.phase = TouchPhase.Stationary;
		Engine.Touches(touch);
		Wait(seconds);
		touch.phase = TouchPhase.Ended;
		Engine.Touches(touch);
		Engine.Frame();
		Engine.Touches();
	}

	static string Text(Transform t) {
		tk2dTextMesh tk = t.GetComponent<tk2dTextMesh>();
		TextMesh mesh = t.GetComponent<TextMesh>();
		return tk != null ? tk.text : mesh != null ? mesh.text : null;
	}

	/// <summary>
	/// The scene's name, then each active object: name, world and screen position, text, and
	/// whether it is dimmed or hidden.
	/// </summary>
	static void Show() {
		Console.WriteLine("scene " + Engine.scene);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>()) {
			int depth = 0;
			for (Transform p = t.parent; p != null; p = p.parent) depth++;
			Vector3 s = Camera.main.WorldToScreenPoint(t.position);
			string line = new string(' ', 2 + depth * 2) + t.name + " " + (Vector2)t.position + string.Format(" screen {0:0} {1:0}", s.x, s.y);
			string text = Text(t);
			if (text != null) line += " \"" + text + "\"";
			if (t.renderer != null && t.renderer.material.color.a < 1) line += " dimmed";
			if (t.renderer != null && !t.renderer.enabled) line += " hidden";
			Console.WriteLine(line);
		}
	}
}
