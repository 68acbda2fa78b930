// Stand-in for the Unity engine: Input, fed by the host through PlayerLoopRunner.SetMouse/SetKey/SetTouches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 s_MousePosition;
		static readonly bool[] s_MouseRaw = new bool[3], s_Mouse = new bool[3], s_MousePrevious = new bool[3];
		static readonly HashSet<KeyCode> s_KeysRaw = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>(), s_KeysPrevious = new HashSet<KeyCode>();
		static Touch[] s_TouchesRaw = new Touch[0], s_Touches = new Touch[0];

		internal static void SetMouse(Vector3 position, bool left, bool right, bool middle)
		{
			s_MousePosition = position;
			s_MouseRaw[0] = left; s_MouseRaw[1] = right; s_MouseRaw[2] = middle;
		}
		internal static void SetKey(KeyCode key, bool pressed) { if (pressed) s_KeysRaw.Add(key); else s_KeysRaw.Remove(key); }
		internal static void SetTouches(Touch[] touches) { s_TouchesRaw = touches ?? new Touch[0]; }

		// Takes the host's input as this frame's; Down/Up compare it with the last frame's.
		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) { s_MousePrevious[i] = s_Mouse[i]; s_Mouse[i] = s_MouseRaw[i]; }
			s_KeysPrevious.Clear(); s_KeysPrevious.UnionWith(s_Keys);
			s_Keys.Clear(); s_Keys.UnionWith(s_KeysRaw);
			s_Touches = s_TouchesRaw;
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_Mouse[button] && !s_MousePrevious[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_Mouse[button] && s_MousePrevious[button]; }
		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysPrevious.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Keys.Contains(key) && s_KeysPrevious.Contains(key); }
		public static bool anyKey { get { return s_Keys.Count > 0 || s_Mouse[0] || s_Mouse[1] || s_Mouse[2]; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in s_Keys) if (!s_KeysPrevious.Contains(k)) return true; return GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2); } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool touchSupported { get { return false; } }
		public static bool multiTouchEnabled { get; set; }
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static string inputString { get { return ""; } }
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
}
