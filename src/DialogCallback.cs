/// <summary>
/// 端末のダイアログの操作結果を受け取る.
/// </summary>
public delegate void DialogCallback(PLATFORM_DIALOG_STATUS stat);
