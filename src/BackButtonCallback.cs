/// <summary>
/// Android の戻るボタンが押されたときに呼ばれる.
/// </summary>
public delegate void BackButtonCallback();
