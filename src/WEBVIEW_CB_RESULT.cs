/// <summary>
/// WebViewCallback の答え.
/// </summary>
public enum WEBVIEW_CB_RESULT
{
	CONTINUE,	// WebView 自身の処理も続ける
}
