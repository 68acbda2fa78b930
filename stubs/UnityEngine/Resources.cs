// Stand-in for the Unity engine: Resources and AssetBundle. No asset is held: what is loaded is a blank placeholder of
// the asked type named after the path (a GameObject placeholder for a prefab), the same object for the same path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

		internal static Object LoadPlaceholder(Dictionary<(string, Type), Object> cache, string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			if (type == typeof(Object)) type = TypeOfFile(path);
			if (cache.TryGetValue((path, type), out Object found) && found != null) return found;
			Object o = Placeholders.Create(type, Path.GetFileName(path), true, null);
			cache[(path, type)] = o;
			if (o is GameObject prefab && PlayerLoopRunner.PrefabBuilder != null) PlayerLoopRunner.PrefabBuilder(path, prefab);
			return o;
		}

		// Without a type, the file's extension tells it (a bundle's asset names have one); none is a prefab.
		static Type TypeOfFile(string path)
		{
			switch (Path.GetExtension(path).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
				case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
				case ".txt": case ".bytes": case ".json": case ".csv": case ".xml": return typeof(TextAsset);
				case ".mat": return typeof(Material);
				default: return typeof(GameObject);
			}
		}

		public static Object Load(string path) { return LoadPlaceholder(s_Loaded, path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return LoadPlaceholder(s_Loaded, path, typeof(T)) as T; }
		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	// A bundle is opened from a file or bytes that exist; its assets are placeholders named after the asked names. Its
	// table is the asset names that its bytes list, one a line (as the game server's stand-in serves a bundle).
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<(string, Type), Object> m_Loaded = new Dictionary<(string, Type), Object>();
		string[] m_Names = new string[0];
		AssetBundle() { }

		static AssetBundle Open(string name, byte[] bytes)
		{
			var bundle = new AssetBundle { name = name };
			bundle.m_Names = Array.FindAll(System.Text.Encoding.UTF8.GetString(bytes).Split('\n'), n => n.Trim().Length > 0 && n.IndexOf('\0') < 0);
			return bundle;
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return Open(Path.GetFileName(path), File.ReadAllBytes(path));
		}
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(LoadFromFile(path)); }
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			if (binary == null || binary.Length == 0)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
				return null;
			}
			return Open("Memory", binary);
		}
		static AssetBundleCreateRequest Request(AssetBundle bundle)
		{
			var request = new AssetBundleCreateRequest { assetBundle = bundle };
			request.Complete();
			return request;
		}

		// The names of its table and of the assets loaded from it so far.
		public string[] GetAllAssetNames()
		{
			var names = new List<string>(m_Names);
			foreach (var key in m_Loaded.Keys) if (!names.Contains(key.Item1)) names.Add(key.Item1);
			return names.ToArray();
		}
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			Object o = Resources.LoadPlaceholder(m_Loaded, name, type);
			if (o is GameObject go) go.m_FromBundle = true;
			return o;
		}
		// The assets loaded from it so far.
		public Object[] LoadAllAssets()
		{
			foreach (string n in m_Names) LoadAsset(n);
			return new List<Object>(m_Loaded.Values).ToArray();
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) PlayerLoopRunner.DestroyNow(o);
			m_Loaded.Clear();
			m_Destroyed = true;
		}
	}
}
