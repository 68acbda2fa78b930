/*
 * Holds one asset bundle request, bundling its URL, version, callback, retry count and error
 * handling settings, plus the loaded bundle and progress.
 */
using UnityEngine;

public class AssetBundleContainer
{
	const int RETRY_COUNT = 3;
	
	// アセットバンドル
	public AssetBundle assetBundle;
	// URL
	public string url;
	// バージョン
	public string version;
	// 独自オブジェクト
	public object userObject;
	// コールバック
	public AssetBundleCallback callback;
	// リトライ回数
	public int retry;
    // エラー時のメッセージ
    public string errorMessage;
    // エラー時に遷移するシーン。""は直前のシーン
    public string errorScene;
    // エラー時の暗幕の色
    public Color errorFadeColor;
    
	// バンドルの処理状況
	public AssetBundleControl.ErrorTypeID errorType;
    // ロード具合
    public float progress;
    //カレントシーンに直接抱えさせる
    public bool cacheOnly;

	public AssetBundleContainer(string url,int version,bool cache,object obj,AssetBundleCallback callback)
	{
		// An int version is turned into its decimal text.
		_AssetBundleContainer(url,version+"",cache,obj,callback);
		}
	public AssetBundleContainer(string url,string version,bool cache,object obj,AssetBundleCallback callback)
	{
		_AssetBundleContainer(url,version,cache,obj,callback);
		}

	private void _AssetBundleContainer(string url,string version,bool cache,object obj,AssetBundleCallback callback)
	{
		this.url = url;
		this.version = version;
		this.userObject = obj;
		this.callback = callback;
		// Each container starts with three retries.
		retry = RETRY_COUNT;
		errorType = AssetBundleControl.ErrorTypeID.None;

        // The error scene and fade color are copied from ErrorSceneManager when the container is
        // created, so later changes there do not affect it.
        errorScene = ErrorSceneManager.errorScene;
        errorFadeColor = ErrorSceneManager.errorFadeColor;

        cacheOnly = cache;
	}
}
