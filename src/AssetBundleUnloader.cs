/*
 * Collects bundles, keyed by file name, that should be unloaded together with their objects, and
 * hands them to AssetBundleControl when this object is destroyed. That call fully unloads the
 * listed bundles and unloads the other in-memory bundles while keeping their objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// アセットバンドルアンロードクラス
/// </summary>
public class AssetBundleUnloader : MonoBehaviour {

	private AssetBundleControl assetBundleControl;					// アセットバンドルのキャッシュのアンロードクラス
	private Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();		// メモリに持つAssetBundle分のキャッシュがあるDictionary

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		this.assetBundleControl = GameObject.Find ("Singleton").GetComponentInChildren<AssetBundleControl>();
	}

	/// <summary>
	/// アンロードリストに追加する
	/// </summary>
	/// <param name="key">追加するキー</param>
	/// <param name="assetbundle">追加するvalue</param>
	public void Add(string key, AssetBundle assetbundle) {
		AssetBundle tempBundle;
		var hash = Path.GetFileName(key);
		// The first bundle added under a file name is kept, and later adds under the same name are
		// ignored.
		if (!assetBundles.TryGetValue(hash, out tempBundle)) {
			assetBundles.Add(hash, assetbundle);
		}
	}

	/// <summary>
	/// アンロードリストから削除する
	/// </summary>
	/// <param name="key">削除するキー</param>
	public void Remove(string key) {
		var hash = Path.GetFileName(key);
		assetBundles.Remove(hash);
	}

	/// <summary>
	/// 削除時
	/// </summary>
	void OnDestroy() {
		assetBundleControl.ClearAssetBundles (assetBundles);
		assetBundles.Clear();
		// Clearing the reference makes AddUnloadList create a new unloader on its next call.
		assetBundleControl.assetbundleUnloader = null;
	}
}
