/*
 * Static store for client settings and session state, mostly thin wrappers over PlayerPrefs keys.
 * The static constructor runs once on first access to the class: it disables logging, clears
 * Unity's asset bundle cache, parses the OS version, builds the server base URL, loads the saved
 * session id and sets the Photon app id. uuid, cookie_sid, memberID, net_timeout and
 * socialPlatform are cached in static fields and loaded lazily from PlayerPrefs on first get,
 * while their setters write both the field and the preference. Getters for absent keys return
 * Unity's defaults of 0 or an empty string unless they pass their own default.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// USER CONFIG
/// </summary>
public static class UserConfig {

	public	const	string MESSAGE_PACK_SUFFIX = "?msgpack=1";

	// prefs parameter string.
	public	const	string	PrefsCookieSID = "cookie_sid";

	//================================================================================
	// メンテナンス情報
	//================================================================================

	// サーバ
	public	static	string	html_base = null;
	public	static	string	assetBdl_base = null;


	// ユーザー名
	public	static	string	username = string.Empty;

	// OS
	public	static	string	os = null;
	/// <summary>
	/// Stays null when no token of the OS string starts with a digit; otherwise holds that token's
	/// dot-separated numbers.
	/// </summary>
	public	static	int[]	version = null;

	// デバイス名
	public	static	string	deviceName = null;

	// SNSアプリ用キー
	public	static	string	productPrefix = string.Empty;

	// アセットバンドルパス
	public	static	string	assetDir = null;
	public	static	string	assetBundle = null;

	// デバイストークン
	public	static	string deviceToken = null;
	// FirebaseToken
	public	static	string firebaseToken = null;

	// ロゴ
	public	static	bool	showLogos = false;

	// セッションID
	static	string	cookie_sid = null;

	// UUID
	private	static string	uuid = null;

	// UDID
	private	static string	udid = null;

	// 引き継ぎログイン
	public	static	bool login = false;
	public	static	string password = null;

	// cookieの有効期限制御（ConnectAPIのgetの既定値trueを書き換えるため）
	public	static bool	del_cookie = false;

	// ネット接続エラー
	public	static int	net_error = 0;

	// DEBUG UUID REGEX 
	public	static	Regex debug_webview	= new Regex("tester_a|tester.b");

	// 新規ユーザー
	public	static	bool	isNewUser = true;

	// MemberID
	private const string PREFS_MEMBERID = "mid";
	/// <summary>
	/// 0 means not yet loaded; GetMID reads the stored value lazily while the field is 0.
	/// </summary>
	private static int memberID = 0;

	// ユーザーの性別 0:男性,1:女性,それ以外:未設定
	private static int userGender = -1;

	// ネット接続タイムアウト
	private const string PREFS_TIMEOUT = "NetTimeOut";
	/// <summary>
	/// Negative means not yet loaded from PlayerPrefs; GetConnectTimeOut fills it on first call.
	/// </summary>
	private static float net_timeout = -1;

	// UUIDの取得からサーバ接続までの処理を管理
	private	static SOCIAL_PLATFORM socialPlatform = SOCIAL_PLATFORM.INIT;

	//---------------------------------------------------------------------------------
	/// <summary>
	/// static constructor
	/// </summary>
	//---------------------------------------------------------------------------------
	static UserConfig() {

		// ログを出すかどうかの設定
		Debug.logger.logEnabled = false;

		// キャッシュのクリア
		Caching.CleanCache();

		// 環境表示
		Debug.Log
		(
			"OS: "   + os + "\n" +
			"model: " + SystemInfo.deviceModel + "\n" +
			"name: " + SystemInfo.deviceName + "\n" +
			"type: " + SystemInfo.deviceType + "\n" +
			"ident: " + SystemInfo.deviceUniqueIdentifier
		);

		//--------------------------------------------
		string	sAppVer = null;
		string	sServer = null;

		//--------------------------------------------
		// ロゴを表示しない
		showLogos = false;

		net_error = 0;

		deviceName = SystemInfo.deviceName;

		//----- バージョンの取得
		os = SystemInfo.operatingSystem;
		var sr = new System.Text.RegularExpressions.Regex("^[0-9]");

		// Takes the first space-separated token that starts with a digit: for an OS string like
		// Android OS 8.1.0 / API-27 that token is 8.1.0, giving version {8, 1, 0}.
		foreach (var v in os.Split(new [] { ' ' })) {
			var ro = sr.Match(v);
			if (ro.Success) {
				version = Array.ConvertAll(v.Split(new []{ '.' }), delegate(string v2) {
					// A piece with non-digit characters, such as 7.1-beta, makes Convert.ToInt32
					// throw here, which fails the static constructor and makes every later access
					// to UserConfig throw TypeInitializationException.
					return Convert.ToInt32(v2);
				});
				// Only the first matching token is used.
				break;
			}
		}
		//-----

		// URL : 環境名 a,b,c,d
		var envName = "a";

		// App version
		sAppVer = Platform.GetAppVersion();

		// DIRECT
		sServer = "game-server.example";
		// Puts the environment name in front of the server host and the app version as the first
		// path segment, ending with a slash; later assignments in this constructor replace it.
		html_base = "http://" + envName + "." + sServer + "/" + sAppVer + "/";

		productPrefix = "jp.co.quarator.warofbrains.";

		// The asset directory is fixed to the Android folder on every platform, and assetBundle
		// starts as the same path.
		assetDir = "Android/";
		assetBundle = assetDir;

		// Cookie 初期化
		GetSID();

		// Photon AppID 初期化
		PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID";

		//------------------------------------------------------------------
		// DEBUG URL
		//------------------------------------------------------------------
		html_base = ReplaceUrl(html_base);

		// DEBUG URL
		html_base = "http://dev-server.example/trunk/";
		Debug.logger.logEnabled = false;

		// This is the last assignment to html_base in the constructor, so it is the value every
		// caller sees until SetDebugBaseUrl or GetDebugBaseUrl changes it in a debug build.
		html_base = "http://prod.game-server.example/";
		productPrefix = "jp.co.quarator.warofbrains.";

		// Photon AppID 初期化
		PhotonNetwork.PhotonServerSettings.AppID = "YOUR_PHOTON_APP_ID";
	}

	/// <summary>
	/// Always returns Japanese; no stored setting is read.
	/// </summary>
	public static string GetLang() {
		return "Japanese";
	}

	//---------------------------------------------------------------------------------
	/// <summary>
	/// UDIDを返す
	/// </summary>
	/// <returns>The UDID.</returns>
	//---------------------------------------------------------------------------------
	public static string GetUDID() {
		// Asks Platform for the id on every call and overwrites the cached udid field each time.
		udid = Platform.GetUniqID();
		return udid;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// UUIDを返す
	/// </summary>
	/// <returns>The UUID.</returns>
	//---------------------------------------------------------------------------------
	public static string GetUUID() {
		// Reloads from PlayerPrefs while the cached value is null or empty, so an unset uuid is
		// read again on each call and comes back as an empty string.
		if (string.IsNullOrEmpty(uuid)) {
			uuid = PlayerPrefs.GetString("uuid");
		}
		return uuid;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// フリー版アプリ用のUUIDを保存
	/// </summary>
	/// <param name="u">セット、取得したUUIDを保存する</param>
	//---------------------------------------------------------------------------------
	public static void SetUUID(string u) {
		PlayerPrefs.SetString("uuid", u);

		// Compares with the cached field, not the stored one: if GetUUID has not run yet the field
		// is null, so any non-null u resets the member id to 0.
		if (uuid != u) {
			// With the member id cleared, GetMID returns 0 until SetMID stores an id for the new
			// UUID.
			SetMID(0);
		}

		uuid = u;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// manager_session_idを返します
	/// </summary>
	/// <returns>The SID.</returns>
	//---------------------------------------------------------------------------------
	public static string GetSID() {
		// Same lazy pattern as GetUUID, keyed by PrefsCookieSID; the static constructor calls it
		// once so the session id is cached at startup.
		if (string.IsNullOrEmpty(cookie_sid)) {
			cookie_sid = PlayerPrefs.GetString(PrefsCookieSID);
		}
		return cookie_sid;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// session_idを保存する
	/// </summary>
	/// <param name="s">session id.</param>
	//---------------------------------------------------------------------------------
	public static void SetSID(string s) {
		// Preference and field are written together, so both hold the same value after the call.
		PlayerPrefs.SetString(PrefsCookieSID, s);
		cookie_sid = s;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// webviewのresponseパラメータからcookieを取得する
	/// </summary>
	/// <param name="responseHeaders">Response headers.</param>
	//---------------------------------------------------------------------------------
	public static void ParseCookie(Dictionary<string, string> responseHeaders) {
		// Splits on runs of semicolons and spaces, so each cookie pair and attribute becomes a
		// separate token.
		Regex reg = new Regex("[; ]+");
		foreach (KeyValuePair<string, string> pair in responseHeaders) {
			// The header name must match SET-COOKIE exactly, including case.
			if (pair.Key.Equals("SET-COOKIE")) {
				Debug.Log("COOKIE: received");

				string[] cookies = reg.Split(pair.Value);
				foreach (string c in cookies) {
					// Tokens without an equals sign, such as HttpOnly, are skipped.
					if (c.IndexOf("=") < 0) {
						continue;
					}

					string ltc = c.ToLower();
					// expires is matched case-insensitively through ltc, while path is matched
					// only in lowercase on the original token.
					if (ltc.IndexOf("expires=") >= 0 ||
					    c.IndexOf("path=") >= 0){
						continue;
					}

					// Example: the value CakeCookie[sid]=abc123; path=/; HttpOnly gives three
					// tokens and only the first reaches this split, so abc123 is stored; a value
					// with a further equals sign keeps only the part before it.
					string[] s = c.Split(new char[] { '=' });
					if (!string.IsNullOrEmpty(s[0]) &&
					    s[0] == "CakeCookie[sid]" && !string.IsNullOrEmpty(s[1])) {
						SetSID(s[1]);
						Debug.Log("SESSION ID updated");
					}
				}
			}
		}
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// SOCIAL_PLATFORM GET
	/// </summary>
	/// <returns>SOCIAL_PLATFORM</returns>
	//---------------------------------------------------------------------------------
	public static SOCIAL_PLATFORM GetSocialPlatform() {

		// 未設定
		if (socialPlatform == SOCIAL_PLATFORM.INIT) {

			// prefsが存在するかどうか確認
			if (PlayerPrefs.HasKey("soci")) {

				// prefsから読み込み
				socialPlatform = (SOCIAL_PLATFORM)PlayerPrefs.GetInt("soci");
			
			} else {

				// 新規に作る
				SetSocialPlatform(SOCIAL_PLATFORM.INIT);

			}

		}

		// 戻す
		return socialPlatform;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// SOCIAL_PLATFORM SET
	/// </summary>
	/// <param name="s">Social platform</param>
	//---------------------------------------------------------------------------------
	public static void SetSocialPlatform(SOCIAL_PLATFORM s) {
		// The enum is stored as an int; GetSocialPlatform casts it back and, while the cached
		// value is INIT, reads the preference again on each call.
		PlayerPrefs.SetInt("soci", (int)s);
		socialPlatform = s;
	}
	//=================================================================================
	#region MemberID
	//=================================================================================
	/// <summary>
	/// MemberID セット
	/// </summary>
	/// <param name="i">Member ID</param>
	public static void SetMID(int i){
		// Stored as a string, not an int, so GetMID has to parse it back.
		PlayerPrefs.SetString(PREFS_MEMBERID, "" + i);
		memberID = i;
	}
	//---------------------------------------------------------------------------------
	/// <summary>
	/// MemberID ゲット
	/// </summary>
	public static int GetMID(){
		// Without a UUID the member id is 0 whatever is stored.
		if(string.IsNullOrEmpty(GetUUID())){ return 0; }
		// A stored 0 leaves memberID at 0, so the preference is read and parsed again on each
		// call.
		if(memberID == 0){
			string mid_str = PlayerPrefs.GetString(PREFS_MEMBERID);
			// int.Parse throws if the stored text is not a whole number.
			if(string.IsNullOrEmpty(mid_str)){ return 0; }else{ memberID = int.Parse(mid_str);}
		}
		return memberID;
	}
	#endregion
	//=================================================================================


	//=================================================================================
	#region ユーザ情報
	//=================================================================================
	public static void SetUserNickName(string nickname) { UserConfig.username = nickname; }
	/// <summary>
	/// This parameterless overload returns the stored nickname; the overload with a parameter sets
	/// it.
	/// </summary>
	public static string SetUserNickName() { return UserConfig.username; }
	public static void SetUserGender(int i) { UserConfig.userGender = i; }
	/// <summary>
	/// Returns -1 until SetUserGender runs; the value lives only in memory, not in PlayerPrefs.
	/// </summary>
	public static int SetUserGender() { return UserConfig.userGender; }
	#endregion
	//=================================================================================


	//=================================================================================
	#region サウンド
	//=================================================================================
	public static float GetOptionBgm(){
		// Each volume getter in this region defaults to 1 when nothing is stored, and the setters
		// store the value as given without clamping.
		float v = PlayerPrefs.GetFloat("SoundManager_bgm", 1f);
		return v;
	}
	public static void SetOptionBgm(float vol){
		PlayerPrefs.SetFloat("SoundManager_bgm", vol);
	}
	
	//---------------------------------------------------------------------------------
	public static float GetOptionSe(){
		float v = PlayerPrefs.GetFloat("SoundManager_se", 1f);
		return v;
	}
	public static void SetOptionSe(float vol){
		PlayerPrefs.SetFloat("SoundManager_se", vol);
	}
	
	//---------------------------------------------------------------------------------
	public static float GetOptionVoice(){
		float v = PlayerPrefs.GetFloat("SoundManager_voice", 1f);
		return v;
	}
	public static void SetOptionVoice(float vol){
		PlayerPrefs.SetFloat("SoundManager_voice", vol);
	}
	
	//---------------------------------------------------------------------------------
	public static float GetOptionNaviVoice(){
		float v = PlayerPrefs.GetFloat("SoundManager_naviVoice", 1f);
		return v;
	}
	public static void SetOptionNaviVoice(float vol){
		PlayerPrefs.SetFloat("SoundManager_naviVoice", vol);
	}

	private static float GetOpsionVol(string key){
		float v = 1.0f;
		if(PlayerPrefs.HasKey(key)){
			v = PlayerPrefs.GetFloat(key);
		}else{
			SetOptionSe(1);
		}
		return v;
	}
	#endregion
	//=================================================================================
	
	//=================================================================================
	#region キャッシュ
	//=================================================================================
	/// <summary>
	/// キャッシュサイズのゲット
	/// </summary>
	public static long GetFileCacheSize(){
		// Without a stored cache key the limit is AssetBundleCache.maxsize.
		long v = AssetBundleCache.maxsize;
		if(PlayerPrefs.HasKey("cache")){
			string c = PlayerPrefs.GetString("cache", "0");
			// The size is stored as a string, so long.Parse throws if the text is not a whole
			// number.
			v = long.Parse(c);
		}
		return v;
	}

	/// <summary>
	/// キャッシュサイズのセット
	/// </summary>
	/// <param name="size">キャッシュサイズ</param>
	public static void SetFileCacheSize(long size){
		PlayerPrefs.SetString("cache", size.ToString());
	}
	#endregion
	//=================================================================================
	
	//=================================================================================
	#region アセットプレビュー
	//=================================================================================
	/// <summary>
	/// アセット動画のサイズのゲット
	/// </summary>
	/// <returns>The asset size.</returns>
	public static string GetAssetSize(){
		string size = PlayerPrefs.GetString("ASSET_SIZE");
		return size;
	}

	/// <summary>
	/// アセット動画のセット
	/// </summary>
	/// <param name="size">アセット動画サイズ</param>
	public static void SetAssetSize(string size){
		PlayerPrefs.SetString("ASSET_SIZE", size);
		// Save writes preferences to disk now instead of waiting for Unity to save them at
		// application quit; SetTransferPassSize does the same, the other setters here do not.
		PlayerPrefs.Save();
	}
	#endregion
	//=================================================================================

	//=================================================================================
	#region アプリ引き継ぎ
	//=================================================================================
	/// <summary>
	/// 引き継ぎパスワード取得
	/// </summary>
	public static int GetTransferPassSize(){
		// Returns 0 when the key is absent, the same value as after DeleteTransferPassSize.
		int size = PlayerPrefs.GetInt("TRANSFER_PASS_SIZE");
		return size;
	}
	
	/// <summary>
	/// 引き継ぎパスワードのセット
	/// </summary>
	/// <param name="size">引き継ぎパスワード</param>
	public static void SetTransferPassSize(int size){
		PlayerPrefs.SetInt("TRANSFER_PASS_SIZE", size);
		PlayerPrefs.Save();
	}


	/// <summary>
	/// 引き継ぎパスワード削除
	/// </summary>
	public static void DeleteTransferPassSize(){
		PlayerPrefs.DeleteKey("TRANSFER_PASS_SIZE");
	}
	#endregion
	//=================================================================================

	//=================================================================================
	#region ナビ設定
	//=================================================================================
	/// <summary>
	/// 現在のナビゲーターIDを取得(NavigatorIDがなければ2を返す）
	/// </summary>
	/// <returns>NavigatorID</returns>
	public static int GetNaviID(){
		// Falls back to navigator 2 when nothing is stored or after DeleteNaviID.
		int naviID = PlayerPrefs.GetInt("NAVI_ID", 2);
		return naviID;
	}

	/// <summary>
	/// 現在のナビゲーターIDをセット
	/// </summary>
	/// <param name="id">NavigatorID</param>
	public static void SetNaviID(int id){
		PlayerPrefs.SetInt("NAVI_ID", id);
	}
	
	/// <summary>
	/// 現在のナビゲーターIDを削除
	/// </summary>
	public static void DeleteNaviID(){
		PlayerPrefs.DeleteKey("NAVI_ID");
	}
	#endregion
	//=================================================================================

	//=================================================================================
	#region チュートリアル
	//=================================================================================
	/// <summary>
	/// チュートリアルステータスを取得(TUTO_CLEARがなければ0を返す）
	/// </summary>
	/// <returns>tutorial_id</returns>
	public static int GetTutorialID(){
		// TUTO_CLEAR is also written directly by the debug tutorial panel: 0 on reset, 1 on skip,
		// and 0 to 4 through its step buttons.
		int tutoID = PlayerPrefs.GetInt("TUTO_CLEAR", 0);
		return tutoID;
	}
	
	/// <summary>
	/// チュートリアルステータスをセット
	/// </summary>
	/// <param name="id">tutorial_id</param>
	public static void SetTutorialID(int id){
		PlayerPrefs.SetInt("TUTO_CLEAR", id);
	}

	/// <summary>
	/// チュートリアルタイプを取得(TUTO_MODEがなければ0を返す）
	/// </summary>
	/// <returns>tutorial_mode</returns>
	public static int GetTutorialMode(){
		int tutoType = PlayerPrefs.GetInt("TUTO_MODE", 0);
		return tutoType;
	}
	
	/// <summary>
	/// チュートリアルタイプをセット
	/// </summary>
	/// <param name="mode">tutorial_mode</param>
	public static void SetTutorialMode(int mode){
		PlayerPrefs.SetInt("TUTO_MODE", mode);
	}

	#endregion
	//=================================================================================


	//=================================================================================
	#region バトル設定
	//=================================================================================
	/// <summary>
	/// バトル種別 (SetBattleSettingMode の値)
	/// </summary>
	public static class BATTLE_MODE {
		/// <summary>
		/// An absent BATTLE_SETTING_MODE key reads as 0, which equals PVP.
		/// </summary>
		public const int PVP = 0;
		public const int PRACTICE = 1;
	}

	/// <summary>
	/// バトル種別取得
	/// </summary>
	/// <returns>0:ソロ1:ストーリー2:エナミー</returns>
	public static int GetBattleSettingMode(){
		// No default is passed, so a missing key returns 0.
		int type = PlayerPrefs.GetInt("BATTLE_SETTING_MODE");
		return type;
	}
	
	/// <summary>
	/// バトル種別セット
	/// </summary>
	/// <param name="type">0:ソロ1:ストーリー2:エナミー</param>
	public static void SetBattleSettingMode(int type){
		PlayerPrefs.SetInt("BATTLE_SETTING_MODE", type);
	}
	
	/// <summary>
	/// バトル場種別取得
	/// </summary>
	/// <returns>0:初めて1:２回目以降</returns>
	public static int GetBattleFieldMode(){
		int type = PlayerPrefs.GetInt("BATTLE_FIELD_MODE", 0);
		return type;
	}
	
	/// <summary>
	/// バトル場種別セット
	/// </summary>
	/// <param name="type">0:初めて1:２回目以降</param>
	public static void SetBattleFieldMode(int type){
		PlayerPrefs.SetInt("BATTLE_FIELD_MODE", type);
	}
	#endregion
	//=================================================================================
	
	//=================================================================================
	#region ルームマッチ
	//=================================================================================
	/// <summary>
	/// ルームマッチ親子関係取得
	/// </summary>
	/// <returns>"PARENT":親　”CLIENT":子</returns>
	public static string GetRoomMatchParentType(){
		// Returns an empty string when the key is absent or has been deleted.
		string val = PlayerPrefs.GetString("ROOM_MATCH_PARENT_TYPE");
		return val;
	}
	
	/// <summary>
	/// ルームマッチ親子関係セット
	/// </summary>
	/// <param name ="type">"PARENT":親　”CLIENT":子</param>
	public static void SetRoomMatchParentType(string type){
		PlayerPrefs.SetString("ROOM_MATCH_PARENT_TYPE", type);
	}
	
	/// <summary>
	/// ルームマッチ親子関係削除
	/// </summary>
	public static void DeleteRoomMatchParentType(){
		PlayerPrefs.DeleteKey("ROOM_MATCH_PARENT_TYPE");
	}
	
	/// <summary>
	/// ルームマッチ種別取得
	/// </summary>
	/// <returns>　0:参加 1:観戦</returns>
	public static int GetRoomMatchType(){
		// Reads 0 when the key is absent, so a missing key looks the same as type 0.
		int val = PlayerPrefs.GetInt("ROOM_MATCH_TYPE");
		return val;
	}
	
	/// <summary>
	/// ルームマッチ種別セット
	/// </summary>
	/// <param name ="type">0:参加 1:観戦</param>
	public static void SetRoomMatchType(int type){
		PlayerPrefs.SetInt("ROOM_MATCH_TYPE", type);
	}
	
	/// <summary>
	/// ルームマッチ種別削除
	/// </summary>
	public static void DeleteRoomMatchType(){
		PlayerPrefs.DeleteKey("ROOM_MATCH_TYPE");
	}
	
	/// <summary>
	/// ルームマッチ番号取得
	/// </summary>
	/// <returns>room_no</returns>
	public static string GetRoomMatchNo(){
		string val = PlayerPrefs.GetString("ROOM_MATCH_NO");
		return val;
	}
	
	/// <summary>
	/// ルームマッチ番号セット
	/// </summary>
	/// <param name="key">room_no</param>
	public static void SetRoomMatchNo(string key){
		PlayerPrefs.SetString("ROOM_MATCH_NO", key);
	}
	
	/// <summary>
	/// ルームマッチ番号削除
	/// </summary>
	public static void DeleteRoomMatchNo(){
		PlayerPrefs.DeleteKey("ROOM_MATCH_NO");
	}

	/// <summary>
	/// ルーム名取得
	/// </summary>
	/// <returns>room_name</returns>
	public static string GetRoomMatchName(){
		string val = PlayerPrefs.GetString("ROOM_MATCH_NAME");
		return val;
	}
	
	/// <summary>
	/// ルーム名セット
	/// </summary>
	/// <param name="key">room_name</param>
	public static void SetRoomMatchName(string key){
		PlayerPrefs.SetString("ROOM_MATCH_NAME", key);
	}
	
	/// <summary>
	/// ルーム名削除
	/// </summary>
	public static void DeleteRoomMatchName(){
		PlayerPrefs.DeleteKey("ROOM_MATCH_NAME");
	}
	
	/// <summary>
	/// ビューID取得
	/// </summary>
	/// <returns>ビューID</returns>
	public static int GetRoomMatchViewID_Player(){
		// Player and enemy view ids use separate keys; both read as 0 when never set.
		int val = PlayerPrefs.GetInt("PLAYER_VIEW_ID");
		return val;
	}
	
	/// <summary>
	/// ビューIDセット
	/// </summary>
	/// <param name="view_id">ビューID</param>
	public static void SetRoomMatchViewID_Player(int view_id){
		PlayerPrefs.SetInt("PLAYER_VIEW_ID", view_id);
	}
	
	/// <summary>
	/// 相手ビューID取得
	/// </summary>
	/// <returns>ビューID</returns>
	public static int GetRoomMatchViewID_Enemy(){
		int val = PlayerPrefs.GetInt("ENEMY_VIEW_ID");
		return val;
	}
	
	/// <summary>
	/// 相手ビューIDセット
	/// </summary>
	/// <param name="view_id">ビューID</param>
	public static void SetRoomMatchViewID_Enemy(int view_id){
		PlayerPrefs.SetInt("ENEMY_VIEW_ID", view_id);
	}
	
	/// <summary>
	/// 個別対戦フレンドID取得
	/// </summary>
	/// <returns>フレンドID</returns>
	public static int GetRoomMatchFriendID(){
		int val = PlayerPrefs.GetInt("ROOM_MATCH_FRIEND_ID");
		return val;
	}
	
	/// <summary>
	/// 個別対戦フレンドIDセット
	/// </summary>
	/// <param name="friend_id">フレンドID</param>
	public static void SetRoomMatchFriendID(int friend_id){
		PlayerPrefs.SetInt("ROOM_MATCH_FRIEND_ID", friend_id);
	}
	#endregion
	//=================================================================================

	//=================================================================================
	#region ネットワークタイムアウト
	//=================================================================================
	/// <summary>
	/// ネットワークタイムアウトゲット
	/// </summary>
	/// <returns>time(秒）</returns>
	public static float GetConnectTimeOut(){
		// Loads only once: after this block the field is never negative again unless a negative
		// value is set.
		if(net_timeout < 0){
			net_timeout = PlayerPrefs.GetFloat(PREFS_TIMEOUT);
			// Example: with nothing stored GetFloat returns 0, so the timeout becomes 60 seconds;
			// a 0 set during this session stays 0 because the field is no longer negative.
			if(net_timeout == 0){
				net_timeout = 60;
			}
		}

		return net_timeout;
	}

	/// <summary>
	/// ネットワークタイムアウトセット
	/// </summary>
	/// <param name="time">time(秒)</param>
	public static void SetConnectTimeOut(float time){
		net_timeout = time;
		PlayerPrefs.SetFloat(PREFS_TIMEOUT, time);
	}
	#endregion
	//=================================================================================


	//=================================================================================
	#region デバッグ
	//=================================================================================
	public static string GetDebugBaseUrl(){
		// In debug builds this replaces html_base with the stored baseurl, which is an empty
		// string if SetDebugBaseUrl never ran; other builds return html_base as the constructor
		// left it.
		if(Debug.isDebugBuild){
			// あてにならない
			html_base = ReplaceUrl(PlayerPrefs.GetString("baseurl"));
		}
		return html_base;
	}
	public static void SetDebugBaseUrl(string n){
		// Outside debug builds the call does nothing, leaving both html_base and the stored
		// baseurl unchanged.
		if(Debug.isDebugBuild){
			html_base = ReplaceUrl(n);
			PlayerPrefs.SetString("baseurl", html_base);
		}
	}
	
	public static bool isDebugWebView() {
		// Depends only on Common.hasUnityPro, not on the debug build flag.
		return Common.hasUnityPro;
	}

	public static bool Util_DebugMode() {
		return Debug.isDebugBuild;
	}
	
	#endregion
	//=================================================================================

	public static void SetRemnant(){
		PlayerPrefs.SetString("remnant", "1");
	}
	public static bool GetRemnant(){
		// Any non-empty stored value counts as set; SetRemnant stores 1.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("remnant"))){
			return false;
		}else{
			return true;
		}
	}
	
	/// <summary>
	/// Returns its argument unchanged, so every caller, including the static constructor and the
	/// debug web view callback, uses the URL as given.
	/// </summary>
	public static string ReplaceUrl(string url) {
		return url;
	}
}
