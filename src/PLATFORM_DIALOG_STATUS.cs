/// <summary>
/// 端末のダイアログの状態. 端末側は数値で返す(PlatformUtilObject._CallbackDialog).
/// </summary>
public enum PLATFORM_DIALOG_STATUS
{
	NONE = 0,		// ダイアログは出ていない
	INIT,			// 端末側が準備できていない
	OPEN,			// 表示中
	BUTTON1,		// 一つ目のボタン
	BUTTON2,		// 二つ目のボタン
	CLICK_HIDE,		// ボタン以外で閉じた
	CLICK_YES = BUTTON1,
	CLICK_NO = BUTTON2,
	// 別の版の名前 (PnlInfoN): BTN_OK は一つ目のボタン. 残りは今の端末側が返さない値.
	BTN_OK = BUTTON1,
	BTN_YES = 10,
	BTN_NO,
	BTN_YESNO,
}
