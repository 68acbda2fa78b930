/// <summary>
/// LoadTransition のシーン切り替えの段階.
/// </summary>
public enum LoadingCallbackStatus
{
	INIT,			// 切り替え開始
	FADE_OUT,		// 画面を隠している
	PAUSE,			// 隠し終わって次のシーンを読む前
	SCENE_CHANGE,	// 次のシーンに切り替わった
	FADE_IN,		// 画面を出している
	FINISH,			// 出し終わった
	DONE,			// 切り替え完了
}
