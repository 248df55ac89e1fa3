/*
 * Stand-in for the Unity engine's input and immediate-mode GUI (UnityEngine), which this project does
 * not rebuild. The hosting program sets the touches and keys of each frame; GUI records what it is
 * asked to draw, and a button reports a click when a touch ends inside it.
 */
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		/// <summary>This frame's touches, in screen pixels from the bottom-left.</summary>
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysDown = new List<KeyCode>();

		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
	}

	public enum EventType { Layout, mouseDrag, mouseUp }

	public class Event {
		public static Event current = new Event();
		public EventType type;
		public Vector2 mousePosition;
		public int clickCount;
	}

	public class GUIStyle {
		public string name = "";
		public int fontSize;
	}

	public static class GUI {
		/// <summary>What the last frame's OnGUI calls drew, with screen rectangles from the bottom-left.</summary>
		public static List<string> drawn = new List<string>();

		static void record(string kind, Rect r, string text) {
			drawn.Add(kind + " \"" + text + "\" " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
		}

		public static void Label(Rect position, string text, GUIStyle style) { record("label", position, text); }

		/// <summary>GUI rectangles measure y from the top of the screen.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			record("button", position, text == "" ? style.name : text);
			foreach (Touch t in Input.touches) {
				if (t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			}
			return false;
		}
	}
}
