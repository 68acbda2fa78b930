/// <summary>
/// AssetBundleControl のダウンロードの段階.
/// </summary>
public enum AssetBundleCallbackStatus
{
	INIT,		// キューから取り出した
	START,		// ダウンロード開始
	PROGRESS,	// 途中(container.progress)
	DONE,		// 完了(container.assetBundle)
	ERROR,		// 失敗(container.errorMessage)
}
