/// <summary>
/// ゲームサービスへのサインインの状態 (UserConfig が PlayerPrefs "soci" に数値で保存する).
/// </summary>
public enum SOCIAL_PLATFORM
{
	INIT,		// まだ試していない
	LOGGEDIN,	// サインインした
	CANCEL,		// 利用者が断った
}
