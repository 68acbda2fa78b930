/// <summary>
/// ページの JS から来る命令. JS は {"cmd": 名前を小文字にしたもの, ...} を送る(BaseWebView.js_cmd).
/// </summary>
public enum JS_CMD
{
	NONE,
	WEBVIEW,				// WebView のエラー
	CLOSE,
	LOADING,				// "val": "on" / "off"
	SCENE,					// "scene": シーン名
	RESIZE,
	CACHE_CLEAR,
	GET_TITLE,
	GET_URL,
	GET_ELEMENT,
	OPEN_BROWSER,
	MAINTENANCE,
	ANDROID_INPUT,
	VIEW_ACHIEVEMENT,
	ADD_ACHIEVEMENT,
	DEBUG_REMOVE_COOKIE,
	DEBUG_CMD,
}
