/// <summary>
/// プレイヤーの情報 (GET_PLAYER_DATA の応答).
/// </summary>
public class UserData
{
	public int userID;
	public string userName;
	public string userCode;
	public int rankID;
	public int rankPoint;
	public int neuroNum;			// ニューロ(有償の通貨)
	public int arenaTicketNum;
	public int bitNum;				// ビット(カードを作る素材)
	public string avatarID;
	public string degreeID;			// 称号
	public int tutorialStatus;
	public string lastLogin;
	public bool isPreMaintenance;	// 先行メンテナンス中か
	/// <summary>
	/// Starts empty, and UserDataManager's Load sets it only when the response has the key, so it
	/// is never null after a load.
	/// </summary>
	public string preMaintenanceMessage = string.Empty;
}
