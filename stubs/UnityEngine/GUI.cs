// Stand-in for the Unity engine: the immediate-mode GUI, GL, Graphics and Profiler. Nothing is drawn: the GUI keeps the
// texts of the buttons that the frame's OnGUI calls draw, and a button that a person presses (by its text) answers true in
// the next frame's OnGUI, as Unity's does on the click's release.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public static class GUI
	{
		public static int depth { get; set; }

		static List<string> s_Drawing = new List<string>();
		static string s_Press;
		static int s_PressCount;
		// The texts of the buttons that the last frame's OnGUI calls drew (their blanks at the ends aside), in order.
		internal static List<string> s_Drawn = new List<string>();

		// The n-th button (from 1) of that text (its blanks at the ends aside) that the next frame draws is pressed.
		internal static void Press(string text, int n) { s_Press = text; s_PressCount = n; }

		// After the frame's OnGUI calls: what they drew; a press that no button took goes.
		internal static void EndFrame()
		{
			s_Drawn = s_Drawing;
			s_Drawing = new List<string>();
			s_Press = null;
		}

		public static bool Button(Rect position, string text)
		{
			text = text.Trim();
			s_Drawing.Add(text);
			if (s_Press == null || text != s_Press || --s_PressCount > 0) return false;
			s_Press = null;
			return true;
		}
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
