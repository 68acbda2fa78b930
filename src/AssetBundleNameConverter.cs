/// <summary>
/// アセットの種類・サイズ・場所からアセットバンドルの名前を作る. 名前の決まりは DownLoadManager のもの.
/// 例: GetAssetName("42", ASSETTYPE.CARD, SIZE.S, PLACE.DECK) は "cd_d_s_42".
/// </summary>
public class AssetBundleNameConverter : DownLoadManager
{
	public static string GetAssetName(string assetName, ASSETTYPE type, SIZE size = SIZE.MAX, PLACE place = PLACE.MAX)
	{
		return GetAssetName(assetName, type, size, place, VOICE.MAX);
	}

	public static string GetAssetName(string assetName, ASSETTYPE type, VOICE voice)
	{
		return GetAssetName(assetName, type, SIZE.MAX, PLACE.MAX, voice);
	}

	/// <summary>
	/// アセットバンドルの名前からサーバー上のフォルダ. 例: "cd_d_s_42" は "card/".
	/// </summary>
	public static string GetFolder(string assetBundleName)
	{
		return GetKey(assetBundleName);
	}
}
