/// <summary>
/// ページを読み終わったらセッションのクッキーを読むか(MainWebView.GetCookie).
/// </summary>
public enum WaitCookieState
{
	NONE,
	WAIT,
}
