using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The friend page: its lists (FriendListItem rows: friends, requests sent, requests received, the
/// search by user id), a friend's profile (FriendProfile) and the dialog that a row or the profile
/// opens on a friend, whose OK button does what its kind says through the server (an invitation to
/// a room match's room, sent or taken, goes on to the room's screen).
/// </summary>
public class PnlFriend : PageBaseControl
{
	/// <summary>
	/// Kinds of friend-list dialog.
	/// </summary>
	public enum DialogType{
		Rambling,
		Approval,
		Inform,
		Remove,
		Search,
		Invite,
		Receive,
	}

	/// <summary>
	/// Which friend-list page is showing.
	/// </summary>
	public enum PageStatus{
		Friend,
		Applying,
		Applicant,
		Search,
	}

	[SerializeField] private FriendProfile friendProfile;
	[SerializeField] private GameObject friendDialog;
	[SerializeField] private UITexture dialogAvatar;
	[SerializeField] private UITexture dialogRank;
	[SerializeField] private UITexture dialogDegree;
	[SerializeField] private UILabel dialogUserName;
	[SerializeField] private UILabel dialogUserId;
	// The dialog's buttons for each DialogType, in its order.
	[SerializeField] private GameObject[] dialogButtons;
	// The page's rows, made from the row's prefab.
	[SerializeField] private UIGrid listGrid;
	[SerializeField] private GameObject friendListItem;
	// The user id that the search page looks for.
	[SerializeField] private UIInput searchInput;

	// Each page's list, by PageStatus.
	private static readonly ConnectConfig.ApiType[] listApi = {
		ConnectConfig.ApiType.FRIEND_GET_LIST, ConnectConfig.ApiType.FRIEND_GET_APPLYING,
		ConnectConfig.ApiType.FRIEND_GET_APPLICANT, ConnectConfig.ApiType.FRIEND_SEARCH,
	};
	// What each dialog's OK asks of the server, by DialogType: cancel one's request, approve or refuse
	// a request, remove a friend, send a request, invite a friend to a room match's room, take a
	// friend's invitation.
	private static readonly ConnectConfig.ApiType[] dialogApi = {
		ConnectConfig.ApiType.FRIEND_CANCEL, ConnectConfig.ApiType.FRIEND_APPROVAL, ConnectConfig.ApiType.FRIEND_REFUSE,
		ConnectConfig.ApiType.FRIEND_REMOVE, ConnectConfig.ApiType.FRIEND_REQUEST, ConnectConfig.ApiType.FRIEND_INVITE,
		ConnectConfig.ApiType.FRIEND_RECEIVE,
	};

	private BtnManager btnManager;
	private JsonData jsonData;
	private PageStatus pageStatus;
	private DialogType dialogType;
	private FriendData dialogData;

	// Set while the list waits for a row's icons (the row clears it once they have loaded); the
	// profile sets it once its own have.
	public bool LoadF { get; set; }

	void Start()
	{
		init();
		btnManager = GetBtnManager();
		StartCoroutine(OpenPage(PageStatus.Friend));
	}

	/// <summary>A page's tab (BtnFriend, BtnApplying, BtnApplicant, BtnSearch) and the search button
	/// (BtnSearch): shows that page's rows.</summary>
	public void OnClickPage(GameObject btn_obj)
	{
		if (btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		StartCoroutine(OpenPage((PageStatus)System.Enum.Parse(typeof(PageStatus), btn_obj.name.Substring(3))));
	}

	private IEnumerator OpenPage(PageStatus status)
	{
		btnManager.SetUsedBtn(true);
		yield return LoadList(status);
		btnManager.SetUsedBtn(false);
		PnlLoading.self.LoadEnd();
	}

	// The page's rows from the server (the search's by its user id), each made once the one before
	// has its icons.
	private IEnumerator LoadList(PageStatus status)
	{
		pageStatus = status;
		for (int i = listGrid.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(listGrid.transform.GetChild(i).gameObject);
		}
		if (status == PageStatus.Search && searchInput.value == "") yield break;
		yield return status == PageStatus.Search ? Post(listApi[(int)status], "id", searchInput.value) : Post(listApi[(int)status]);
		if (!Answered()) yield break;
		for (int i = 0; i < jsonData["data"].Count; i++)
		{
			LoadF = true;
			GameObject row = NGUITools.AddChild(listGrid.gameObject, friendListItem);
			row.GetComponent<FriendListItem>().Init(this, JsonMapper.ToObject<FriendData>(jsonData["data"][i].ToJson()), status);
			while (LoadF) yield return null;
		}
		listGrid.Reposition();
	}

	// Posts the form's fields (name, value, ...) to the server; a refusal shows the server's message.
	private IEnumerator Post(ConnectConfig.ApiType api, params string[] form)
	{
		jsonData = null;
		Connect.WaitForPost post = new Connect.WaitForPost(api, Connect.ResultType.JSON, true, false, CB_FORM, form);
		yield return post;
		if (post.con.errorType != Connect.ErrorType.SUCCESS || jsonData == null)
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		if (jsonData["status"].ToString() != "ok")
		{
			CommonDialogData dialog = new CommonDialogData();
			dialog.title = "エラー";
			dialog.text = jsonData["data"]["msg"].ToString();
			dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GetCommonDialogManager().CreateCommonDialog(dialog, AppConfig.DIALOG_TYPE.COMMON);
		}
	}

	// Whether the last post was answered "ok".
	private bool Answered()
	{
		return jsonData != null && jsonData["status"].ToString() == "ok";
	}

	void OnDestroy()
	{
		destroy();
	}

	/// <summary>The icons, name and id that the friend dialog shows.</summary>
	public void setTex(Texture avatar, Texture rank, Texture degree, string userName, string userId)
	{
		dialogAvatar.mainTexture = avatar;
		dialogRank.mainTexture = rank;
		dialogDegree.mainTexture = degree;
		dialogUserName.text = userName;
		dialogUserId.text = "USER ID:" + userId;
	}

	public void CommonFriendDialogOpen()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		friendDialog.SetActive(true);
	}

	/// <summary>Shows the dialog's buttons for dt, on data's friend.</summary>
	public void CommonDialogInit(DialogType dt, FriendData data)
	{
		dialogType = dt;
		dialogData = data;
		for (int i = 0; i < dialogButtons.Length; i++)
		{
			dialogButtons[i].SetActive(i == (int)dt);
		}
	}

	public void OnClickDialogClose()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		friendDialog.SetActive(false);
	}

	/// <summary>The dialog's OK: asks the server for what the dialog's kind says, on its player, and
	/// shows the page again.</summary>
	public void OnClickDialogOk()
	{
		if (btnManager.GetUsedBtn()) return;
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		StartCoroutine(DialogOk());
	}

	private IEnumerator DialogOk()
	{
		btnManager.SetUsedBtn(true);
		yield return Post(dialogApi[(int)dialogType], "id", dialogData.id.ToString());
		if (dialogType >= DialogType.Invite && Answered())
		{
			yield return EnterRoom();
			if (Answered()) yield break;
		}
		friendDialog.SetActive(false);
		if (friendProfile.gameObject.activeSelf) OnClickProfile();
		if (jsonData != null) yield return LoadList(pageStatus);
		btnManager.SetUsedBtn(false);
	}

	// The room match's room: the one that the invitation made, or the one that the friend's invitation
	// names, joined by its number.
	private IEnumerator EnterRoom()
	{
		bool parent = dialogType == DialogType.Invite;
		string roomNo = jsonData["data"]["room_no"].ToString();
		if (!parent)
		{
			yield return Post(ConnectConfig.ApiType.ROOM_MATCH_JOIN, "no", roomNo);
			if (!Answered()) yield break;
		}
		UserConfig.SetRoomMatchNo(roomNo);
		UserConfig.SetRoomMatchName(jsonData["data"]["room_name"].ToString());
		UserConfig.SetRoomMatchParentType(parent ? AppConfig.ROOM_MATCH_PARENT : AppConfig.ROOM_MATCH_CHILD);
		btnManager.SetUsedBtn(false);
		LoadTransition.Load("RoomMatch", 0.2f, Color.black);
	}

	/// <summary>Opens data's profile, with what the server tells of the player (GET_PROFILE).</summary>
	public void FriendProfileInit(FriendData data, PageStatus status)
	{
		if (btnManager.GetUsedBtn()) return;
		btnManager.SetUsedBtn(true);
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
		StartCoroutine(LoadProfile(data, status));
	}

	private IEnumerator LoadProfile(FriendData data, PageStatus status)
	{
		yield return Post(ConnectConfig.ApiType.GET_PROFILE, "id", data.id.ToString());
		btnManager.SetUsedBtn(false);
		if (!Answered()) yield break;
		JsonData profile = jsonData["data"];
		List<string> country = new List<string>();
		for (int i = 0; i < profile["country"].Count; i++)
		{
			country.Add("Lv." + profile["country"][i]["lv"].ToString());
		}
		FriendProfileData pdata = new FriendProfileData();
		pdata.RankPoint = int.Parse(profile["rank"]["point"].ToString());
		int ranking = (int)profile["monthly_ranking"]["ranking"];
		pdata.RegalRanking = (ranking > 0) ? string.Format("{0:#,##0}", ranking) + "位" : "-   位";
		if (((IDictionary)profile["monthly_ranking"]).Contains("point") && profile["monthly_ranking"]["point"] != null)
		{
			pdata.RegalPoint = int.Parse(profile["monthly_ranking"]["point"].ToString());
		}
		friendProfile.gameObject.SetActive(true);
		friendProfile.Init(this, data, status, country, pdata);
	}

	private void CB_FORM(ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat)
		{
		case ConnectStatus.INIT:
			string[] form = (string[])container.userObject;
			for (int i = 0; i < form.Length; i += 2)
			{
				container.post.Add(form[i], form[i + 1]);
			}
			break;
		case ConnectStatus.FINISH:
			jsonData = JsonMapper.ToObject(container.text);
			break;
		}
	}

	/// <summary>Closes the profile (its close button and the back button).</summary>
	public void OnClickProfile()
	{
		AndroidBackButtonMgr.self.Pop();
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		friendProfile.gameObject.SetActive(false);
	}
}
