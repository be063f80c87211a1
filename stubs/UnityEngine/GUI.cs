// A stand-in for the Unity engine: immediate-mode GUI. Controls react to the current event; during
// Repaint each one is recorded with its absolute rect and its text or texture name.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Each control is recorded with its absolute rect during Repaint instead of being drawn, and
	/// other event types only drive clicks. BeginGroup and BeginArea push an offset that Record
	/// adds and Event.mousePosition subtracts, and EndGroup pops it.
	/// </summary>
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint, Layout, Used }
	public enum ScaleMode { StretchToFill }
	public enum TextAnchor { MiddleCenter }
	public enum ImagePosition { ImageAbove }

	public class Event {
		public static Event current;
		public EventType type;
		public int button;
		public int clickCount;
		private Vector2 screenMousePosition = Input.guiMousePosition;

		internal Event(EventType type) { this.type = type; }

		// relative to the current group or area
		public Vector2 mousePosition { get { return screenMousePosition - GUI.offset; } }

		public void Use() { type = EventType.Used; }
	}

	// host: a control drawn in the last frame
	public class DrawnControl {
		public string kind;
		public Rect rect;
		public string text;
		public string image;

		public override string ToString() { return (kind + " " + rect + " " + text.Replace("\n", "\\n") + " " + image).Trim(); }
	}

	public class GUIContent {
		public string text;
		public Texture image;

		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class RectOffset {
		public int top;
	}

	public class GUIStyle {
		public string name = string.Empty;
		public ImagePosition imagePosition;
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public GUIStyleState onNormal = new GUIStyleState();

		public static GUIStyle none { get { return new GUIStyle(); } }

		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }

		// With on set, the onNormal background is drawn behind the content.
		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) {
			string text = content.text;
			if (on && onNormal.background != null) {
				text += " [" + onNormal.background.name + "]";
			}
			GUI.Record("Style", position, text, content.image);
		}

		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) {
			Draw(position, new GUIContent(text), isHover, isActive, on, hasKeyboardFocus);
		}
	}

	public class GUISkin : Object { }

	public static class GUI {
		private static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static Vector2 offset;
		internal static float layoutY;
		internal static float layoutWidth;

		public static GUISkin skin { get; set; }

		internal static void Reset() {
			groups.Clear();
			offset = Vector2.zero;
			layoutY = 0;
			layoutWidth = Screen.width;
		}

		internal static void Record(string kind, Rect r, string text, Texture image) {
			if (Event.current.type != EventType.Repaint) {
				return;
			}
			Engine.Drawn.Add(new DrawnControl { kind = kind, rect = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height), text = text ?? string.Empty, image = image ? image.name : string.Empty });
		}

		private static bool Clicked(Rect position) {
			// Any MouseUp inside the rect counts as a click here, with no MouseDown needed first,
			// unlike Unity, which needs the press to have started on the same control.
			if (Event.current.type == EventType.MouseUp && position.Contains(Event.current.mousePosition)) {
				Event.current.Use();
				return true;
			}
			return false;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, GUIStyle.none); }
		public static bool Button(Rect position, Texture image) {
			Record("Button", position, null, image);
			return Clicked(position);
		}
		public static bool Button(Rect position, string text, GUIStyle style) {
			Record("Button", position, string.IsNullOrEmpty(text) ? style.name : text, null);
			return Clicked(position);
		}

		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		/// <summary>
		/// The style is ignored in this stub, unlike Unity, which lays the text out with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image); }
		/// <summary>
		/// The scale mode, alpha blending and aspect are ignored here, unlike Unity, which fits and
		/// blends the texture by them.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		public static void BeginGroup(Rect position) { BeginGroup(position, string.Empty, GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position, string.Empty, style); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) {
			if (text.Length > 0) {
				Record("Group", position, text, null);
			}
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = groups.Pop(); }
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {
			GUI.BeginGroup(screenRect);
			GUI.layoutY = 0;
			GUI.layoutWidth = screenRect.width;
		}

		public static void EndArea() { GUI.EndGroup(); }

		public static void Label(string text) { GUI.Label(GUILayoutUtility.GetRect(new GUIContent(text), GUIStyle.none), text, GUIStyle.none); }
		public static bool Button(string text) { return GUI.Button(GUILayoutUtility.GetRect(new GUIContent(text), GUIStyle.none), text); }
	}

	public static class GUILayoutUtility {
		// Controls are stacked top to bottom, a line of 24 pixels each, as wide as the area.
		public static Rect GetRect(GUIContent content, GUIStyle style) {
			GUI.layoutY += 24;
			return new Rect(0, GUI.layoutY - 24, GUI.layoutWidth, 24);
		}
	}
}
