// Stand-in for the Unity engine: Time, advanced by PlayerLoopRunner.RunFrame.
namespace UnityEngine
{
	public static class Time
	{
		// Game time: the frames' delta times, each scaled by timeScale.
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		// Real time: the frames' delta times as the host runs them, before timeScale.
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
