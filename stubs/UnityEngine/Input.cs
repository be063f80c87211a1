// A stand-in for the Unity engine: input, fed by the host for each frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { P, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		private static readonly HashSet<string> held = new HashSet<string>();
		private static readonly HashSet<string> down = new HashSet<string>();
		private static readonly HashSet<string> up = new HashSet<string>();
		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		private static readonly List<Touch> touches = new List<Touch>();
		private static int mouseUp = -1;
		internal static readonly List<Event> events = new List<Event>();

		// screen point with the origin bottom left, as in Unity
		public static Vector3 mousePosition { get; private set; }
		internal static Vector2 guiMousePosition { get { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); } }

		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return mouseUp == button; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// host: a virtual button goes down or up in the next frame and stays held in between
		public static void SetButton(string name, bool pressed) {
			if (pressed && held.Add(name)) {
				down.Add(name);
			} else if (!pressed && held.Remove(name)) {
				up.Add(name);
			}
		}

		// host: the key is down in the next frame
		public static void PressKey(KeyCode key) { keys.Add(key); }

		// host: the mouse moves to the screen point x, y (origin top left)
		public static void MoveMouse(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0); }

		// host: a mouse event for the next frame's OnGUI at the mouse's place
		public static void MouseEvent(EventType type, int button, int clickCount) {
			events.Add(new Event(type) { button = button, clickCount = clickCount });
			if (type == EventType.MouseUp) {
				mouseUp = button;
			}
		}

		// host: one touch at the screen point x, y (origin top left) for the next frame
		public static void AddTouch(float x, float y) { touches.Add(new Touch { position = new Vector2(x, Screen.height - y) }); }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			keys.Clear();
			touches.Clear();
			events.Clear();
			mouseUp = -1;
		}

		internal static void Reset() {
			EndFrame();
			held.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
