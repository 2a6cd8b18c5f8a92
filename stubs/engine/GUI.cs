// Stand-in of the engine's immediate-mode GUI and gizmos (UnityEngine): a text field returns what the
// host typed, labels are recorded, a button returns true when the host pressed it. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
	}

	public class GUISkin : Object
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		static string typed;
		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; } = new GUISkin();
		// Host: the buttons pressed and the labels drawn in the last frame.
		public static readonly List<string> labels = new List<string>();
		static readonly List<string> pressed = new List<string>();

		// Host: what the user types into the on-screen text field, taken by its next draw.
		public static void Type(string text) { typed = text; }
		public static void Press(string buttonText) { pressed.Add(buttonText); }

		internal static void BeginFrame() { labels.Clear(); }
		internal static void Reset() { typed = null; labels.Clear(); pressed.Clear(); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (typed == null) return text;
			string result = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return result;
		}

		internal static bool TakePress(string text) { return pressed.Remove(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.labels.Add(text); }
		public static bool Button(string text) { GUI.labels.Add("[" + text + "]"); return GUI.TakePress(text); }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
