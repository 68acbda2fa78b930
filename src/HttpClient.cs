/*
 * Runs GET requests as coroutines on one lazily created object that survives scene loads. Each
 * request carries the session id, the app version and, when known, the user agent as headers. It
 * waits until the download finishes or ten seconds of summed frame time pass, then passes a
 * Request to onSuccess if it has bytes, or to onError if it has an error. With no onError, a
 * failure goes to the error scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// サーバーへの GET. 応答(MessagePack など)のバイト列をコールバックに渡す.
/// Connect と同じセッションのヘッダを付ける.
/// </summary>
public class HttpClient : MonoBehaviour
{
	/// <summary>
	/// Seconds, compared against the sum of Time.deltaTime over the frames waited; at 60 fps that
	/// is about 600 frames.
	/// </summary>
	const float TIMEOUT = 10.0f;

	/// <summary>
	/// 一回の GET とその結果.
	/// </summary>
	public class Request
	{
		public byte[] bytes;
		/// <summary>
		/// Stays null on success; Run tests that null to choose which callback to call.
		/// </summary>
		public string error;
	}

	static HttpClient instance;

	/// <summary>
	/// url を GET する. 成功なら onSuccess、失敗なら onError (onError が無ければエラーシーンへ).
	/// </summary>
	public static void Get(string url, Action<Request> onSuccess, Action<Request> onError = null)
	{
		if (instance == null) {
			GameObject obj = new GameObject("HttpClient");
			// Kept across scene loads so running coroutines are not stopped by a scene change.
			DontDestroyOnLoad(obj);
			instance = obj.AddComponent<HttpClient>();
		}
		// Each call starts its own coroutine, so several requests can be in flight at once.
		instance.StartCoroutine(instance.Run(url, onSuccess, onError));
	}

	IEnumerator Run(string url, Action<Request> onSuccess, Action<Request> onError)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("X-Alternate-Cookie-Sid", UserConfig.GetSID());
		if (!string.IsNullOrEmpty(Platform.userAgent)) {
			headers.Add("User-Agent", Platform.userAgent);
		}
		headers.Add("APP-VERSION", Platform.GetAppVersion());

		Request req = new Request();
		WWW www = new WWW(url, null, headers);
		float elapsed = 0.0f;
		while (!www.isDone && elapsed < TIMEOUT) {
			elapsed += Time.deltaTime;
			yield return null;
		}
		// Still not done after the loop means the time limit ended the wait.
		if (!www.isDone) {
			req.error = "error: connect time out";
		} else if (!string.IsNullOrEmpty(www.error)) {
			req.error = www.error;
		} else {
			req.bytes = www.bytes;
		}
		// The bytes were already read into req, so disposing here does not lose the response.
		www.Dispose();

		if (req.error == null) {
			onSuccess(req);
		} else {
			Debug.LogError("HttpClient: " + url + " " + req.error);
			if (onError != null) {
				onError(req);
			} else {
				ErrorSceneManager.GotoErrorScene();
			}
		}
	}
}
