// Stand-in for the Unity engine: Resources and AssetBundle. No asset is held: what is loaded is a blank placeholder of
// the asked type named after the path (a GameObject placeholder for a prefab), the same object for the same path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

		internal static Object LoadPlaceholder(Dictionary<(string, Type), Object> cache, string path, Type type)
		{
			if (type == null || type == typeof(Object)) type = typeof(GameObject);
			if (cache.TryGetValue((path, type), out Object found) && found != null) return found;
			Object o = Placeholders.Create(type, Path.GetFileName(path), true, null);
			cache[(path, type)] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return string.IsNullOrEmpty(path) ? null : LoadPlaceholder(s_Loaded, path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var request = new ResourceRequest { asset = Load(path, type) };
			request.Complete();
			return request;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static void UnloadAsset(Object assetToUnload) { }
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

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get { return asset != null ? new[] { asset } : new Object[0]; } }
	}

	// A bundle is opened from a file or bytes that exist; its assets are placeholders named after the asked names.
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<(string, Type), Object> m_Loaded = new Dictionary<(string, Type), Object>();
		static readonly List<AssetBundle> s_Open = new List<AssetBundle>();
		AssetBundle() { }

		static AssetBundle Open(string name)
		{
			var bundle = new AssetBundle { name = name };
			s_Open.Add(bundle);
			return bundle;
		}

		public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return Open(Path.GetFileName(path));
		}
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(LoadFromFile(path)); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return Request(LoadFromFile(path, crc)); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset) { return Request(LoadFromFile(path, crc, offset)); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
		{
			if (binary == null || binary.Length == 0)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
				return null;
			}
			return Open("Memory");
		}
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Request(LoadFromMemory(binary)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Request(LoadFromMemory(binary, crc)); }
		static AssetBundleCreateRequest Request(AssetBundle bundle)
		{
			var request = new AssetBundleCreateRequest { assetBundle = bundle };
			request.Complete();
			return request;
		}
		public static AssetBundle[] GetAllLoadedAssetBundles() { s_Open.RemoveAll(b => b == null); return s_Open.ToArray(); }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (AssetBundle b in s_Open.ToArray()) b.Unload(unloadAllObjects); }

		public bool isStreamedSceneAssetBundle { get { return false; } }
		public Object mainAsset { get { return LoadAsset(name); } }
		public bool Contains(string name) { return true; }
		// The names of the assets loaded from it so far (the bundle's own table is not read).
		public string[] GetAllAssetNames()
		{
			var names = new List<string>();
			foreach (var key in m_Loaded.Keys) if (!names.Contains(key.Item1)) names.Add(key.Item1);
			return names.ToArray();
		}
		public string[] GetAllScenePaths() { return new string[0]; }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type) { return string.IsNullOrEmpty(name) ? null : Resources.LoadPlaceholder(m_Loaded, name, type); }
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			var request = new AssetBundleRequest { asset = LoadAsset(name, type) };
			request.Complete();
			return request;
		}
		public Object[] LoadAllAssets() { return new List<Object>(m_Loaded.Values).ToArray(); }
		public T[] LoadAllAssets<T>() where T : Object { return new List<Object>(m_Loaded.Values).FindAll(o => o is T).ConvertAll(o => (T)o).ToArray(); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) PlayerLoopRunner.DestroyNow(o);
			m_Loaded.Clear();
			s_Open.Remove(this);
			m_Destroyed = true;
		}
	}
}
