/// <summary>
/// エフェクトが節目（イベント）で呼ぶ処理。
/// </summary>
public delegate void EffectAction();
