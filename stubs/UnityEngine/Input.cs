// Stand-in for the Unity engine: Input, fed by the host through PlayerLoopRunner.SetKey.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0 }
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 s_MousePosition;
		static readonly bool[] s_MouseRaw = new bool[3], s_Mouse = new bool[3], s_MousePrevious = new bool[3];
		static readonly HashSet<KeyCode> s_KeysRaw = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>(), s_KeysPrevious = new HashSet<KeyCode>();
		static Touch[] s_TouchesRaw = new Touch[0], s_Touches = new Touch[0];

		internal static void SetKey(KeyCode key, bool pressed) { if (pressed) s_KeysRaw.Add(key); else s_KeysRaw.Remove(key); }
		internal static void SetMouseButton(int button, bool pressed) { s_MouseRaw[button] = pressed; }

		// Takes the host's input as this frame's; Down/Up compare it with the last frame's.
		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) { s_MousePrevious[i] = s_Mouse[i]; s_Mouse[i] = s_MouseRaw[i]; }
			s_KeysPrevious.Clear(); s_KeysPrevious.UnionWith(s_Keys);
			s_Keys.Clear(); s_Keys.UnionWith(s_KeysRaw);
			s_Touches = s_TouchesRaw;
		}

		/// <summary>
		/// Always the zero vector in this stub, since nothing sets it; Unity gives the pointer's
		/// current position in screen pixels.
		/// </summary>
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_Mouse[button] && !s_MousePrevious[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_Mouse[button] && s_MousePrevious[button]; }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_KeysPrevious.Contains(key); }
		/// <summary>
		/// Always 0 in this stub, as no touches are ever fed in; Unity counts the fingers on a
		/// touch screen.
		/// </summary>
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}
}
