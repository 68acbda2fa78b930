// Stand-in for the Unity engine: SceneManagement. The stand-in holds no scene: loading one destroys what
// DontDestroyOnLoad does not keep and hands the name to PlayerLoopRunner.SceneBuilder at the next frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
		// Its place in PlayerLoopRunner.SceneNames, or -1.
		public int buildIndex { get { return PlayerLoopRunner.SceneNames.IndexOf(name); } }
	}

	public static class SceneManager
	{
		internal static Scene s_Active;

		public static event UnityAction<Scene, Scene> activeSceneChanged;
		public static Scene GetActiveScene() { return s_Active; }
		public static void LoadScene(string sceneName) { PlayerLoopRunner.RequestScene(sceneName); }
		// By build index: PlayerLoopRunner.SceneNames lists the scenes in build order.
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex >= 0 && sceneBuildIndex < PlayerLoopRunner.SceneNames.Count) LoadScene(PlayerLoopRunner.SceneNames[sceneBuildIndex]);
			else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
		}

		internal static void RaiseActiveSceneChanged(Scene previous) { activeSceneChanged?.Invoke(previous, s_Active); }
	}
}
