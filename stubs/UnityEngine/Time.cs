// Stand-in for the Unity engine: Time, advanced by PlayerLoopRunner.RunFrame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		internal static float s_LevelLoadTime;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return time; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int captureFramerate { get; set; }
	}
}
