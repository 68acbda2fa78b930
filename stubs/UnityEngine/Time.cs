// Stand-in for the Unity engine: Time, advanced by PlayerLoopRunner.RunFrame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		// Game time: the frames' delta times, each scaled by timeScale.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
