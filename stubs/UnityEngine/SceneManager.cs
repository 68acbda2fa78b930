// Stand-in for the Unity engine: SceneManagement. The stand-in holds no scene: loading one destroys what
// DontDestroyOnLoad does not keep and hands the name to PlayerLoopRunner.SceneBuilder at the next frame.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene : IEquatable<Scene>
	{
		readonly string m_Name;
		readonly int m_BuildIndex;
		internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }
		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_BuildIndex; } }
		public string path { get { return m_Name == null ? "" : "Assets/Scenes/" + m_Name + ".unity"; } }
		public bool isLoaded { get { return m_Name != null; } }
		public bool IsValid() { return m_Name != null; }
		public GameObject[] GetRootGameObjects()
		{
			var roots = new System.Collections.Generic.List<GameObject>();
			foreach (GameObject go in PlayerLoopRunner.SceneObjects())
				if (go.transform.parent == null && go.scene.name == m_Name) roots.Add(go);
			return roots.ToArray();
		}
		public static bool operator ==(Scene a, Scene b) { return a.m_Name == b.m_Name; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Name != b.m_Name; }
		public bool Equals(Scene o) { return m_Name == o.m_Name; }
		public override bool Equals(object o) { return o is Scene s && Equals(s); }
		public override int GetHashCode() { return m_Name == null ? 0 : m_Name.GetHashCode(); }
	}

	public static class SceneManager
	{
		internal static Scene s_Active;

		public static event UnityAction<Scene, Scene> activeSceneChanged;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount { get { return s_Active.IsValid() ? 1 : 0; } }
		public static int sceneCountInBuildSettings { get { return PlayerLoopRunner.SceneNames.Count; } }
		public static Scene GetActiveScene() { return s_Active; }
		public static bool SetActiveScene(Scene scene) { s_Active = scene; return true; }
		public static Scene GetSceneByName(string name) { return s_Active.name == name ? s_Active : default(Scene); }
		public static Scene GetSceneAt(int index) { return s_Active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { PlayerLoopRunner.RequestScene(sceneName, mode, null); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(NameOf(sceneBuildIndex), mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			PlayerLoopRunner.RequestScene(sceneName, mode, op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			sceneUnloaded?.Invoke(new Scene(sceneName, PlayerLoopRunner.SceneNames.IndexOf(sceneName)));
			op.Complete();
			return op;
		}

		static string NameOf(int index)
		{
			if (index >= 0 && index < PlayerLoopRunner.SceneNames.Count) return PlayerLoopRunner.SceneNames[index];
			Debug.LogError("Scene with build index " + index + " is not known; scenes by name only.");
			return index.ToString();
		}

		internal static void RaiseLoaded(Scene previous, Scene loaded, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(previous, loaded);
			sceneLoaded?.Invoke(loaded, mode);
		}
	}
}
