/// <summary>
/// WebView の出来事(URLを作る、読み終わった、JSからの命令、閉じた)を受け取る.
/// CONTINUE を返すと WebView 自身の処理も続ける.
/// </summary>
public delegate WEBVIEW_CB_RESULT WebViewCallback(BaseWebView webview, WEBVIEW_CB stat, object obj);
