/*
 * Holds one Connect request: what is sent (form values, query values, path parts, headers, raw
 * body) and what comes back as text or bytes. The constructor sets the retry budget and error
 * scene. Retry spends one retry, empties the send collections for the callback's next INIT to
 * refill, and sets the wait before the next attempt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Connect.WaitForPost の一回の通信: 送るもの(post, param, add_prm, data, sessionID)と受け取ったもの(text, bytes).
/// </summary>
public class ConnectContainer : ConnectContainerBase
{
	/// <summary>
	/// Retries given when the constructor's retry flag is true; false gives none.
	/// </summary>
	const int RETRY_COUNT = 4;

	static int uniqCount = 0;

	public ConnectConfig.ApiType apiType;

	public Connect.ResultType resultType;

	// 送信先(init で UserConfig.html_base + ConnectConfig.apiUrl[apiType] から作る)
	public string url = string.Empty;

	// POST するフォームの値
	public Dictionary<string, string> post = new Dictionary<string, string>();

	// url の ? の後に付ける値
	public Dictionary<string, string> param = new Dictionary<string, string>();

	// url の後に / で付ける値
	public List<string> add_prm = new List<string>();

	// リクエストヘッダ
	public Dictionary<string, string> sessionID = new Dictionary<string, string>();

	// フォームの代わりに送る本体(UpLoadJson, UpLoadPng)
	public byte[] data = null;

	// 同じ要求をキャッシュさせないための値("q")
	public string uniq_q;

	public float connectTimeout;

	public object userObject;

	public bool isError = false;

	public string error = string.Empty;

	public Connect.ErrorTypeID errorType = Connect.ErrorTypeID.None;

	public string text = null;

	public byte[] bytes = null;

	public WWW www = null;

	/// <summary>
	/// 応答を文字列で受け取るか(PNG, JPEG, BIN はバイト列).
	/// </summary>
	public bool isText
	{
		get {
			return resultType != Connect.ResultType.PNG
				&& resultType != Connect.ResultType.JPEG
				&& resultType != Connect.ResultType.BIN;
		}
	}

	public ConnectContainer(ConnectConfig.ApiType at, Connect.ResultType rt, bool retry, bool dialog, ConnctCallback callback, ref object obj, float timeout)
	{
		apiType = at;
		resultType = rt;
		resetRetry(retry ? RETRY_COUNT : 0);
		isDispErrorDialog = dialog;
		connectCallback = callback;
		userObject = obj;
		connectTimeout = timeout;
		errorScene = ErrorSceneManager.errorScene;
		errorFadeColor = ErrorSceneManager.errorFadeColor;
		// Ticks plus a running count, so two containers made in the same tick still differ.
		uniq_q = System.DateTime.Now.Ticks.ToString() + "_" + (++uniqCount);
	}

	/// <summary>
	/// リトライを一回使う. 使えたら待ち時間を決めて true.
	/// 送るものは次の INIT でコールバックが積み直すので空にする.
	/// </summary>
	public bool Retry(int max)
	{
		// With no retries left, nothing is cleared and false is returned.
		if (isRetry <= 0) {
			return false;
		}
		post.Clear();
		param.Clear();
		add_prm.Clear();
		retryMax = max;
		--isRetry;
		waveOn();
		// Wait is retryMax minus retries left. With max 4 and 4 left, the first retry leaves 3 and
		// waits 1 second; the next waits 2.
		setNextDelay();
		return true;
	}
}
