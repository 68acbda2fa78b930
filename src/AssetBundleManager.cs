/*
 * Caches downloaded asset bundles under their name without extension and serves single assets from
 * them, downloading through the Singleton's AssetBundleControl on a miss. The Instance getter
 * builds a GameObject that survives scene loads the first time it is read. Load runs as a
 * coroutine: it waits out any download of the same name listed in downloading, reads the cache,
 * otherwise queues one download and polls until DONE or ERROR, then loads the asset and hands it
 * to the callback. ERROR adds no entry, so the callback then gets null.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 読み込んだアセットバンドルを名前(拡張子なし)で持ち、その中のアセットを渡す.
/// 持っていないものは AssetBundleControl のキューでダウンロードする
/// (URL は DownLoadManager と同じ: html_base + "res/assetbundles/" + フォルダ + UserConfig.assetBundle + 名前 + ".unitydata").
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	static AssetBundleManager instance;

	Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();
	HashSet<string> downloading = new HashSet<string>();

	public static AssetBundleManager Instance
	{
		get {
			if (instance == null) {
				GameObject obj = new GameObject("AssetBundleManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<AssetBundleManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// "cd_d_s_42.unitydata" → "cd_d_s_42".
	/// </summary>
	public static string CutExtension(string name)
	{
		return Path.GetFileNameWithoutExtension(name);
	}

	public bool TryGetAssetBundleCache(string name, out AssetBundle assetBundle)
	{
		return assetBundles.TryGetValue(CutExtension(name), out assetBundle) && assetBundle != null;
	}

	public void AddAssetBundleCache(string name, AssetBundle assetBundle)
	{
		if (assetBundle != null) {
			// The key drops the extension, so "cd_d_s_42" and "cd_d_s_42.unitydata" share one
			// entry.
			assetBundles[CutExtension(name)] = assetBundle;
		}
	}

	/// <summary>
	/// アセットバンドル name の中の同じ名前のアセットを callback に渡す(読めなければ null).
	/// unload なら渡した後にアセットバンドルをここには持たない(音など一度読めば足りるもの).
	/// </summary>
	public void LoadAssetAsync<T>(string name, Action<T> callback, bool unload = false) where T : UnityEngine.Object
	{
		StartCoroutine(Load<T>(name, callback, unload));
	}

	/// <summary>
	/// LoadAssetAsync と同じ. 読み終わるまで yield で待てる.
	/// </summary>
	public Coroutine LoadAssetAsyncCoroutine<T>(string name, Action<T> callback, bool unload = false) where T : UnityEngine.Object
	{
		return StartCoroutine(Load<T>(name, callback, unload));
	}

	IEnumerator Load<T>(string name, Action<T> callback, bool unload) where T : UnityEngine.Object
	{
		AssetBundle assetBundle;
		// A bundle asked for again while it downloads waits for that download: AssetBundleControl keeps each once.
		while (downloading.Contains(CutExtension(name))) {
			yield return null;
		}
		if (!TryGetAssetBundleCache(name, out assetBundle)) {
			AssetBundleControl control = null;
			GameObject singleton = GameObject.Find("Singleton");
			if (singleton != null) {
				control = singleton.GetComponentInChildren<AssetBundleControl>();
			}
			if (control == null) {
				Debug.LogError("AssetBundleManager: no AssetBundleControl for " + name);
				// Without the control the callback still runs, with null, so callers are not left
				// waiting.
				callback(null);
				yield break;
			}
			string url = UserConfig.html_base + "res/assetbundles/" + AssetBundleNameConverter.GetFolder(name)
				+ UserConfig.assetBundle + name + AssetPath.ASSETBANDLE_NAME_EXT;
			bool done = false;
			// Registered before queueing so a second Load of the same name waits in the loop above
			// instead of starting its own download.
			downloading.Add(CutExtension(name));
			control.RegisterDownloadQueue(url, UpdateQueueManager.PRIORITY.FILE, (AssetBundleCallbackStatus stat, ref AssetBundleContainer container) => {
				switch (stat) {
				case AssetBundleCallbackStatus.DONE:
					AddAssetBundleCache(name, container.assetBundle);
					done = true;
					break;
				case AssetBundleCallbackStatus.ERROR:
					done = true;
					break;
				}
			});
			while (!done) {
				yield return null;
			}
			downloading.Remove(CutExtension(name));
			// Re-reads the cache: on ERROR nothing was added and assetBundle stays null.
			TryGetAssetBundleCache(name, out assetBundle);
		}

		T asset = null;
		if (assetBundle != null) {
			asset = assetBundle.LoadAsset<T>(name);
			if (unload) {
				// Only the dictionary entry goes; the bundle is not unloaded here, and the next
				// Load of this name downloads it again.
				assetBundles.Remove(CutExtension(name));
			}
		}
		callback(asset);
	}
}
