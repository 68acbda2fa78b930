/// <summary>
/// 召喚演出が終わった時に呼ぶ処理。
/// </summary>
public delegate void SummonWaitAction();
