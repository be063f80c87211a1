// The host's part, standing in for the engine: it loads the game's first scene and turns typed
// commands, one a line, into frames and input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Start("PlayerPrefs.txt", args.Contains("touch"));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
		PlayerPrefs.Save();
	}

	// A fresh engine with the scenes registered and startmenu loaded and drawn; touch: the slot
	// scenes are those of a touch build.
	public static void Start(string playerPrefsPath, bool touch = false) {
		Engine.Reset(playerPrefsPath);
		Scenes.Register(touch);
		Application.LoadLevel("startmenu");
		Engine.Frame();
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float[] n = words.Skip(1).Select(w => { float f; return float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN; }).ToArray();
		switch (words[0]) {
		case "load":
			Application.LoadLevel(rest);
			Engine.Frame();
			break;
		case "frames":
			for (int i = 0; i < n[0]; i++) {
				Engine.Frame();
			}
			break;
		case "mouse":
			Input.MoveMouse(n[0], n[1]);
			Engine.Frame();
			break;
		case "click":
		case "doubleclick":
			Vector2 p = n.Length == 2 && !float.IsNaN(n[0] + n[1]) ? new Vector2(n[0], n[1]) : Find(rest);
			Input.MoveMouse(p.x, p.y);
			int count = words[0] == "click" ? 1 : 2;
			Input.MouseEvent(EventType.MouseDown, 0, count);
			Engine.Frame();
			Input.MouseEvent(EventType.MouseUp, 0, count);
			Engine.Frame();
			break;
		case "drag":
		case "rightdrag":
			int button = words[0] == "drag" ? 0 : 1;
			Input.MoveMouse(n[0], n[1]);
			Input.MouseEvent(EventType.MouseDown, button, 1);
			Engine.Frame();
			for (int i = 0; i <= 3; i++) {
				Input.MoveMouse(n[0] + (n[2] - n[0]) * i / 3, n[1] + (n[3] - n[1]) * i / 3);
				Input.MouseEvent(EventType.MouseDrag, button, 1);
				Engine.Frame();
			}
			Input.MouseEvent(EventType.MouseUp, button, 1);
			Engine.Frame();
			break;
		case "press":
		case "release":
			Input.SetButton(rest, words[0] == "press");
			Engine.Frame();
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
			Engine.Frame();
			break;
		case "touch":
			Input.AddTouch(n[0], n[1]);
			Engine.Frame();
			break;
		case "show":
			foreach (DrawnControl control in Engine.Drawn) {
				Engine.Output.WriteLine(control);
			}
			break;
		case "objects":
			if (rest.Length == 0) {
				foreach (var group in Engine.Objects.GroupBy(go => go.name)) {
					Engine.Output.WriteLine(group.Key + ": " + group.Count());
				}
			} else {
				foreach (GameObject go in Engine.Objects.Where(go => go.name == rest)) {
					Vector3 screen = Camera.main ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
					Engine.Output.WriteLine(go.name + " world " + go.transform.position + " screen " + new Vector2(screen.x, Screen.height - screen.y));
				}
			}
			break;
		default:
			Engine.Output.WriteLine("Unknown command: " + line);
			break;
		}
	}

	// The centre of the control that the last frame drew with that text or texture name.
	static Vector2 Find(string label) {
		DrawnControl control = Engine.Drawn.FirstOrDefault(c => c.text == label || c.image == label);
		if (control == null) {
			Engine.Output.WriteLine("Nothing drawn is named " + label);
			return new Vector2(-1, -1);
		}
		return control.rect.center;
	}
}
