using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The friend page: its lists (FriendListItem rows), a friend's profile (FriendProfile) and the
/// dialog that a row or the profile opens on a friend.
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

	private BtnManager btnManager;
	private JsonData jsonData;

	// Whether the icons of the last row or profile shown have loaded.
	public bool LoadF { get; set; }

	void Start()
	{
		init();
		btnManager = GetBtnManager();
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
		jsonData = null;
		object userId = data.id;
		Connect.WaitForPost post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_PROFILE, Connect.ResultType.JSON, true, false, CB_PROFILE, userId);
		yield return post;
		btnManager.SetUsedBtn(false);
		if (post.con.errorType != Connect.ErrorType.SUCCESS || jsonData == null || jsonData["status"].ToString() != "ok")
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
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

	private void CB_PROFILE(ConnectStatus stat, ref ConnectContainer container)
	{
		switch (stat)
		{
		case ConnectStatus.INIT:
			container.post.Add("id", container.userObject.ToString());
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
