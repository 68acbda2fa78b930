/// <summary>
/// 端末側のフェードの途中経過を受け取る. alpha は 0..1.
/// </summary>
public delegate void FadeCallback(float alpha);
