using UnityEngine;

/// <summary>
/// WebView の入力欄に Android の文字入力を重ねる(MainWebView の ANDROID_INPUT).
/// 文字入力の画面は端末のもので、ここでは何も持たない.
/// </summary>
public class AndroidInputMgr : MonoBehaviour
{
	public void Init(string defText)
	{
	}

	public void End()
	{
	}
}
