using UnityEngine;

/// <summary>
/// WebView の入力欄に Android の文字入力を重ねる(MainWebView の ANDROID_INPUT).
/// 文字入力の画面は端末のもので、ここでは入力中かどうかと初めの文字だけを持つ.
/// </summary>
public class AndroidInputMgr : MonoBehaviour
{
	public bool isInput { get; private set; }

	public string text { get; private set; }

	public void Init(string defText)
	{
		text = defText;
		isInput = true;
	}

	public void End()
	{
		isInput = false;
	}
}
