/*
 * Runs HTTP requests as Unity custom yield instructions and drives the offline indicator and the
 * maintenance screen. A coroutine yields a WaitForPost or WaitForLoadUrl, and Unity polls
 * keepWaiting each frame. That getter steps a state machine: take a per-type MutexTool lock, then
 * INIT, RUN, the RETRY/DELAY/REACHABILITY loop, DONE or ERROR, RELEASE and END. WaitForPost calls
 * an optional ConnctCallback at INIT, VALIDATE, FINISH, ERROR and TIMEOUT, so UpLoadJson,
 * UpLoadPng and PostLogCallback can fill the request and read the result. Static state links run
 * to this component's Update: the maintenance flag and the reachability countdown.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using LitJson;

using Ionic.Zlib;

/// <summary>
/// connect.
/// </summary>
public class Connect : MonoBehaviour
{
	/// <summary>custom code</summary>
	public enum RESPONSE_CODE
	{
		/// <summary>
		/// Server result codes; run finds them by searching the response text for the exact form
		/// "response_code": followed by a space and the number.
		/// </summary>
		NG = 0,					// error
		OK = 1,					// 成功
		MAINTENANCE = 900,		// メンテナンス中
		SESSION_TIMEOUT = 901,	// セッションタイムアウト
		ACCOUNT_BAN = 902,		// BANされています
		CLIENT_VERSION_UP = 903,	// アプリのバージョンが古い
		JAVASCRIPT_VERSION_UP = 904,	// JSのバージョンが古い
	}

	/// <summary>
	/// Maps each of the seven ErrorTypeID values to a result code, so the lookup in run has an
	/// entry for every error type a request can end with.
	/// </summary>
	public static readonly Dictionary<ErrorTypeID, RESPONSE_CODE> responseCode = new Dictionary<ErrorTypeID, RESPONSE_CODE>()
	{
		{ ErrorTypeID.None 					, RESPONSE_CODE.OK },
		{ ErrorTypeID.Other					, RESPONSE_CODE.NG },
		{ ErrorTypeID.SessionTimeOut 		, RESPONSE_CODE.SESSION_TIMEOUT },
		{ ErrorTypeID.Maintenance 			, RESPONSE_CODE.MAINTENANCE },
		{ ErrorTypeID.Ban 					, RESPONSE_CODE.ACCOUNT_BAN },
		{ ErrorTypeID.ClientVerUp			, RESPONSE_CODE.CLIENT_VERSION_UP },
		{ ErrorTypeID.JSVerUp				, RESPONSE_CODE.JAVASCRIPT_VERSION_UP },
	};

	/// <summary>
	/// Seconds the offline indicator stays up before Update re-checks the network; WaitForPost and
	/// WaitForLoadUrl also wait this plus 3 (5 seconds) after the network comes back.
	/// </summary>
	const float WAVE_OFF = 2.0f;

	/// <summary>
	/// Countdown in seconds for hiding the offline indicator; 0 means no countdown is running, and
	/// reachabilityOff only starts one from that state.
	/// </summary>
	static float isReachability = 0.0f;

	/// <summary>
	/// When true, reachabilityOn shows nothing, and both wait classes send any retry or delay
	/// straight to ERROR.
	/// </summary>
	public static bool enterError = false;

	/// <summary>
	/// Filled by ExecPostLog and drained one entry per request by PostLogCallback at INIT.
	/// </summary>
	Queue<ErrLog> error_logs = new Queue<ErrLog>();
	public int tutoPhase { get; set; }

#region mono

	/// <summary>
	/// awake.
	/// </summary>
	void Awake()
	{
		// Clears any countdown left in the static field by an earlier instance of this component.
		isReachability = 0.0f;
	}

	/// <summary>
	/// upadte.
	/// </summary>
	void Update()
	{
		// run sets Detect when a response reports maintenance; switching to Display here makes the
		// error scene open only once. The callback returns the mode to Normal when the transition
		// reports DONE, which lets later requests detect maintenance again.
		if (Common.maintenanceMode == MaintenanceStatus.Detect) {
			Common.maintenanceMode = MaintenanceStatus.Display;
			LoadingCallback callback = delegate(LoadingCallbackStatus stat, ref object obj, float fade) {
				if (stat == LoadingCallbackStatus.DONE) {
					Common.maintenanceMode = MaintenanceStatus.Normal;
				}
			};
			ErrorSceneManager.GotoErrorScene("Error", ErrorSceneManager.errorFadeColor, callback);
		}
		// 通信エラー表示
		if (isReachability > 0.0f) {
			// Example: reachabilityOff sets 2.0; after about 2 seconds of frames the value drops
			// below zero and is clamped. If the network is up, the indicator is hidden. If not,
			// another 2-second wait starts, so the check repeats until the device is back online.
			isReachability -= Time.deltaTime;
			if (isReachability < 0.0f) {
				isReachability = 0.0f;
				if (Platform.GetCurrentReachabilityStatus () != ReachabilityStatus.NotReachable) {
					Platform.NetworkDisConnectOff ();
				} else {
					isReachability = WAVE_OFF;
				}
			}
		}
	}

	/// <summary>
	/// Shows the platform's network-disconnected indicator unless enterError is set.
	/// </summary>
	public static void reachabilityOn()
	{
		Debug.Log("reachabilityOn: " + !enterError);
		if (!enterError) {
			Platform.NetworkDisConnectOn();
		}
	}
	
	/// <summary>
	/// Starts the 2-second hide countdown only when none is running, so repeated calls while
	/// counting do not push the hide further back.
	/// </summary>
	public static void reachabilityOff()
	{
		Debug.Log("reachabilityOff: " + isReachability);
		if (isReachability == 0.0f) {
			isReachability = WAVE_OFF;
		}
	}
#endregion

	/// <summary>
	/// 排他制御
	/// </summary>
	IEnumerator WaitOne()
	{
		// Waits one frame at a time until no other holder has the Connect lock, then takes it. The
		// caller must call Release afterwards, or every later WaitOne spins forever.
		while (MutexTool.IsLock (MutexTool.Type.Connect))
		{
			yield return null;
		}
		MutexTool.Lock (MutexTool.Type.Connect);
		yield return null;
	}

	void Release()
	{
		MutexTool.Release (MutexTool.Type.Connect);
	}

	/// <summary>
	/// ファイルファイルが存在しているか確認
	/// </summary>
	public bool isExists(string fileName)
	{
		// Builds the path form Unity uses for files packed in an Android APK's assets folder.
		string path = "jar:file://" + Application.dataPath + "/!/assets/" + fileName;
		return File.Exists(path);
	}

	/// <summary>
	/// データを書き込む
	/// </summary>
	public void WriteData(string filename, byte[] data)
	{
		// FileMode.Create truncates an existing file of the same name in the device documents
		// folder.
		string path = Platform.GetDeviceDocumentsPath ();
		FileStream my_file = new FileStream (path + filename, FileMode.Create);
		my_file.Write(data, 0, data.Length);
		my_file.Close();
	}

	/// <summary>
	/// Connect callback for JSON uploads. At INIT the container's userObject must be a string; its
	/// UTF-8 bytes become the raw request body, which WaitForPost.init sends in place of the form
	/// fields.
	/// </summary>
	public void UpLoadJson (ConnectStatus stat, ref ConnectContainer container)
	{
		switch(stat) {
		case ConnectStatus.INIT:
			string json_data = (string)container.userObject;
			UTF8Encoding encode = new UTF8Encoding();
			container.sessionID.Add("Content-Type", "text/json");
			container.sessionID.Add("Content-Length", ""+ json_data.Length);
			
			container.data = encode.GetBytes(json_data);
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}

	/// <summary>
	/// Connect callback for PNG uploads. At INIT userObject must be a byte array, which is sent
	/// unchanged as the request body with an image/png header.
	/// </summary>
	public void UpLoadPng (ConnectStatus stat, ref ConnectContainer container)
	{
		switch(stat) {
		case ConnectStatus.INIT:
			byte[] png_data = (byte[])container.userObject;
			container.sessionID.Add("Content-Type", "image/png");
			container.sessionID.Add("Content-Length", "" + png_data.Length);
			
			container.data = png_data;
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}

	/// <summary>
	/// エラーダイアログを開く
	/// </summary>
	public void OpenErrorDialog ()
	{
		// Uses the same localisation keys as WaitForPost.openErrorDialog, but its handler can send
		// the player back to login.
		DialogCallback callback = ErrorDialog;
		Platform.OpenDialog (callback, "Dialog.ConnectErrorTitle", "Dialog.ConnectErrorMess", "Dialog.ConnectErrorRetry");
	}

	private void ErrorDialog (PLATFORM_DIALOG_STATUS stat)
	{
		switch (stat) {
		case PLATFORM_DIALOG_STATUS.NONE:
			break;
		case PLATFORM_DIALOG_STATUS.CLICK_YES:
			break;
		case PLATFORM_DIALOG_STATUS.CLICK_NO:
			// The "no" choice leaves the current flow and loads the Login scene with a 0.2-second
			// white fade before closing the dialog.
			LoadTransition.Load ("Login", 0.2f, Color.white);
			Platform.CloseDialog ();
			break;
		case PLATFORM_DIALOG_STATUS.CLICK_HIDE:
			Platform.CloseDialog ();
			break;
		}
	}

	/// <summary>
	/// ログ送信依頼
	/// </summary>
	/// <param name="log">Log.</param>
	public void PostLog(string tag, string log)
	{
		// Queues the log now; the queue is drained by PostLogCallback when a request using that
		// callback reaches INIT.
		ErrLog con;
		con.tag = tag;
		con.message = log;
		StartCoroutine(ExecPostLog(con));
	}

	/// <summary>
	/// ログ送信
	/// </summary>
	/// <param name="log">Log.</param>
	private IEnumerator ExecPostLog(ErrLog log)
	{
		error_logs.Enqueue(log);
		yield break;
	}

	/// <summary>
	/// ログ送信コールバック
	/// </summary>
	/// <param name="stat">Stat.</param>
	/// <param name="container">Container.</param>
	private void PostLogCallback (ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat) {
		case ConnectStatus.INIT:
			container.post.Add("member_id", "" + UserConfig.GetMID());
			// ログ整理
			ErrLog log = error_logs.Dequeue();
			container.post.Add("tag", log.tag);
			container.post.Add("log", log.message);
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			break;
		case ConnectStatus.ERROR:
			break;
		}
	}

	//------------------------------------------------------

	/// <summary>Connect Result Type</summary>
	public enum ResultType
	{
		/// <summary>
		/// JSON results get a format check in run; the text-versus-bytes choice is read from
		/// con.isText.
		/// </summary>
		JSON,
		HTML,
		TEXT,
		PNG,
		JPEG,
		BIN,
		HTTP_GET,
	}

	/// <summary>Connect Request error type</summary>
	public enum ErrorTypeID
	{
		None,				// ERROR無し
		SessionTimeOut,		// セッションタイムアウト
		Maintenance,		// メンテナンス
		Ban,				// BAN
		ClientVerUp,		// クライアントバージョンアップ
		JSVerUp,			// JSバージョンアップ
		Other,				// その他
	}

	/// <summary>ErrorTypeID の別名 (呼び出し側が Connect.ErrorType.NONE / SUCCESS / Success と比べる)</summary>
	public static class ErrorType
	{
		/// <summary>
		/// All three names equal None, so comparing against any of them tests for success.
		/// </summary>
		public const ErrorTypeID NONE = ErrorTypeID.None;
		public const ErrorTypeID SUCCESS = ErrorTypeID.None;
		public const ErrorTypeID Success = ErrorTypeID.None;
	}

	/// <summary>ErrorTypeID の別名 (呼び出し側が Connect.ConnectErrorType.NO_ERROR と比べる)</summary>
	public static class ConnectErrorType
	{
		public const ErrorTypeID NO_ERROR = ErrorTypeID.None;
	}

	/// <summary>
	/// Base for the request waiters. Unity calls keepWaiting once per frame while a coroutine
	/// yields this object and resumes the coroutine when it returns false. stat holds the current
	/// step between those calls.
	/// </summary>
	public abstract class WaitForCustomWWW : CustomYieldInstruction
	{
		public bool isDone { get; protected set; }

		public bool isError { get; protected set; }

		public string error { get; protected set; }

		/// <summary>
		/// Decompresses lazily: the first read after a response fills resText, and later reads
		/// reuse it. Returns null until a WWW exists.
		/// </summary>
		public string text { get { if (www == null) { return null; } if (resText == null) { gzip_uncompress(); } return resText; } }

		public Texture2D texture { get { return www!=null ? www.texture : null; } }

		public byte[] bytes { get { return www!=null ? www.bytes : null; } }

		public AssetBundle assetBundle { get { return www!=null ? www.assetBundle : null; } }

		/// <summary>
		/// States of the keepWaiting machines. Each keepWaiting call loops through states until one
		/// returns, so several steps can run in a single frame.
		/// </summary>
		protected enum STAT
		{
			WAIT,
			RELEASE,
			INIT,
			RUN,
			DONE,
			ERROR,
			RETRY,
			DELAY,
			REACHABILITY,
			END,
			MAINTENANCE,
			DIALOG
		}
		
		protected STAT stat = STAT.WAIT;

		protected WWW www = null;

		protected string url;

		protected float elapsedTime = 0.0f;

		/// <summary>
		/// Total time limit used by WaitForLoadUrl's RUN state; WaitForPost instead checks
		/// con.connectTimeout.
		/// </summary>
		protected float timeOut = 0.0f;

		protected string resText = null;

		/// <summary>
		/// Set from the response's Content-Encoding header in WaitForPost.run and reset by init
		/// before each attempt.
		/// </summary>
		protected bool isGzip = false;

		protected byte[] wwwBytes = null;

		protected WaitForCustomWWW(float time = 3.0f)
		{
			elapsedTime = 0.0f;
			timeOut = time;
			isError = false;
			isDone = false;
			error = null;
			stat = STAT.WAIT;
		}

		/// <summary>
		/// gzip圧縮
		/// </summary>
		/// <returns>The compress.</returns>
		/// <param name="data">Data.</param>
		protected byte[] gzip_compress (byte[] data)
		{
			return GZipStream.CompressBuffer(data);
		}

		/// <summary>
		/// gzip解凍
		/// </summary>
		protected void gzip_uncompress ()
		{
			if (isGzip
				&& www.bytes != null && www.bytes[0] == 0x1F && www.bytes[1] == 0x8b) {
				resText = Encoding.UTF8.GetString(GZipStream.UncompressBuffer(www.bytes));
			}
			else {
				resText = www.text;
			}
		}

		/// <summary>
		/// Returns true (keep waiting) while another waiter of the same type holds the lock.
		/// Otherwise it takes the lock and starts reachability polling, which release stops.
		/// </summary>
		protected bool wait(MutexTool.Type type)
		{
			if (MutexTool.IsLock (type)) {
				return true;
			}
			MutexTool.Lock (type);

			Platform.GetReachabilityStatusStart ();
			return false;
		}

		protected void release(MutexTool.Type type)
		{
			MutexTool.Release (type);
			Platform.GetReachabilityStatusStop();
		}
	}

	/// <summary>
	/// Sends a POST built from a ConnectContainer and classifies the reply. The request stall limit
	/// is the container's connectTimeout; the base constructor is always given 3 seconds.
	/// </summary>
	public class WaitForPost : WaitForCustomWWW
	{
		/// <summary>ErrorTypeID の別名 (呼び出し側が WaitForPost.ERROR_TYPE.NONE と比べる)</summary>
		public static class ERROR_TYPE
		{
			public const ErrorTypeID NONE = ErrorTypeID.None;
		}

		public ConnectContainer con;

		public WaitForPost (ConnectConfig.ApiType at, ResultType rt, bool retry = true, bool dialog = true, ConnctCallback callback = null, object obj = null, float timeout = 3.0f)
			: base(3.0f)
		{
			Debug.LogWarning ("WaitForPost : " + rt + " - "  + ConnectConfig.apiUrl[at]);
			// Passed by ref to the container, so it cannot be a null literal; an empty object
			// stands in when the caller gives none.
			if (obj == null) {
				obj = new object ();
			}
			con = new ConnectContainer (at, rt, retry, dialog, callback, ref obj, timeout);
		}

		public override bool keepWaiting
		{
			get
			{
				// Each pass runs one state. Cases that break continue in the same frame, and cases
				// that return hand control back to Unity until the next frame.
				while (true) {
					DebugControl.AddDebugString("WaitForPost : " + stat + " " + con.url);

					switch (stat) {
					case STAT.WAIT:

						// Only one WaitForPost runs at a time; the others stay in WAIT until
						// RELEASE frees the lock.
						if (wait (MutexTool.Type.WaitForPost)) {
							return true;
						}
						stat = STAT.INIT;
						break;
					case STAT.RELEASE:
						release (MutexTool.Type.WaitForPost);
						isDone = true;
						// When maintenance was detected, the waiter moves to MAINTENANCE. Nothing
						// in this class leaves that state, so the yielding coroutine stays
						// suspended while the error scene takes over.
						if (Common.maintenanceMode != MaintenanceStatus.Normal) {
							stat = STAT.MAINTENANCE;
							return true;
						}
						stat = STAT.END;
						return true;

					case STAT.END:
						return false;

					case STAT.MAINTENANCE:
						return true;

					case STAT.DIALOG:
						// Waits until the platform reports no dialog open. The request then ends
						// as an error, so with dialogs enabled a failed request is not retried
						// through RETRY.
						if (Platform.GetDialogStatus() != PLATFORM_DIALOG_STATUS.NONE) {
							return true;
						}
						stat = STAT.ERROR;
						break;
					case STAT.INIT:
						init();
						stat = STAT.RUN;
						break;
					case STAT.RUN:
						if (run())
							return true;

						if (Common.maintenanceMode != MaintenanceStatus.Normal) {
							stat = STAT.RELEASE;
							return true;
						} else if (con.isDispErrorDialog && con.errorType != ErrorTypeID.None) {
							stat = STAT.DIALOG;
							return true;
						} else if (con.errorType != ErrorTypeID.None) {
							stat = STAT.RETRY;
							return true;
						} else {
							stat = STAT.DONE;
							break;
						}
					case STAT.RETRY:
						if (Connect.enterError) {
							// retry() returns false when the retry count is spent; it also runs
							// the ERROR callback and error scene, so the ERROR state only marks
							// the waiter and releases.
							stat = STAT.ERROR;
						} else if (retry()) {
							stat = STAT.DELAY;
						} else {
							stat = STAT.ERROR;
							break;
						}
						break;
					case STAT.DELAY:
						if (Connect.enterError) {
							stat = STAT.ERROR;
						} else {
							// delay() may move stat to REACHABILITY while returning false;
							// returning true here keeps that new state for the next frame.
							if (delay()) {
								stat = STAT.INIT;
							}
							return true;
						}
						break;
					case STAT.REACHABILITY:
						// Stays in this state while offline and re-sends from INIT once the
						// network has been back for the full wait.
						if (reachability()) {
							stat = STAT.INIT;
						}
						return true;

					case STAT.DONE:
						// 通信エラー用wave off
						Connect.reachabilityOff();
						// 通信中止
						stat = STAT.RELEASE;
						break;
					case STAT.ERROR:
						isError = true;
						stat = STAT.RELEASE;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void init()
		{
			// Headers are rebuilt on every attempt. Clearing first keeps Dictionary.Add from
			// throwing on a duplicate key when RETRY or REACHABILITY comes back to INIT.
			con.sessionID.Clear();

			// SID取得
			string sid = UserConfig.GetSID ();
			Debug.Log ("- WWW set cookie -\nCakeCookie[sid]");
			con.sessionID.Add ("X-Alternate-Cookie-Sid", sid);

			// ユーザーエージェント設定
			if (!string.IsNullOrEmpty(Platform.userAgent)) {
				con.sessionID.Add ("User-Agent", Platform.userAgent);
			}

			string app_version = Platform.GetAppVersion ();
			con.sessionID.Add ("APP-VERSION", app_version);

			isGzip = false;
			con.sessionID.Add ("Accept-Encoding", "gzip");

			// POST作成
			WWWForm form = new WWWForm();

			// URL assembly example: api "user/get" gets "/" before the INIT callback, and the
			// trailing slash is then removed. Path items in add_prm ["5"] and query items in param
			// {a:1} add "/5" then "?a=1&". Trimming the last character leaves "user/get/5?a=1"
			// after html_base.
			string api = ConnectConfig.apiUrl[con.apiType];
			con.url = UserConfig.html_base + api;
			string con_add = string.Empty;
			con.post.Add("q", con.uniq_q);

			if (con.connectCallback != null) {
				con.url += "/";

				// The callback may add form fields, path items, query items, headers or a raw body
				// to the container here, before the URL and body are finalised.
				con.connectCallback (ConnectStatus.INIT, ref con);
				con.post.Add("client_version", Platform.GetAppVersion());

				if (con.url.LastIndexOf("/") == con.url.Length - 1) {
					con.url = con.url.Substring(0, con.url.Length-1);
				}

				if (con.add_prm.Count > 0) {
					foreach (var data in con.add_prm) {
						con_add += "ADDPRM : " + data + "\n";
						con.url += "/" + data;
					}
				}

				if (con.param.Count > 0) {
					con.url += "?";
					foreach (var data in con.param) {
						con_add += "GET : " + data.Key + "=" + data.Value + "\n";
						con.url += data.Key + "=" + data.Value + "&";
					}
					
					con.url = con.url.Substring(0, con.url.Length-1);
				}
			}

			// con_add collects every added item only for the debug text; the form receives each
			// POST item, including the "q" and client_version fields.
			if (con.post.Count > 0) {
				foreach(var data in con.post) {
					con_add += "POST: " + data.Key + "=" + data.Value + "\n";
					form.AddField(data.Key, data.Value);
				}
			}

			if (!string.IsNullOrEmpty (con_add)) {
				con_add = "\n" + con_add;
			}

			byte[] byte_form = null;
			// A raw body set by the INIT callback, such as UpLoadJson's, replaces the form
			// entirely.
			if (con.data != null) {
				byte_form = con.data;
			}
			else {
				byte_form = form.data;
			}
			// init always adds headers above, so an empty body is padded with a dummy field and
			// the request still goes out as a POST with content.
			if (con.sessionID.Count != 0 && byte_form.Length == 0) {
				form.AddField("dummy", "dummy");
				byte_form = form.data;
			}

			// Resets the stall timer and progress marker so run measures this attempt from zero.
			elapsedTime = 0.0f;
			prev_progress = 0.0f;

			url = con.url;
			Debug.Log("<color=teal>url: " + url + "</color>");

			con.error = string.Empty;
			con.errorType = ErrorTypeID.None;
			isError = con.isError = false;
			isDone = false;

			// Starts each attempt as NG; run overwrites it with the final mapped code or with
			// MAINTENANCE.
			ConnectConfig.m_ResponseCode = RESPONSE_CODE.NG;
			if (byte_form.Length == 0) {
				www = new WWW(url, null, con.sessionID);
			}
			else {
				www = new WWW(url, byte_form, con.sessionID);
			}
		}

		float prev_progress;

		/// <summary>
		/// httpアクセス
		/// </summary>
		/// <returns>The run.</returns>
		private bool run()
		{
			// run returns true to keep waiting for the WWW and false once the result, success or
			// failure, is recorded in con.
			bool wait_for_www = true;
			Debug.Log ("run");

			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log("Request.Type.NotReachable");
				con.errorType = ErrorTypeID.Other;
				// Sets the elapsed time just under the limit so the timeout branches later in run
				// do not treat this as a timeout. The caller sees errorType Other and moves on to
				// the dialog or the retry.
				elapsedTime = con.connectTimeout - 1;
				con.isError = true;
				return false;
			}
			while (!www.isDone && www.error == null) {

				// The timer counts time without progress, not total time. Any progress change
				// resets it. Example: with connectTimeout 3, a download stuck at 0.4 for 3 seconds
				// stops waiting, while a slow but moving one never does.
				if (prev_progress == www.progress) {
					elapsedTime += Time.deltaTime;
				} else {
					prev_progress = www.progress;
					elapsedTime = 0.0f;
				}
				
				if (elapsedTime >= con.connectTimeout) {
					Debug.LogError ("connect time out " + con.connectTimeout + "sec");
					break;
				}
				return wait_for_www;
			}
			// responseHeaders, status
			try {
				// Indexing a missing header throws, and the empty catch leaves isGzip false.
				isGzip = www.responseHeaders ["Content-Encoding"].Equals("gzip");
			} catch(System.Exception) {}

			// gzip, text
			try {
				if (!string.IsNullOrEmpty (www.text)) {
					gzip_uncompress ();
				}
			} catch (System.Exception e) {
				Debug.LogError (e.Message);
			}

			try
			{
				// 送信エラー
				if (elapsedTime >= con.connectTimeout) {
					con.isError = true;
					con.errorType = ErrorTypeID.Other;
					con.error = "error: connect time out";
				}
				else if(!string.IsNullOrEmpty(www.error)) {
					con.isError = true;
					con.errorType = ErrorTypeID.Other;
					con.error = www.error;
				}
				else {
					var result_type = con.isText;
					// wait_for_www is true at this point, so this branch handles non-text results:
					// an empty byte body counts as an error.
					if (result_type != wait_for_www) {
						if (www.bytes.Length == 0) {
							con.isError = true;
							con.error = "error: connect response byte empty";
							con.errorType = ErrorTypeID.Other;
						}
					}
					else if (string.IsNullOrEmpty(resText))
					{
						con.isError = true;
						con.errorType = ErrorTypeID.Other;
						con.error = "error: connect response string empty";
					}
					else {
						// JSONの正気確認
						switch (con.resultType) {
						case ResultType.JSON:
							// A JSON reply must start with { or [; anything else, such as an HTML
							// error page, is marked Other.
							if (System.Text.RegularExpressions.Regex.IsMatch(resText, "^[^{\\[]")) {
								con.errorType = ErrorTypeID.Other;
							}
							else if (resText.IndexOf("\"response_code\": " + (int)RESPONSE_CODE.SESSION_TIMEOUT) >= 0) {
								con.errorType = ErrorTypeID.SessionTimeOut;
							}
							else if (resText.IndexOf("\"response_code\": " + (int)RESPONSE_CODE.ACCOUNT_BAN) >= 0) {
								con.errorType = ErrorTypeID.Ban;
							}
							else if (resText.IndexOf("\"response_code\": " + (int)RESPONSE_CODE.CLIENT_VERSION_UP) >= 0) {
								// For a client update, the store address is read from data.url
								// when the server sends it and is left empty otherwise.
								con.errorType = ErrorTypeID.ClientVerUp;
								ConnectConfig.m_StoreUrl = string.Empty;
								JsonData jObject = JsonMapper.ToObject(resText);
								if ( jObject.Contains("data") && jObject["data"] != null
									&& jObject["data"].Contains("url") && jObject["data"]["url"] != null) {
									ConnectConfig.m_StoreUrl = (string)jObject["data"]["url"];
								}
							}
							else if (resText.IndexOf("\"response_code\": " + (int)RESPONSE_CODE.JAVASCRIPT_VERSION_UP) >= 0) {
								con.errorType = ErrorTypeID.JSVerUp;
							}
							// Any error type set by the JSON checks turns the result into an
							// error, whether it was a format problem or a server code.
							if (con.errorType != ErrorTypeID.None) {
								Debug.Log("NonJSON data=" + resText);
								con.isError = true;
								con.error = "error: result is not json";
							}
							break;
						}
					}
				}

				if (string.IsNullOrEmpty (www.error)) {
					if (con.isText) {
						int res_length = resText.Length;
						// Logs at most the first 15000 characters of large text replies.
						if (res_length < 15000) {
							Debug.Log ("connect www.text(" + res_length + "): " + resText);
						} else {
							Debug.Log ("connect www.text(" + res_length + "): " + resText.Substring(0, 15000));
						}
					} else {
						Debug.Log ("connect www.bytes: " + www.bytes.Length + " bytes");
					}
				}
			}
			catch (System.Exception e) {
				con.isError = true;
				con.error = "error: " + e.Message;
				con.errorType = ErrorTypeID.Other;
			}

			// Maintenance is only checked on replies that passed the checks above. The reply is
			// URL-unescaped before parsing; the maintenance URL comes from "maintenance" and the
			// comment from data.comment.
			if (!con.isError
				&& !string.IsNullOrEmpty (resText)
				&& resText.IndexOf("\"response_code\": " + (int)RESPONSE_CODE.MAINTENANCE) >= 0) {
				if (Common.maintenanceMode == MaintenanceStatus.Normal) {
					string maint_url = string.Empty;
					ConnectConfig.m_MaintComment = string.Empty;
					try {
						JsonData jObject = JsonMapper.ToObject(WWW.UnEscapeURL(resText));

						if (jObject.Contains("maintenance")) {
							maint_url = (string)jObject["maintenance"];
						}

						if ( jObject.Contains("data") && jObject["data"] != null
							&& jObject["data"].Contains("comment") && jObject["data"]["comment"] != null) {
							ConnectConfig.m_MaintComment = (string)jObject["data"]["comment"];
						}
					} catch(System.Exception e) {
						Debug.LogError("maintenance: " + e.Message);
					}

					// Detect is picked up by the Connect component's Update, which opens the error
					// scene. keepWaiting sees the mode is no longer Normal and releases into
					// MAINTENANCE.
					Common.maintenanceMode = MaintenanceStatus.Detect;
					Common.maintenanceUrl = maint_url;
					ConnectConfig.m_ResponseCode = RESPONSE_CODE.MAINTENANCE;
					con.errorType = ErrorTypeID.Maintenance;
				}
				// Also returns when maintenance is already being shown, so no callback runs for
				// requests made during maintenance.
				return false;
			}

			int htmlCode = 0;

			// Records the code for the error type found so far; the error branches below may still
			// change errorType but not this value.
			ConnectConfig.m_ResponseCode = Connect.responseCode[con.errorType];

			con.www = www;
			// A non-empty error text forces the error flag, so callers only need to set one of the
			// two.
			con.isError |= (con.error.Length > 0);
			
			if (con.isError) {
				string err = string.Empty;

				// UNITY-ERROR
				con.errorType = ErrorTypeID.Other;
				try {
					// A missing UNITY-ERROR header throws and is ignored; if present, its value is
					// put in front of the error text.
					err = www.responseHeaders ["UNITY-ERROR"] + "\n";
				} catch (System.Exception) { }

				if (! string.IsNullOrEmpty (err)) {
					con.error = err + " " + con.error;
				}

				// The final callbacks and the error scene run only when no retries remain. With
				// retries left, the WWW is kept and keepWaiting decides between the dialog and
				// retrying.
				if (con.isRetry <= 0)
				{
					if (con.connectCallback != null) {
						if (elapsedTime >= con.connectTimeout) {
							con.connectCallback(ConnectStatus.TIMEOUT, ref con);
						}
						else {
							con.connectCallback(ConnectStatus.ERROR, ref con);

							// エラーシーンへ遷移
							con.gotoErrorScene();
						}
					}
					else {
						con.gotoErrorScene();
					}
					www.Dispose();
					www = null;
				}
			}
			else if (con.connectCallback != null) {
				// コールバック経由での外部通信エラー
				con.connectCallback(ConnectStatus.VALIDATE, ref con);

				if (con.isError) {
					con.connectCallback(ConnectStatus.ERROR, ref con);

					// エラーシーンへ遷移
					con.gotoErrorScene();

					www.Dispose();
					www = null;
				}
			}

			if (con.isError) {
				Debug.Log("<color=red>url: "
					+ string.Format("error {0} res:{1} mes:{2}",
					                url, htmlCode, con.error) + "</color>");

				if (elapsedTime >= con.connectTimeout) {
					con.errorType = ErrorTypeID.Other;
					openErrorDialog();
				}
				else if ( ! string.IsNullOrEmpty (con.error)) {
					bool isSessionTimeOut = false;

					// Treated as a session timeout when the type says so or the error text
					// mentions 401 or the shown authentication-challenge exception message. That
					// path returns without a dialog.
					isSessionTimeOut = (con.errorType == ErrorTypeID.SessionTimeOut)
						|| (con.error.IndexOf("401")>=0)
						|| (con.error.IndexOf("java.io.IOException: Received authentication challenge is null") >= 0);

					if (isSessionTimeOut) {
						// セッションタイムアウト
						con.errorType = ErrorTypeID.SessionTimeOut;
						return false;
					}
					else {
						con.errorType = ErrorTypeID.Other;
						openErrorDialog();
						con.errorType = ErrorTypeID.SessionTimeOut;
					}
				}
				else {
					// Errors with no message and no type get a generic message; only Other opens
					// the dialog, and Maintenance ends quietly.
					if (con.errorType == ErrorTypeID.None) {
						con.error = "connect other error";
						con.errorType = ErrorTypeID.Other;
					}
					switch (con.errorType) {
					case ErrorTypeID.Maintenance:
						// メンテ時
						break;
					case ErrorTypeID.Other:
						openErrorDialog();
						break;
					default:
						return false;
					}
				}

				return false;
			}

			// Success: the reply is stored as text or bytes according to con.isText, then FINISH
			// lets the callback parse it.
			con.errorType = ErrorTypeID.None;

			if (con.isText) {
				con.text = resText;
			}
			else {
				con.bytes = www.bytes;
			}

			if (con.connectCallback != null) {
				con.connectCallback(ConnectStatus.FINISH, ref con);
			}

			return false;
		}

		private bool retry()
		{
			// With no retries left, the request ends as a session timeout and runs the ERROR
			// callback and error scene. The WWW is then disposed and the caller moves to ERROR.
			if (con.isRetry <= 0) {
				Debug.LogError("connect retry count over");
				
				con.errorType = ErrorTypeID.SessionTimeOut;
				// callback
				if (con.connectCallback != null) {
					con.connectCallback(ConnectStatus.ERROR, ref con);
					
					// エラーシーンへ遷移
					con.gotoErrorScene();
				}
				if (www != null) {
					www.Dispose();
					www = null;
				}
				return false;
			}
			// Takes one retry from the container before keepWaiting moves to DELAY.
			con.Retry(4);
			return true;
		}
			
		private bool delay()
		{
			// Losing the network during the wait switches to REACHABILITY and shows the offline
			// indicator instead of retrying.
			if (Platform.GetCurrentReachabilityStatus () == ReachabilityStatus.NotReachable) {
				// 通信が切れている
				Debug.Log ("Network Disconnect");
				stat = STAT.REACHABILITY;
				Connect.reachabilityOn ();
				return false;
			}

			// Returns true once con.delay has gone below zero; keepWaiting then starts a new
			// attempt from INIT.
			if (con.delay < 0.0f) {
				return true;
			}

			con.delay -= Time.deltaTime;
			return false;
		}

		private bool reachability()
		{
			// While offline the wait is held at 5 seconds (WAVE_OFF + 3), so the countdown only
			// runs once the network is back.
			if (Platform.GetCurrentReachabilityStatus () == ReachabilityStatus.NotReachable) {
				// 通信が切れている
				con.delay = WAVE_OFF + 3.0f;
				return false;
			}

			// 通信正常
			if (con.delay < 0.0f) {
				// After 5 connected seconds the indicator countdown starts and the retry count is
				// reset, giving the re-sent request a fresh set of attempts.
				Connect.reachabilityOff();
				con.resetRetry(4);
				return true;
			}

			con.delay -= Time.deltaTime;
			return false;
		}

		/// <summary>
		/// エラーダイアログを出す
		/// </summary>
		private void openErrorDialog ()
		{
			// Requests created with dialog set to false never show this dialog.
			if (! con.isDispErrorDialog) {
				return;
			}
			DialogCallback callback = delegate (PLATFORM_DIALOG_STATUS stat) {
				switch (stat) {
				case PLATFORM_DIALOG_STATUS.NONE:
					break;
				case PLATFORM_DIALOG_STATUS.CLICK_YES:
					break;
				case PLATFORM_DIALOG_STATUS.CLICK_NO:
					Platform.CloseDialog ();
					break;
				case PLATFORM_DIALOG_STATUS.CLICK_HIDE:
					Platform.CloseDialog ();
					break;
				}
			};
			Platform.OpenDialog (callback, "Dialog.ConnectErrorTitle", "Dialog.ConnectErrorMess", "Dialog.ConnectErrorRetry");
		}
	}

	/// <summary>
	/// container base.
	/// </summary>
	public class LoadUrlContainer : ConnectContainerBase
	{
		public LoadUrlContainer (ConnctCallback callback = null)
		{
			// URL loads get 4 retries and no error dialog; failures go to the error scene chosen
			// by ErrorSceneManager.
			isRetry = 4;
			delay = 0.0f;
			isDispErrorDialog = false;
			errorScene = ErrorSceneManager.errorScene;
			errorFadeColor = ErrorSceneManager.errorFadeColor;
			connectCallback = callback;
		}
			
		public bool Retry()
		{
			// Each successful call uses one retry and sets con.delay for the DELAY state; after 4
			// failures it returns false and the load ends in ERROR.
			if (isRetry > 0) {
				--isRetry;

				// ユーザーに分かりやすく見せかける処理
				waveOn ();

				// delay
				setNextDelay();

				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Plain GET of a URL with the same lock, retry and reachability handling as WaitForPost. Here
	/// the time limit is total time since INIT, not time without progress.
	/// </summary>
	public class WaitForLoadUrl : WaitForCustomWWW
	{
		private LoadUrlContainer con;

		/// <summary>
		/// These constructors leave url unset, so a subclass must assign it before the first
		/// keepWaiting call reaches INIT.
		/// </summary>
		protected WaitForLoadUrl(ConnctCallback callback = null) : base(3.0f)
		{
			con = new LoadUrlContainer (callback);
		}

		protected WaitForLoadUrl(float time, ConnctCallback callback = null) : base(time)
		{
			con = new LoadUrlContainer (callback);
		}

		public WaitForLoadUrl(string url, float time = 3.0f, ConnctCallback callback = null) : base(time)
		{
			Debug.LogWarning ("WaitForLoadUrl : " + url);

			this.url = url;
			con = new LoadUrlContainer (callback);
		}

		public override bool keepWaiting
		{
			
			get
			{
				while (true)
				{
					switch (stat)
					{
					case STAT.WAIT:

						// Uses its own lock type, so one URL load can run alongside one POST.
						if (wait(MutexTool.Type.WaitForLoadUrl)) {
							return true;
						}
						stat = STAT.INIT;
						break;
					case STAT.RELEASE:
						release(MutexTool.Type.WaitForLoadUrl);

						stat = STAT.END;
						isDone = true;
						return true;

					case STAT.END:
						return false;

					case STAT.INIT:
						Debug.Log("Load: " + url);
						elapsedTime = 0.0f;
						www = new WWW (url);
						stat = STAT.RUN;
						break;
					case STAT.RUN:
						// enterError ends a running load at once instead of letting it time out or
						// retry.
						if (Connect.enterError) {
							stat = STAT.ERROR;
						} else if (!www.isDone) {
							elapsedTime += Time.deltaTime;
							// Example: with the default 3-second limit, a load that has not
							// finished 3 seconds after INIT goes to RETRY even if it is still
							// progressing.
							if (elapsedTime < timeOut) {
								return true;
							}
							stat = STAT.RETRY;
						} else if (!string.IsNullOrEmpty(www.error)) {
							stat = STAT.RETRY;
						} else {
							stat = STAT.DONE;
							break;
						}
						break;
					case STAT.DONE:
						// 通信エラー用wave off
						Connect.reachabilityOff();
						// 通信中止
						stat = STAT.RELEASE;
						break;
					case STAT.RETRY:
						if (Connect.enterError) {
							stat = STAT.ERROR;
						} else if (con.Retry()) {
							stat = STAT.DELAY;
							// Returns so the DELAY countdown begins on the next frame.
							return true;
						} else {
							stat = STAT.ERROR;
							break;
						}
						break;
					case STAT.DELAY:
						if (Connect.enterError) {
							stat = STAT.ERROR;
						} else
						if (Platform.GetCurrentReachabilityStatus () == ReachabilityStatus.NotReachable) {
							// 通信が切れている
							Debug.Log ("Network Disconnect");
							stat = STAT.REACHABILITY;
							Connect.reachabilityOn ();
							return true;
						} else if (con.delay > 0.0f) {
							con.delay -= Time.deltaTime;
							return true;
						} else {
							stat = STAT.INIT;
						}
						break;
					case STAT.REACHABILITY:
						if (Platform.GetCurrentReachabilityStatus () == ReachabilityStatus.NotReachable) {
							// 通信が切れている
							con.delay = WAVE_OFF + 3.0f;
							return true;
						}
						
						// 通信正常
						if (con.delay < 0.0f) {
							Connect.reachabilityOff();
							con.resetRetry(4);
							stat = STAT.INIT;
							return true;
						}
						
						con.delay -= Time.deltaTime;
						break;

					case STAT.ERROR:
						isError = true;
						// The message describes the last state of the WWW: a timeout, a transport
						// error or an unfinished load, otherwise an unknown error.
						if (elapsedTime >= timeOut) {
							error = "Time out: " + url;
						} else if (!www.isDone || !string.IsNullOrEmpty(www.error)) {
							error = "Error: " + url + "\n" + www.error;
						} else {
							error = "Error: unknown " + url;
						}
						Debug.LogError(error);

						// エラーシーンへ遷移
						con.gotoErrorScene();
						stat = STAT.RELEASE;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Lets the caller free the WWW after reading texture, bytes or assetBundle, which all
		/// return null afterwards.
		/// </summary>
		public void Dispose()
		{
			if (www != null) {
				www.Dispose();
				www = null;
			}
		}
	}

	public class WaitForLoadFile : WaitForLoadUrl
	{
		/// <summary>
		/// Loads a file from the Android APK assets folder through the WaitForLoadUrl state
		/// machine, with the given total time limit.
		/// </summary>
		public WaitForLoadFile(string fileName, float time = 3.0f, ConnctCallback callback = null)
			: base(time, (ConnctCallback)null)
		{
			url = "jar:file://" + Application.dataPath + "/!/assets/" + fileName;
		}
	}

	/// <summary>
	/// One log entry queued by PostLog and sent as the tag and log form fields.
	/// </summary>
	public struct ErrLog
	{
		public string tag;
		public string message;
	}
}
