/// <summary>
/// WebViewCallback に渡す出来事.
/// </summary>
public enum WEBVIEW_CB
{
	BUILD_URL,		// 開く前: htmlUrl を書き換えられる
	LOAD_FINISHED,	// ページを読み終わった
	JS_CMD,			// JS から命令が来た(jsonCmd, jsonData)
	CLOSED,			// 閉じた
}
