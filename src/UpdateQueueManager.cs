/// <summary>
/// ダウンロードキューに積むときの値. AssetBundleControl.RegisterDownloadQueue はこの値をバージョン表の値で置き換える.
/// </summary>
public static class UpdateQueueManager
{
	public static class PRIORITY
	{
		public const int FILE = 0;
	}
}
