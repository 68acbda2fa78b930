/*
 * Wraps a WebViewObject that a derived class provides, tracking whether a page is active, loading,
 * cancelled or failed, and forwarding events to WebViewCallback delegates. LoadURL starts a
 * coroutine that polls IsPageFinished and reports LOAD_FINISHED only if the load was neither
 * cancelled nor failed. Closing takes two steps: in this class SetClose only raises the close flag
 * and stores a callback, while Close hides the view and marks it inactive. Messages from JS are
 * queued under a lock by jsCommandPush and drained on the main thread by a coroutine that
 * jsCommandStart begins and jsCommandEnd stops.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// WebViewObject を使う画面の共通部分: ページを開く・閉じる、余白、JS からの命令の受け渡し.
/// 派生クラスは Awake の前に webViewObject を作る.
/// </summary>
public class BaseWebView : MonoBehaviour
{
	// JS の "cmd" の文字列 → 命令 (JS_CMD の名前を小文字にしたもの)
	public static readonly Dictionary<string, JS_CMD> js_cmd = new Dictionary<string, JS_CMD>();

	protected WebViewObject webViewObject;

	public bool IsActiveWebView { get; protected set; }

	// 開こうとしているURL(WEBVIEW_CB.BUILD_URL で書き換えられる)
	public string htmlUrl = string.Empty;

	public WebViewConfig.URLID currentUrlID = WebViewConfig.URLID.MAX;

	// 最後に JS から来た命令とその JSON
	public JS_CMD jsonCmd = JS_CMD.NONE;
	public JsonData jsonData;
	public JsonData sceneJson;

	// JS の GET_TITLE / GET_URL / GET_ELEMENT の答え
	public string pageTitle = string.Empty;
	public string pageUrl = string.Empty;
	public string element = string.Empty;

	protected WebViewCallback webViewCallback;
	protected WebViewCallback closeCallback;
	protected object callbackObj;

	protected bool close = false;
	protected bool isWebViewError = false;
	protected bool webViewLoadCancel = false;
	protected bool webViewTimeOut = false;
	protected WaitCookieState waitCookieState = WaitCookieState.NONE;

	// ページを読み始めてからの秒数. JS から命令が来るか閉じると止まる(-1)
	protected float jsWebViewElapsedTime = -1.0f;

	// SetMargins で決めた窓の余白(左, 上, 右, 下)
	int[] windowMargins = new int[4];

	Queue<string> jsCommands = new Queue<string>();
	Action<string> jsCommandReceiver;
	Coroutine jsCommandCoroutine;

	static BaseWebView()
	{
		// Lower-casing lets the JS side send command names in lower case, so NONE is found under
		// "none".
		foreach (JS_CMD cmd in Enum.GetValues(typeof(JS_CMD))) {
			js_cmd.Add(cmd.ToString().ToLowerInvariant(), cmd);
		}
	}

	public virtual void Awake()
	{
		IsActiveWebView = false;
		jsWebViewElapsedTime = -1.0f;
		webViewObject.SetVisibility(false);
	}

	#region ページ
	/// <summary>
	/// url を読む. 読み終わったら callback に WEBVIEW_CB.LOAD_FINISHED.
	/// </summary>
	public void LoadURL(string url, WebViewConfig.URLID id, WebViewCallback callback)
	{
		currentUrlID = id;
		// Clearing the cancel flag lets this load's LOAD_FINISHED through after an earlier
		// CloseWebViewFromClient.
		webViewLoadCancel = false;
		jsWebViewElapsedTime = 0.0f;
		webViewObject.LoadURL(url);
		StartCoroutine(waitPageFinished(callback));
	}

	IEnumerator waitPageFinished(WebViewCallback callback)
	{
		// Skips one frame before the first check, so the check does not run in the same frame as
		// the LoadURL call.
		yield return null;
		while (!IsPageFinished()) {
			yield return null;
		}
		// The loop also ends on cancel, error or an inactive view, since IsPageFinished is true
		// then; the callback is skipped for cancel and error but still fires for an inactive view.
		if (callback != null && !webViewLoadCancel && !isWebViewError) {
			callback(this, WEBVIEW_CB.LOAD_FINISHED, callbackObj);
		}
	}

	public void LoadHTML(string html, string baseUrl)
	{
		webViewObject.LoadHTML(html, baseUrl);
	}

	/// <summary>
	/// 開いているページを読み終わったか. 開いていない、取り消した、エラーのときも true.
	/// </summary>
	public bool IsPageFinished()
	{
		return !IsActiveWebView || webViewLoadCancel || isWebViewError || webViewObject.IsPageFinished();
	}

	public void EvaluateJS(string js)
	{
		webViewObject.EvaluateJS(js);
	}

	/// <summary>
	/// セッションIDをクッキーとして送る.
	/// </summary>
	protected void SetCookie()
	{
		webViewObject.SetHeader("Cookie", "CakeCookie[sid]=" + UserConfig.GetSID());
	}

	/// <summary>
	/// WebView がエラーを知らせてきた: 閉じてエラーシーンへ.
	/// </summary>
	protected void ReachabilityErrorCallback()
	{
		// The error flag is set before SetClose so a running waitPageFinished stops without
		// sending LOAD_FINISHED.
		isWebViewError = true;
		SetClose();
		ErrorSceneManager.GotoErrorScene();
	}

	/// <summary>
	/// JS の SCENE 命令の移り先のシーン名.
	/// </summary>
	protected string GetSceneName(JsonData json)
	{
		if (json != null && json.ContainsKey("scene") && json["scene"] != null) {
			return json["scene"].ToString();
		}
		return string.Empty;
	}
	#endregion

	#region 表示
	public void SetBackground(int r, int g, int b, int a)
	{
		webViewObject.SetBackground(r, g, b, a);
	}

	/// <summary>
	/// 窓に出すときの余白.
	/// </summary>
	public void SetMargins(int left, int top, int right, int bottom)
	{
		windowMargins[0] = left;
		windowMargins[1] = top;
		windowMargins[2] = right;
		windowMargins[3] = bottom;
		// The values are kept so SetWebViewMargins can restore them after a full-screen page set
		// every margin to zero.
		webViewObject.SetMargins(left, top, right, bottom);
	}

	/// <summary>
	/// お知らせは窓、それ以外は画面全体.
	/// </summary>
	protected WEBVIEW_SIZE GetViewSize(WebViewConfig.URLID id)
	{
		switch (id) {
		case WebViewConfig.URLID.INFORMATION:
		case WebViewConfig.URLID.INFORMATION_DETAIL:
			return WEBVIEW_SIZE.WINDOW;
		default:
			return WEBVIEW_SIZE.FULL;
		}
	}

	protected void SetWebViewMargins(WEBVIEW_SIZE size, bool visible)
	{
		if (size == WEBVIEW_SIZE.WINDOW) {
			// WINDOW reuses the last SetMargins values; FULL uses zero on every side.
			webViewObject.SetMargins(windowMargins[0], windowMargins[1], windowMargins[2], windowMargins[3]);
		} else {
			webViewObject.SetMargins(0, 0, 0, 0);
		}
		webViewObject.SetVisibility(visible);
	}

	/// <summary>
	/// 見せる/隠す. callback があれば以後の出来事をそちらへ.
	/// </summary>
	public void SetVisible(bool visible, WebViewCallback callback)
	{
		if (callback != null) {
			webViewCallback = callback;
		}
		webViewObject.SetVisibility(visible && IsActiveWebView);
	}
	#endregion

	#region 閉じる
	public virtual void SetClose(WebViewCallback callback = null)
	{
		close = true;
		closeCallback = callback;
	}

	public virtual void Close()
	{
		webViewObject.SetVisibility(false);
		IsActiveWebView = false;
		jsWebViewElapsedTime = -1.0f;
	}

	public virtual void CloseWebViewFromClient()
	{
		// Marks the load cancelled so the pending LOAD_FINISHED is dropped, then goes through
		// SetClose.
		webViewLoadCancel = true;
		SetClose();
	}
	#endregion

	#region JS からの命令
	/// <summary>
	/// JS からの命令を毎フレーム receiver へ渡し始める.
	/// </summary>
	protected void jsCommandStart(Action<string> receiver)
	{
		jsCommandReceiver = receiver;
		// A second call only swaps the receiver; the running loop uses it from the next message
		// on.
		if (jsCommandCoroutine == null) {
			jsCommandCoroutine = StartCoroutine(jsCommandLoop());
		}
	}

	/// <summary>
	/// WebViewObject のコールバックから呼ばれる(別のスレッドのこともある).
	/// </summary>
	protected void jsCommandPush(string msg)
	{
		// Locked because this may run off the main thread while jsCommandLoop dequeues.
		lock (jsCommands) {
			jsCommands.Enqueue(msg);
		}
	}

	protected void jsCommandEnd()
	{
		if (jsCommandCoroutine != null) {
			StopCoroutine(jsCommandCoroutine);
			jsCommandCoroutine = null;
		}
		lock (jsCommands) {
			jsCommands.Clear();
		}
	}

	IEnumerator jsCommandLoop()
	{
		while (true) {
			string msg = null;
			lock (jsCommands) {
				if (jsCommands.Count > 0) {
					msg = jsCommands.Dequeue();
				}
			}
			// Every queued message is delivered in the same frame; the loop yields only once the
			// queue is empty.
			if (msg != null) {
				jsCommandReceiver(msg);
			} else {
				yield return null;
			}
		}
	}
	#endregion
}
