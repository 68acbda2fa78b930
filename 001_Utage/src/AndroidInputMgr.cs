using UnityEngine;

/// <summary>
/// WebView の入力欄に Android の文字入力を重ねる(MainWebView の ANDROID_INPUT).
/// 文字入力の画面は端末のもので、ここでは初めの文字だけを持つ.
/// </summary>
public class AndroidInputMgr : MonoBehaviour
{
	public string text { get; private set; }

	public void Init(string defText)
	{
		text = defText;
	}

	public void End()
	{
	}
}
