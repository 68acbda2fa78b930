/// <summary>
/// ナビキャラクタのデータパック。
/// </summary>
public class NaviCharaDataPack
{
	public NaviCharaData[]	data;
	/// <summary>
	/// responseCode and response_code are two separate int fields, and setting one does not change
	/// the other.
	/// </summary>
	public int				responseCode;
	public string			status;
	public string			asset_version;
	public int				response_code;
}

/// <summary>
/// ナビキャラクタのデータ
/// </summary>
public class NaviCharaData
{
	public int		page_id;
	public int		category_id;
	public string	text;
	public int		pose_id;
	public int		expression_id;
	public string	asset_name;
}
