/*
 * Keeps one component, created on first use, that fetches the player's data with GET_PLAYER_DATA.
 * It reads the JSON "data" object into a new UserData, stores it, then passes it to the caller.
 * Until a load succeeds, GetUserData returns an empty UserData.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// プレイヤーの情報をサーバーから読み、最後に読んだものを持つ.
/// </summary>
public class UserDataManager : MonoBehaviour
{
	static UserDataManager instance;

	UserData userData = new UserData();

	public static UserDataManager Instance
	{
		get {
			// The GameObject survives scene loads. A destroyed instance compares equal to null in
			// Unity, so another one would be made here.
			if (instance == null) {
				GameObject obj = new GameObject("UserDataManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<UserDataManager>();
			}
			return instance;
		}
	}

	public UserData GetUserData()
	{
		return userData;
	}

	/// <summary>
	/// GET_PLAYER_DATA を送り、読めたら callBack に渡す. 失敗したら Connect がエラーシーンへ移す.
	/// </summary>
	public void LoadUserData(System.Action<UserData> callBack)
	{
		StartCoroutine(Load(callBack));
	}

	IEnumerator Load(System.Action<UserData> callBack)
	{
		string text = null;
		var post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_PLAYER_DATA, Connect.ResultType.JSON, true, false,
			(ConnectStatus stat, ref ConnectContainer container) => {
				if (stat == ConnectStatus.FINISH) {
					text = container.text;
				}
			});
		yield return post;

		// On an error or an empty response, the coroutine ends without calling callBack, and
		// userData keeps its earlier value.
		if (post.con.errorType != Connect.ErrorTypeID.None || text == null) {
			yield break;
		}
		// If a numeric field holds text that int.Parse can't read, it throws here. The coroutine
		// then stops before userData is replaced or callBack runs.
		JsonData data = JsonMapper.ToObject(text)["data"];
		UserData user = new UserData();
		user.userID = int.Parse(data["id"].ToString());
		user.userName = data["nickname"].ToString();
		user.userCode = data["user_code"].ToString();
		user.rankID = int.Parse(data["rank_id"].ToString());
		user.rankPoint = int.Parse(data["rank_point"].ToString());
		user.neuroNum = int.Parse(data["neuro"].ToString());
		user.arenaTicketNum = int.Parse(data["arena_ticket"].ToString());
		user.bitNum = int.Parse(data["powder"].ToString());
		user.avatarID = data["avatar_id"].ToString();
		user.degreeID = data["title_id"].ToString();
		user.tutorialStatus = int.Parse(data["tutorial_status"].ToString());
		user.lastLogin = data["last_login"].ToString();
		// These two keys may be absent, so the UserData defaults stay: false and an empty message.
		if (data.ContainsKey("is_pre_maintenance")) {
			user.isPreMaintenance = bool.Parse(data["is_pre_maintenance"].ToString());
		}
		if (data.ContainsKey("pre_maintenance_message")) {
			user.preMaintenanceMessage = data["pre_maintenance_message"].ToString();
		}
		// userData is replaced only after the whole response has been read, so a failed parse
		// never leaves it half filled.
		userData = user;
		callBack(userData);
	}
}
