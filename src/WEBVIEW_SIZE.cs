/// <summary>
/// WebView を画面全体に出すか、SetMargins で決めた窓に出すか.
/// </summary>
public enum WEBVIEW_SIZE
{
	FULL,
	WINDOW,
}
