/// <summary>
/// LoadTransition がシーン切り替えの段階ごとに呼ぶ. fade は画面の覆いの濃さ(0..1).
/// </summary>
public delegate void LoadingCallback(LoadingCallbackStatus stat, ref object obj, float fade);
