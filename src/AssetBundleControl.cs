/*
 * Keeps a queue of asset bundle downloads and drives it from Update, which starts up to four
 * DownloadAssetBundle coroutines at a time. While the version table in Common.assetBundleVersion
 * is still missing, Update starts only one coroutine, so the version request is made once. Each
 * coroutine makes sure the version table is loaded, takes the head of the queue, and then either
 * fetches a zip through AssetBundleCache.WaitForZip or fetches, caches and reads a bundle through
 * WaitForCache and WaitForRead. Progress is reported as INIT, START, DONE or ERROR to the global
 * callback and to each container's own callback. Loaded bundles are kept in a dictionary keyed by
 * file name, which registration checks first and the ClearAssetBundles overloads empty; a failure
 * either requeues the container while it has retries left or raises isError and moves to the
 * container's error scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// AssetBundleのキャッシュ管理ダウンロードクラス
/// </summary>
public class AssetBundleControl : MonoBehaviour
{
	/// <summary>
	/// Update compares IsAssetBundleDownload with this, and each started coroutine holds one slot
	/// until it decrements the counter at its end.
	/// </summary>
	private const int MaxAssetBundleDownload = 4;	// assetBundleの並列ダウンロード最大数

	/// <summary>
	/// Compared with totalElapsedTime, which is reset by registration on an empty queue and by
	/// every successful download, so it bounds the time since the last success rather than the
	/// whole batch.
	/// </summary>
	private const float TOTAL_TIMEOUT = 1000.0f;	// AssetBunldleダウンロードのトータルタイムアウト秒数
	/// <summary>
	/// Also passed as the timeout to WaitForZip, WaitForCache and WaitForRead.
	/// </summary>
	private const float EACH_TIMEOUT = 120.0f;		// 個々のAssetBunldleダウンロードのタイムアウト秒数
	float totalElapsedTime = 0;						// AssetBunldleダウンロードにかかっている合計時間
	int IsAssetBundleDownload = 0;					// 現在ダウンロード中のassetBundleの数

	/// <summary>
	/// Regular bundles are pushed to the front and zips to the back, and failed containers with
	/// retries left go back to the front; the head is what the next coroutine takes.
	/// </summary>
	LinkedList<AssetBundleContainer> assetBundleDownloadQueue =  new LinkedList<AssetBundleContainer>();		// ダウンロードキュー
	/// <summary>
	/// Set true by Update once the queue is empty and no coroutine is running; every registration
	/// sets it back to false.
	/// </summary>
	bool assetbundleDownloadAllDone = false;				// ダウンロードキューが完了しているか
	/// <summary>
	/// Keyed by the file name of the URL (Path.GetFileName), the same key RegisterDownloadQueue
	/// looks up before queuing.
	/// </summary>
	private Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();		// メモリにあるアセットバンドルのキャッシュの辞書
	
	/// <summary>
	/// 最初のキュー処理がすべて完了しているかどうか
	/// </summary>
	public bool isDone {
		get {
			// True only after Update has seen an empty queue with no coroutine running and nothing
			// has been queued since.
			return assetbundleDownloadAllDone && assetBundleDownloadQueue.Count == 0;
		}
	}

	/// <summary>
	/// エラーが発生したかどうか
	/// </summary>
	public bool isError { get; private set; }

	/// <summary>
	/// ゲームオブジェクトへの参照コンポーネント
	/// </summary>
	private Connect connectControl;

	/// <summary>
	/// Assetbundleの取得状況の通知コールバック
	/// </summary>
	private AssetBundleCallback progressCallback;

	/// <summary>
	/// Assetbundleの削除コンポーネント
	/// </summary>
	public AssetBundleUnloader assetbundleUnloader;

	private AssetBundleCache assetbundleCache;		// AssetBundleのキャッシュの参照コンポーネント

	/// <summary>
	/// RegisterDownloadQueue時のエラーの種類
	/// </summary>
	public enum ErrorTypeID
	{
		/// <summary>
		/// エラーなし
		/// </summary>
		None = 0,
		/// <summary>
		/// 個々のAssetBunldleダウンロードのタイムアウト
		/// </summary>
		Timeout,
		/// <summary>
		/// AssetBunldleダウンロードのトータルタイムアウト
		/// </summary>
		TotalTimeout,
		/// <summary>
		/// エラー
		/// </summary>
		Error,
		/// <summary>
		/// NULL
		/// </summary>
		NULL,
		/// <summary>
		/// リトライが必要
		/// </summary>
		Retry,
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		// Used here only to post the error log when a download finally fails.
		connectControl = GameObject.Find ("Singleton").GetComponentInChildren<Connect>();
		isError = false;
	}

	/// <summary>
	/// 最初に呼び出し
	/// </summary>
	void Awake ()
	{
		// コンポーネントを検索する
		if(assetbundleCache == null) {
			assetbundleCache = GetComponent<AssetBundleCache>();
		}
	}

	/// <summary>
	/// ES3リソースの排他制御 (AssetBundleManager)
	/// </summary>
	/// <returns>The one.</returns>
	private IEnumerator WaitOne() {
		// Polls once per frame until the shared AssetBundle mutex is free, then takes it; the
		// holder must call Release to let the next waiter through.
		while(MutexTool.IsLock(MutexTool.Type.AssetBundle)) {
			yield return null;
		}
		MutexTool.Lock(MutexTool.Type.AssetBundle);
		yield return null;
	}

	/// <summary>
	/// ES3リソースの排他制御 (AssetBundleManager)
	/// </summary>
	private void Release() {
		MutexTool.Release (MutexTool.Type.AssetBundle);
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update ()
	{
		// キャッシュの準備ができているかどうか
		if (!AssetBundleCache.Ready) {
			// Nothing starts, and a pending error is not cleared, until the static cache reports
			// ready.
			return;
		}

		// エラーが起きている場合はキューを削除する
		if (isError) {
			// A failure drops all pending work and clears the flag on the next frame, so later
			// registrations start again from an empty queue.
			assetBundleDownloadQueue.Clear();

			isError = false;
			return;
		}

		// キューがあり、かつダウンロード中でない場合
		if ((IsAssetBundleDownload < MaxAssetBundleDownload) &&	(assetBundleDownloadQueue.Count > 0))
		{
			assetbundleDownloadAllDone = false;

			// While the version table is null, a coroutine starts only when none is running, so
			// that only one version request is made; if one is already running, this frame starts
			// nothing.
			if (Common.assetBundleVersion == null && IsAssetBundleDownload == 0) {
				// バージョンをダウンロードする
				StartCoroutine(DownloadAssetBundle ());
				IsAssetBundleDownload++;
			} else if (Common.assetBundleVersion != null) {
				// AssetBundleをダウンロードキューから取り出しダウンロードする
				StartCoroutine(DownloadAssetBundle ());
				IsAssetBundleDownload++;
			}
		}
		else
		{
			if (IsAssetBundleDownload == 0) {
				// Reached with the counter at zero only when the queue is empty, because the slot
				// check cannot fail at zero, so this marks the queue as drained.
				assetbundleDownloadAllDone = true;
			}
		}
	}

	/// <summary>
	/// 非同期にAssetBundleを圧縮ファイルで登録する.
	/// </summary>
	/// <param name="url">URL</param>
	/// <param name="hash">ハッシュ付きファイル名</param>
	/// <param name="callback">ステータスコールバック</param>
	/// <param name="obj">呼び出し側が追加した任意でgcされないオブジェクト</param>
	public void RegisterDownloadZipQueue(string url, string hash, AssetBundleCallback callback = null, System.Object obj = null)
	{
		AssetBundleContainer container = new AssetBundleContainer(url, hash, true, obj, callback);
		
		if (assetBundleDownloadQueue.Count == 0) {
			// Restarts the total timeout only when the queue was empty, so adding to a running
			// batch does not extend it.
			totalElapsedTime = 0.0f;
		}

		// Appended at the back, so a zip runs after every container already queued.
		assetBundleDownloadQueue.AddLast(container);
		assetbundleDownloadAllDone = false;
	}

	/// <summary>
	/// 非同期にAssetBundleを登録する.
	/// </summary>
	/// <param name="url">URL</param>
	/// <param name="version">バージョン</param>
	/// <param name="callback">ステータスコールバック</param>
	/// <param name="obj">呼び出し側が追加した任意でgcされないオブジェクト</param>
	public void RegisterDownloadQueue(string url, int version, AssetBundleCallback callback = null, System.Object obj = null, bool cache = false)
	{
		DebugControl.AddDebugString("RegisterDownloadQueue start: " + url);
		
		AssetBundle assetBundle;
		// The URL's file name is the key for the in-memory dictionary and the version table, and
		// the result of CutExtension on it is the key for the AssetBundleManager cache.
		var hash = Path.GetFileName(url);
		var fileName = AssetBundleManager.CutExtension(hash);
		// The version argument is replaced by the value from the loaded version table.
		version = Common.getAssetBundleVersion(hash);

		UnityEngine.Debug.Log("Regist: " + url + "(ver." + version + ")");

		var container = new AssetBundleContainer(url, version, cache, obj, callback);
		
		// すでにキャッシュに登録されているかどうか
		if (assetBundles.TryGetValue (hash, out assetBundle)) {
			DebugControl.AddDebugString("RegisterDownloadQueue assetBundles catch hit: " + url);
			UnityEngine.Debug.Log("Cached: " + url + "(ver." + version + ")");
			container.assetBundle = assetBundle;
			if (callback != null) {
				callback (AssetBundleCallbackStatus.DONE, ref container);
			}
			return;
		}
		if (AssetBundleManager.Instance.TryGetAssetBundleCache (fileName, out assetBundle)) {
			DebugControl.AddDebugString("RegisterDownloadQueue AssetBundleManager catch hit: " + url);
			UnityEngine.Debug.Log(string.Format("<color=olive>UseAssetBundleManagerCache:{0}</color>", fileName));
			container.assetBundle = assetBundle;
			if (callback != null) {
				callback(AssetBundleCallbackStatus.DONE, ref container);
			}
			return;
		}
		
		if (assetBundleDownloadQueue.Count == 0) {
			totalElapsedTime = 0.0f;
		}
		
		// Added at the front, so the most recently registered bundle is the next one downloaded.
		assetBundleDownloadQueue.AddFirst(container);  
		DebugControl.AddDebugString("RegisterDownloadQueue addFirst count: " + assetBundleDownloadQueue.Count + ", url: " + url);
		assetbundleDownloadAllDone = false;
	}

	/// <summary>
	/// バージョンをリセットする（要ダウンロード）
	/// </summary>
	public void ResetVersion()
	{
		// With the table null, the next coroutine Update starts fetches the versions again before
		// any download.
		Common.assetBundleVersion = null;
	}

	/// <summary>
	/// アセットバンドルのバージョンをダウンロードする
	/// </summary>
	public Connect.WaitForPost DownloadAssetBundleVersion()
	{
		DebugControl.AddDebugString ("DownloadAssetBundleVersion start");
		Connect.WaitForPost wait = null;
		// バージョン取得が一度も行われていないか
		if (Common.assetBundleVersion == null) {
			wait = new Connect.WaitForPost(ConnectConfig.ApiType.GetAssetBundleVersion
			                               , Connect.ResultType.HTTP_GET
			                               , true, false 
			                               , (ConnectStatus stat, ref ConnectContainer container)=>{
				DebugControl.AddDebugString ("DownloadAssetBundleVersion " + stat.ToString ());
				switch (stat) {
				case ConnectStatus.INIT:
					break;
				case ConnectStatus.VALIDATE:
					break;
				case ConnectStatus.FINISH: {
					string text = container.text;
					// The response must hold a version_data object whose keys map to integer
					// versions; each pair is copied into a new table sized to its count.
					JsonData json = JsonMapper.ToObject(text);
					JsonData jsonVersionData = json["version_data"];
					IDictionary jsonDict = (IDictionary)jsonVersionData;
					Common.assetBundleVersion = new System.Collections.Generic.Dictionary<string, int>(jsonDict.Count);
					
					foreach (string key in jsonDict.Keys) {
						int version = (int)jsonVersionData[key];
						Common.assetBundleVersion.Add(key, version);
					}
				} break;
				// Only the login flag is cleared here; DownloadAssetBundle detects the failure
				// through the request's errorType.
				case ConnectStatus.ERROR: {
					// アセットバンドルの情報が空の場合はタイトルへ
					UserConfig.login = false;
				} break;
				}
				}, null, 3.0f);
		}
		return wait;
	}

	/// <summary>
	/// タイムアウトの判定
	/// </summary>
	/// <returns>タイムアウトが発生したのか</returns>
	/// <param name="container">コンテナー</param>
	/// <param name="cache">Cache.</param>
	/// <param name="elapsedTime">経過時間</param>
	private bool checkTimeout(ref AssetBundleContainer container, AssetBundleCache.WaitForCache cache, ref float elapsedTime) {
		// Adds this frame's time to both counters; e.g. 119.99 s so far plus a 0.02 s frame gives
		// 120.01, which is at least EACH_TIMEOUT, so it returns true and the progress callbacks
		// are skipped.
		elapsedTime += Time.deltaTime;
		totalElapsedTime += Time.deltaTime;
		
		// 個別・トータルのタイムアウト判定
		if (elapsedTime >= EACH_TIMEOUT || totalElapsedTime > TOTAL_TIMEOUT) {
			var timeout = elapsedTime >= EACH_TIMEOUT ? "EACH_TIMEOUT" : "TOTAL_TIMEOUT";
			UnityEngine.Debug.LogWarning("warning: " + timeout);
			return true;
		}
		
		// プログレス（ダウンロードパーセント）のコールバックを呼ぶ
		container.progress = cache.progress;
		if (progressCallback != null) {
			progressCallback(AssetBundleCallbackStatus.PROGRESS, ref container);
		}
		if (container.callback != null) {
			container.callback(AssetBundleCallbackStatus.PROGRESS, ref container);
		}
		return false;
	}

	/// <summary>
	/// 正常・エラー判定
	/// </summary>
	/// <returns>エラーかどうか</returns>
	/// <param name="container">コンテナー</param>
	/// <param name="cache">Cache.</param>
	/// <param name="elapsedTime">Elapsed time.</param>
	/// <param name="bOK">B o.</param>
	private bool isTimeout(ref AssetBundleContainer container, AssetBundleCache.WaitForCache cache, ref float elapsedTime, bool bOK) {
		// Checks run in the order total timeout, per-download timeout, then the cache's own error,
		// and the first match sets errorMessage and errorType; the two timeouts count only when
		// bOK is false.
		if (!bOK && totalElapsedTime > TOTAL_TIMEOUT) {
			container.errorMessage = "error: connect total time out";
			container.errorType = ErrorTypeID.TotalTimeout;
			// 再度キュー分のダウンロードはリトライ 
			return true;
		}
		if (!bOK && elapsedTime >= EACH_TIMEOUT) {
			container.errorMessage = "error: connect time out";
			container.errorType = ErrorTypeID.Timeout;
			return true;

		}
		if (cache.isError) {
			container.errorMessage = cache.error;
			container.errorType = ErrorTypeID.Error;
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// エラー発生シーンへ遷移
	/// </summary>
	/// <param name="container">コンテナー</param>
	private void gotoErrorScene(AssetBundleContainer container) {
		// Only the first failure acts; later ones return here until the flag is cleared by the
		// scene change callback or by Update.
		if (isError) {
			return;
		}
		isError = true;
		{
			// With no error scene set, the flag is still raised, so the next Update empties the
			// queue.
			if (!String.IsNullOrEmpty(container.errorScene)) {
				ErrorSceneManager.GotoErrorScene(container.errorScene, container.errorFadeColor, (LoadingCallbackStatus stat, ref object obj, float fade)=>{
					switch (stat) {
					case LoadingCallbackStatus.SCENE_CHANGE : {
						isError = false;
					} break;
					}
				});
			}
		}
	}

	/// <summary>
	/// アセットバンドルのダウンロード
	/// </summary>
	/// <returns></returns>
	private IEnumerator DownloadAssetBundle()
	{
		int assetVersion = 0;
		AssetBundle asset = null;
		
		// エラー判定
		if (isError) {
			// Ends at once while an error is pending.
			yield break;
		}

		// Every coroutine passes through here, but only one started while the table is null gets a
		// request back and waits for it.
		var post = DownloadAssetBundleVersion();
		AssetBundleContainer container;
		if (post != null) {
			yield return post;
			// A failed version request fails the whole batch: the head container gets the ERROR
			// callbacks, the rest of the queue is dropped and the running count is set to zero.
			if (post.con.errorType != Connect.ErrorTypeID.None) {
				// キューを削除する
				container = assetBundleDownloadQueue.First.Value;
				assetBundleDownloadQueue.RemoveFirst();
				assetBundleDownloadQueue.Clear();
				IsAssetBundleDownload = 0;
				// プログレスのコールバックを呼ぶ
				if (progressCallback != null)
				{
					progressCallback(AssetBundleCallbackStatus.ERROR, ref container);
				}
				if (container.callback != null)
				{
					container.callback(AssetBundleCallbackStatus.ERROR, ref container);
				}
				gotoErrorScene(container);
				yield break;
			}
		}

		// キューがあるかどうか
		if (assetBundleDownloadQueue.Count > 0) {
			// Removed before any wait, so another coroutine running in parallel cannot take the
			// same entry.
			container = assetBundleDownloadQueue.First.Value;
			assetBundleDownloadQueue.RemoveFirst();

			// プログレスのコールバックを呼ぶ
			if (progressCallback != null) {
				progressCallback(AssetBundleCallbackStatus.INIT, ref container);
			}
			if (container.callback != null) {
				container.callback(AssetBundleCallbackStatus.INIT, ref container);
			}
			var url = container.url;
			DebugControl.AddDebugString("DownloadAssetBundle init: " + url);

			// 圧縮ファイルかどうか
			if (Path.GetExtension(url) == ".zip") {
				UnityEngine.Debug.Log("Download: " + url + "(zip)");
				DebugControl.AddDebugString("DownloadAssetBundle zip");

				// プログレスのコールバックを呼ぶ
				if (progressCallback != null) {
					progressCallback(AssetBundleCallbackStatus.START, ref container);
				}
				if (container.callback != null) {
					container.callback(AssetBundleCallbackStatus.START, ref container);
				}

				// Assetbundleキャッシュが準備完了するまで待つ.
				while (!AssetBundleCache.Ready) {
					yield return null;
				}
				AssetBundleCache.WaitForZip wait = null;
				var bOK = true;
				{
					DebugControl.AddDebugString("DownloadAssetBundle WaitForZip start");
					wait = new AssetBundleCache.WaitForZip(url, container.version, EACH_TIMEOUT);
					LoadingControl.error = "AssetBundleCache.WaitForZip call";
					// すべての待機が完了するまで
					while (!wait.isDone) {
						// The wait object is advanced by hand with MoveNext once per frame instead
						// of being yielded to Unity.
						wait.MoveNext();
						yield return null;
					}
					LoadingControl.error = "AssetBundleCache.WaitForZip done";
					// 完了
					bOK = (wait.isDone && !wait.isError)? true : false;
					if (bOK) {
						DebugControl.AddDebugString("DownloadAssetBundle zip done");
						UnityEngine.Debug.Log("Done: " + url + "(zip)");

						// プログレスのコールバックを呼ぶ
						if (progressCallback != null) {
							progressCallback(AssetBundleCallbackStatus.DONE, ref container);
						}
						if (container.callback != null) {
							container.callback(AssetBundleCallbackStatus.DONE, ref container);
						}

						// ダウンロード中ののタイムアウト用カウントをリセットするにはここが必要
						totalElapsedTime = 0;
					}else{
						DebugControl.AddDebugString("DownloadAssetBundle zip error");
						container.errorType = ErrorTypeID.Error;

						var msg = "Error: " + url + "(zip)\n" + container.errorMessage;
						UnityEngine.Debug.LogError(msg);
						// retry holds the remaining attempts: with retries left, the container is
						// decremented and put back at the head so it is tried next; at zero the
						// ERROR callbacks run, the error scene is entered and the message is
						// posted to the server log.
						if (container.retry == 0) {
							LoadingControl.error = "AssetBundleCache.WaitForZip error";
							if (progressCallback != null) {
								progressCallback(AssetBundleCallbackStatus.ERROR, ref container);
							}
							if (container.callback != null) {
								container.callback(AssetBundleCallbackStatus.ERROR, ref container);
							}
							gotoErrorScene(container);
							connectControl.PostLog("asset_error", msg);
						}else{
							container.retry--;
							assetBundleDownloadQueue.AddFirst(container);
						}
					}
				}
			}else{
				var hash =  Path.GetFileName(url);
				// The version comes from the table by file name, the same key used at
				// registration.
				assetVersion = Common.getAssetBundleVersion (hash);
				DebugControl.AddDebugString("DownloadAssetBundle file");
				UnityEngine.Debug.Log("Download: " + url + "(ver." + assetVersion + ")");
				
				// プログレスのコールバックを呼ぶ
				if (progressCallback != null) {
					progressCallback(AssetBundleCallbackStatus.START, ref container);
				}
				if (container.callback != null) {
					container.callback(AssetBundleCallbackStatus.START, ref container);
				}

				// Assetbundleキャッシュが準備完了するまで待つ.
				while (!AssetBundleCache.Ready) {
					yield return null;
				}

				AssetBundleCache.WaitForCache cache = null;
				var bOK = true;
				{
					// When this version is already in the disk cache, the download step is skipped
					// and bOK stays true.
					var bCache = AssetBundleCache.isCache(url, assetVersion);
					if (!bCache) {
						DebugControl.AddDebugString("DownloadAssetBundle !bCache");
						cache = new AssetBundleCache.WaitForCache(url, assetVersion, EACH_TIMEOUT);
						// すべての待機が完了するまで
						while (!cache.isDone) {
							cache.MoveNext();
							yield return null;
						}
						// 完了
						bOK = (cache.isDone && !cache.isError)? true : false;
					}
					if (bOK) {
						DebugControl.AddDebugString("DownloadAssetBundle bOK");
						// Containers registered with the cache flag stop once the disk cache holds
						// the bundle; DONE is sent without container.assetBundle being set.
						if (container.cacheOnly) {
							DebugControl.AddDebugString("DownloadAssetBundle cacheOnly");
							// プログレスのコールバックを呼ぶ
							if (progressCallback != null) {
								progressCallback(AssetBundleCallbackStatus.DONE, ref container);
							}
							if (container.callback != null) {
								container.callback(AssetBundleCallbackStatus.DONE, ref container);
							}
							// ダウンロード中ののタイムアウト用カウントをリセットするにはここが必要
							totalElapsedTime = 0;
						}else{
							DebugControl.AddDebugString("DownloadAssetBundle read");
							var read = new AssetBundleCache.WaitForRead(url, assetVersion, EACH_TIMEOUT);
							// すべての待機が完了するまで
							while (!read.isDone) {
								read.MoveNext();
								yield return null;
							}
							// 完了
							bOK = (read.isDone && !read.isError && read.request.assetBundle != null)? true : false;
							if (bOK) {
								DebugControl.AddDebugString("DownloadAssetBundle read bOK");
								// WaitForReadの中でassetBundleは持っているが、faultも立つので中で参照されていなくても
								// エラーとして扱うことにする.
								if (read.request.assetBundle == null) {
									DebugControl.AddDebugString("DownloadAssetBundle read assetBundle is null");
									// 読み込んだアセットバンドルがNULL
									container.errorMessage = "error: www.assetBundle is null";
									if (bCache && container.retry > 0) {
										// 読み込んだアセットバンドルがNULLで、cacheから読み込んだものの場合は、
										// 抜き書きから読み込んだキャッシュが壊れていると判断し、リトライに行く。
										if (read.request.assetBundle != null) {
											// アンロードする.
											read.request.assetBundle.Unload(true);
										}
										// キャッシュを削除する.
										AssetBundleCache.rmCache(url);
										// リトライに行く.
										container.errorType = ErrorTypeID.Retry;
									} else {
										// リトライせずにエラーに行く.
										container.errorType = ErrorTypeID.NULL;
									}
								} else {
									asset = read.request.assetBundle;
									DebugControl.AddDebugString("DownloadAssetBundle read assetBundle done");
									// DLされたAssetBundleを登録する.
									container.assetBundle = asset;
									hash = System.IO.Path.GetFileName(url);
									// The same file queued twice before it was loaded is stored again
									// under its file name, the last one loaded kept.
									assetBundles[hash] = asset;

									// プログレスのコールバックを呼ぶ
									if (progressCallback != null) {
										progressCallback(AssetBundleCallbackStatus.DONE, ref container);
									}
									if (container.callback != null) {
										container.callback(AssetBundleCallbackStatus.DONE, ref container);
									}
									// ダウンロード中ののタイムアウト用カウントをリセットするにはここが必要
									totalElapsedTime = 0;
								}
							}
						}
					}
					if (!bOK) {
						DebugControl.AddDebugString("DownloadAssetBundle cache error");
						// errorType is set to Error here, so on this path the switch below takes
						// the Error case: retry becomes zero, every bundle in memory is unloaded
						// along with its loaded objects, and the ERROR branch then runs.
						container.errorType = ErrorTypeID.Error;

						// エラー判定
						var msg = "Error: " + url + "(ver." + assetVersion + ")\n" + container.errorMessage;
						UnityEngine.Debug.LogError(msg);
						switch (container.errorType) {
						case ErrorTypeID.TotalTimeout: // トータルタイムアウトの場合はリトライしない
							container.retry = 0;
							break;
						case ErrorTypeID.Timeout: // Timeoutの場合はネットワークの接続の問題なので無制限
						case ErrorTypeID.Retry: // Retryの場合は無制限
							break;
						case ErrorTypeID.Error: // ありえないエラー
						case ErrorTypeID.NULL: // 読み込んだアセットバンドルがNULL
							container.retry = 0;
							// キャッシャのAssetBundleを削除する
							ClearAssetBundles(true);
							break;
						}
						
						// Same retry rule as the zip path: requeue at the head while retries
						// remain, otherwise report ERROR, enter the error scene and post the log.
						if (container.retry == 0) {
							// プログレスのコールバックを呼ぶ
							if (progressCallback != null) {
								progressCallback(AssetBundleCallbackStatus.ERROR, ref container);
							}
							if (container.callback != null) {
								container.callback(AssetBundleCallbackStatus.ERROR, ref container);
							}
							gotoErrorScene(container);
							connectControl.PostLog("asset_error", msg);
						}else{
							container.retry--;
							assetBundleDownloadQueue.AddFirst (container);
						}
					}
				}
			}
		}

		// Frees this coroutine's slot so that Update can start another one, which picks up any
		// container requeued above.
		IsAssetBundleDownload--;
		UnityEngine.Debug.Log("<color=green>queue cont: " + assetBundleDownloadQueue.Count + "</color>");
	}
	
	/// <summary>
	/// メモリにあるアセットバンドルのキャッシュをすべてアンロードする.
	/// </summary>
	public void ClearAssetBundles(bool loadObject)
	{
		// Unload(true) also destroys objects loaded from each bundle; afterwards the dictionary is
		// emptied.
		foreach (var key in assetBundles.Keys) {
			AssetBundle asset;
			if (assetBundles.TryGetValue(key, out asset)) {
				if(asset != null) {
					asset.Unload(loadObject);
				}
				asset = null;
			}
		}
		assetBundles.Clear();
	}
	
	/// <summary>
	/// メモリにあるアセットバンドルのキャッシュのうち、unloadリストにあるものをすべてアンロードする.
	/// 使用中のアセットバンドルをアンロードするとオブジェクトが強制的に破棄されてしまうため、アセットバンドルのアンロードに対称
	/// </summary>
	/// <param name="unload">アンロードリスト</param>
	public void ClearAssetBundles(Dictionary<string, AssetBundle> unload)
	{
		// For each bundle in memory that is listed with a non-null value, the listed bundle is
		// unloaded together with its objects; every other bundle is unloaded with Unload(false),
		// which keeps its loaded objects. Listed keys that are not in memory are left alone, and
		// the dictionary is emptied at the end.
		foreach (var key in assetBundles.Keys) {
			AssetBundle asset;
			var flag = false;
			if (unload.TryGetValue(key, out asset)) {
				if(asset != null) {
					asset.Unload(true);
					flag = true;
				}
				asset = null;
			}
			if (assetBundles.TryGetValue(key, out asset)) {
				if(asset != null && !flag) {
					asset.Unload(false);
				}
				asset = null;
			}
		}
		assetBundles.Clear();
	}

	/// <summary>
	/// プログレス取得のコールバックを登録する.
	/// </summary>
	/// <param name="progress">プログレスコールバック</param>
	public void SetProgressCallback(AssetBundleCallback progress) {
		// Only one global callback is kept, and a new call replaces it; every download reports to
		// it as well as to its container's own callback.
		this.progressCallback = progress;
	}
	
	/// <summary>
	/// アンロードリストに追加する.
	/// </summary>
	/// <param name="c">コンテナ</param>
	public void AddUnloadList(AssetBundleContainer c) {
		AddUnloadList (c.url, c.assetBundle);
	}
	
	/// <summary>
	/// アンロードリストに追加する.
	/// </summary>
	/// <param name="key">キー(URL)</param>
	/// <param name="a">アセットバンドル</param>
	public void AddUnloadList(string key, AssetBundle a) {
		// The unloader is created on first use from the Resources prefab; its OnDestroy clears
		// this field, so the next call creates a new one.
		if (assetbundleUnloader == null) {
			GameObject prefab = Resources.Load ("Prefabs/AssetBundleUnloader") as GameObject;
			prefab = Instantiate (prefab) as GameObject;
			prefab.SetActive (true);
			assetbundleUnloader = prefab.GetComponent<AssetBundleUnloader> ();
		}
		assetbundleUnloader.Add (key, a);
	}
	
	/// <summary>
	/// アンロードリストから削除する.
	/// </summary>
	/// <param name="url">URL(キー)</param>
	public void RemoveUnloadList(string url) {
		if(assetbundleUnloader != null) {
			assetbundleUnloader.Remove(url);
		}
	}

	public int GetDownloadQueueCount() {
		return assetBundleDownloadQueue.Count;
	}
}
