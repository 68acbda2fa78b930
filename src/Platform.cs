/*
 * Gives static access to device features through the PlatformUtilObject found under "Singleton".
 * When that object is absent it falls back to values that need no device code: an empty app
 * version, Unity's device id without hyphens, folders under persistentDataPath, drive free space,
 * zero battery, no dialog, an immediate fade callback and Application.OpenURL. Reachability is
 * always read from Unity and reported to one callback while the start count is above zero. It also
 * converts Unix seconds and splits paths.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 端末との橋渡し. 端末側の処理は "Singleton" の PlatformUtilObject が受け持つ.
/// PlatformUtilObject がまだ無いとき(起動直後など)は端末に頼らない値を返す.
/// </summary>
public static class Platform
{
	/// <summary>
	/// UTC epoch; both conversions go through UTC, so local offsets cancel out.
	/// </summary>
	static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	// WebView から取得したユーザーエージェント(通信のヘッダに付ける)
	public static string userAgent = null;

	static PlatformUtilObject util;

	static int reachabilityCount = 0;
	static Action<ReachabilityStatus> reachabilityCallback = null;
	static ReachabilityStatus lastReachability = ReachabilityStatus.None;

	/// <summary>
	/// "Singleton" の PlatformUtilObject. 見つけたときに一度だけ端末側を初期化する.
	/// </summary>
	static PlatformUtilObject Util
	{
		get {
			// While no object is cached, every access runs GameObject.Find again.
			if (util == null) {
				GameObject singleton = GameObject.Find("Singleton");
				if (singleton != null) {
					util = singleton.GetComponentInChildren<PlatformUtilObject>();
					if (util != null) {
						// Init runs when an object is found and cached; later accesses return the
						// cache without calling it again.
						util.Init();
					}
				}
			}
			return util;
		}
	}

	#region 端末情報
	public static string GetAppVersion()
	{
		return Util != null ? Util.GetAppVersion() : string.Empty;
	}

	public static string GetUniqID()
	{
		// Example: "ab-cd-ef" becomes "abcdef".
		return Util != null ? Util.GetUniqID() : SystemInfo.deviceUniqueIdentifier.Replace("-", string.Empty);
	}

	/// <summary>
	/// 保存先のフォルダ. 末尾は "/".
	/// </summary>
	public static string GetDeviceDocumentsPath()
	{
		return Util != null ? Util.GetLocalStragePath() : makeDir(Application.persistentDataPath);
	}

	/// <summary>
	/// 一時ファイルのフォルダ. 末尾は "/".
	/// </summary>
	public static string GetDeviceTemporaryPath()
	{
		return Util != null ? Util.GetLocalTemporaryPath() : makeDir(Application.persistentDataPath + "/tmp");
	}

	static string makeDir(string path)
	{
		// The "/" is added first, so callers always get a trailing separator.
		// Directory.CreateDirectory also creates any missing parent folders.
		path += "/";
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
		return path;
	}

	public static long GetAvailableStorage()
	{
		if (Util != null) {
			return Util.GetAvailableStorage();
		}
		// Free bytes on the drive that holds persistentDataPath.
		return new DriveInfo(Path.GetFullPath(Application.persistentDataPath)).AvailableFreeSpace;
	}
	#endregion

	#region バッテリー
	public static void GetBatteryStatusStart()
	{
		if (Util != null) {
			Util.GetBatteryStatusStart();
		}
	}

	public static void GetBatteryStatusStop()
	{
		if (Util != null) {
			Util.GetBatteryStatusStop();
		}
	}

	/// <summary>
	/// 0..1. GetBatteryStatusStart の後に更新される.
	/// </summary>
	public static float GetBattaryLevel()
	{
		return Util != null ? Util.GetBatteryLevel() : 0.0f;
	}

	/// <summary>
	/// BatteryPlugType.NONE なら電源につながっていない.
	/// </summary>
	public static int GetBatteryPlug()
	{
		return Util != null ? Util.GetBatteryPlug() : BatteryPlugType.NONE;
	}
	#endregion

	#region 通信状態
	public static void GetReachabilityStatusStart(Action<ReachabilityStatus> callback = null)
	{
		// A counter, so nested starts need the same number of stops. A later start with a callback
		// replaces the earlier callback, while a start with null keeps it.
		reachabilityCount++;
		if (callback != null) {
			reachabilityCallback = callback;
		}
	}

	public static void GetReachabilityStatusStop()
	{
		// Extra stops at zero are ignored. Example: start(cb), start(null), stop leaves the count
		// at 1 with cb kept; a second stop clears it.
		if (reachabilityCount > 0 && --reachabilityCount == 0) {
			reachabilityCallback = null;
		}
	}

	/// <summary>
	/// 今の通信状態. 監視中(GetReachabilityStatusStart)に変わったらコールバックに知らせる.
	/// </summary>
	public static ReachabilityStatus GetCurrentReachabilityStatus()
	{
		ReachabilityStatus status;
		// Carrier data and any other value count as WWAN.
		switch (Application.internetReachability) {
		case NetworkReachability.NotReachable:
			status = ReachabilityStatus.NotReachable;
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			status = ReachabilityStatus.WIFI;
			break;
		default:
			status = ReachabilityStatus.WWAN;
			break;
		}
		// lastReachability starts as None, so the first call always counts as a change. Changes
		// are seen only when this method is called, since nothing here polls.
		if (status != lastReachability) {
			lastReachability = status;
			if (reachabilityCount > 0 && reachabilityCallback != null) {
				reachabilityCallback(status);
			}
		}
		return status;
	}

	/// <summary>
	/// 通信が切れている表示.
	/// </summary>
	public static void NetworkDisConnectOn()
	{
		if (Util != null) {
			Util.NetworkDisConnectOn();
		}
	}

	public static void NetworkDisConnectOff()
	{
		if (Util != null) {
			Util.NetworkDisConnectOff();
		}
	}
	#endregion

	#region ダイアログ・プログレス・フェード
	public static void OpenDialog(DialogCallback callback, string title, string msg, string button1, string button2 = "")
	{
		if (Util != null) {
			Util.OpenDialog(callback, title, msg, button1, button2);
		}
	}

	public static void CloseDialog()
	{
		if (Util != null) {
			Util.CloseDialog();
		}
	}

	public static PLATFORM_DIALOG_STATUS GetDialogStatus()
	{
		return Util != null ? Util.GetDialogStatus() : PLATFORM_DIALOG_STATUS.NONE;
	}

	public static void ShowProgress(PLATFORM_PROGRESS_INDEX index)
	{
		if (Util != null) {
			Util.ShowProgress(index);
		}
	}

	public static void HideProgress(PLATFORM_PROGRESS_INDEX index)
	{
		if (Util != null) {
			Util.HideProgress(index);
		}
	}

	/// <summary>
	/// 画面を col で覆う濃さを fromAlpha から toAlpha へ d 秒で変え、終わったら callback.
	/// 端末側が無ければすぐ終わる.
	/// </summary>
	public static void FadeOn(Color col, float fromAlpha, float toAlpha, float d, FadeCallback callback)
	{
		if (Util != null) {
			Util.FadeOn(col, fromAlpha, toAlpha, d, callback);
		} else if (callback != null) {
			// Without device code the callback gets toAlpha at once, as if the fade had finished.
			callback(toAlpha);
		}
	}

	public static void FadeOff()
	{
		if (Util != null) {
			Util.FadeOff();
		}
	}

	/// <summary>
	/// Android の戻るボタンを受け付けるか.
	/// </summary>
	public static bool IsEnableBackButton
	{
		// Reads true and ignores writes until the device object exists.
		get { return Util != null ? Util.IsEnableBackButton : true; }
		set {
			if (Util != null) {
				Util.IsEnableBackButton = value;
			}
		}
	}
	#endregion

	#region その他
	public static void OpenBrowser(string url)
	{
		if (Util != null) {
			Util.OpenBrowser(url);
		} else {
			Application.OpenURL(url);
		}
	}

	public static void SetClipboard(string str)
	{
		if (Util != null) {
			Util.SetClipboard(str);
		}
	}

	public static long ToUnixTime(DateTime time)
	{
		// The cast truncates toward zero; a time 1.9 s after the epoch gives 1. A DateTime of kind
		// Unspecified is treated as local by ToUniversalTime.
		return (long)(time.ToUniversalTime() - UNIX_EPOCH).TotalSeconds;
	}

	public static DateTime FromUnixTime(long unixTime)
	{
		// Returned as local time, so ToUnixTime(FromUnixTime(n)) gives n back.
		return UNIX_EPOCH.AddSeconds(unixTime).ToLocalTime();
	}

	/// <summary>
	/// パスのファイル名: "img/a/b.png" → "b.png".
	/// </summary>
	public static string basename(string path)
	{
		return Path.GetFileName(path);
	}

	/// <summary>
	/// パスのフォルダ: "img/a/b.png" → "img/a".
	/// </summary>
	public static string dirname(string path)
	{
		return Path.GetDirectoryName(path);
	}
	#endregion
}
