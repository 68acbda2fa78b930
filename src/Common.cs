using System.Collections.Generic;

/// <summary>
/// アプリ全体で共有する状態: メンテナンスの段階とURL、アセットバンドルのバージョン表.
/// </summary>
public static class Common
{
	// メンテナンスの段階(Connect が応答から立て、Connect.Update がエラーシーンへ移す)
	public static MaintenanceStatus maintenanceMode = MaintenanceStatus.Normal;

	// メンテナンス情報のURL
	public static string maintenanceUrl = string.Empty;

	// アセットバンドルのファイル名 → バージョン (AssetBundleControl がサーバーから取得する. 未取得なら null)
	public static Dictionary<string, int> assetBundleVersion = null;

	// シーン切り替えをフェード付きで行えるか
	public static bool hasUnityPro = true;

	/// <summary>
	/// ファイル名のバージョン. 表に無ければ 0.
	/// </summary>
	public static int getAssetBundleVersion(string name)
	{
		int version;
		if (assetBundleVersion != null && name != null && assetBundleVersion.TryGetValue(name, out version)) {
			return version;
		}
		return 0;
	}
}
