/// <summary>
/// サーバー上のアセットバンドルのファイル名の拡張子 (DownLoadManager が付けるものと同じ).
/// </summary>
public static class AssetPath
{
	public const string ASSETBANDLE_NAME_EXT = ".unitydata";
}
