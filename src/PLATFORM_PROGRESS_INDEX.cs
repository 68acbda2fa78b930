/// <summary>
/// 端末のプログレス表示を求めている側. どれかが求めている間は表示したまま.
/// </summary>
public enum PLATFORM_PROGRESS_INDEX
{
	NATIVE,
	WEB,
	WEBVIEW,
	ALL,
}
