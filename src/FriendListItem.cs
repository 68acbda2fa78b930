/*
 * Fills one row of the friend list from a FriendData and routes its button presses back to the
 * owning PnlFriend panel. Init stores the panel, data and page status, picks the visible buttons
 * and name plate, and starts SetTex, which downloads the avatar, rank and degree icons one after
 * another. Every button handler goes through OpenDialog, which copies the row's current icons,
 * name and id into the panel before opening its common dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendListItem : MonoBehaviour {

    [SerializeField]
    private GameObject btnFriend;

    [SerializeField]
    private GameObject btnWaiting;

    [SerializeField]
    private GameObject btnApplying;

    [SerializeField]
    private UITexture texAvatarIcon;

    [SerializeField]
    private UITexture texRankIcon;

    [SerializeField]
    private UITexture texDegreeIcon;

    [SerializeField]
    private UILabel LblUserName;

    [SerializeField]
    private UILabel LblStatus;

    [SerializeField]
    private UISprite NamePlate;

    [SerializeField]
    private GameObject Container;

    [SerializeField]
    private GameObject BattleBadge;

    private  PnlFriend.PageStatus pageStatus;

    private PnlFriend friend;

    private FriendData data;

    /// <summary>
    /// Name-plate sprite names, indexed by the page status value modulo 2.
    /// </summary>
    string[] BgSprite = { "user_frame_01", "user_frame_02" };

    private string setStatusLabel { set { LblStatus.text = value; } }

    public bool ContainerActive { set { Container.SetActive(value); } }

    // 初期化
    public void Init(PnlFriend friend_, FriendData data_, PnlFriend.PageStatus status)
    {
        friend = friend_;
        data = data_;
        pageStatus = status;

        // Gives the drag handler the UIScrollView two levels up, so dragging a row scrolls the
        // list; the row must sit exactly two transforms below that scroll view.
        GetComponent<UIDragScrollView>().scrollView = transform.parent.transform.parent.GetComponent<UIScrollView>();
        StartCoroutine(SetTex(data));
        // All three buttons are hidden first, so only the switch below can turn one on; Applying
        // and Applicant pages leave every button hidden.
        btnFriend.SetActive(false);
        btnWaiting.SetActive(false);
        btnApplying.SetActive(false);
        

        switch (pageStatus)
        {
            case PnlFriend.PageStatus.Friend:
                btnFriend.SetActive(true);
                break;
            case PnlFriend.PageStatus.Applying:
                break;
            case PnlFriend.PageStatus.Applicant:
                break;
        }

        LblStatus.text = data.status_ward;
        // A status whose integer value is even picks the first sprite name, an odd one the second.
        NamePlate.spriteName = BgSprite[(int)status % 2];
    }

    IEnumerator SetTex(FriendData friendData) {

        // UserName
        LblUserName.text = friendData.name;

        // The badge shows only for friendStatus 2, the same value OnClickBattle maps to the
        // Receive dialog.
        BattleBadge.SetActive(friendData.friendStatus == 2 ? true : false);
        
        // アバター
        string packageName = friendData.avatarId;
        // Each icon follows the same order on the shared DownLoadManager: queue one resource,
        // start loading, poll GetLoadEnd once per frame, then read the texture. The next icon is
        // queued only after the previous load ends, and a null avatar texture leaves the icon
        // unchanged.
        DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart();

        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        Texture texAvatar = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        if (texAvatar) {
            texAvatarIcon.mainTexture = texAvatar;
        }
        texAvatar = null;

        // ランク
        packageName = int.Parse(friendData.rankId).ToString("D3");
	   // The rank id is parsed and zero-padded to three digits, e.g. "7" becomes "007"; a null or
	   // non-numeric rankId makes int.Parse throw and ends the coroutine before the rank and
	   // degree icons load.
	   DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.S, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
       DownLoadManager.self.LoadStart();

        while (!DownLoadManager.self.GetLoadEnd())
        {
            yield return null;
        }
        Texture texRank = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.S,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        // Unlike the avatar, the rank texture is assigned even when null, which clears the icon.
        texRankIcon.mainTexture = texRank;
        texRank = null;

        // 称号
        packageName = int.Parse(friendData.title).ToString("D3");
		// The degree icon is keyed by the title field, not degreeId, and padded the same way as
		// the rank.
		DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
       DownLoadManager.self.LoadStart();


        while (!DownLoadManager.self.GetLoadEnd() ) {
            yield return null;
        }
        Texture texDegree = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        texDegreeIcon.mainTexture = texDegree;
        texDegree = null;



        // Reached only after all three loads finish; this clears the panel's LoadF flag.
        friend.LoadF = false;
    }

    /// <summary>
    /// プロフィールを閲覧　登録ボタン
    /// </summary>
    public void OnClickRemove()
    {
        OpenDialog(PnlFriend.DialogType.Remove);
    }

    public void OnClickBattle()
    {
        // friendStatus 1 opens the Invite dialog and 2 the Receive dialog; any other value does
        // nothing.
        if(data.friendStatus == 1) 
            OpenDialog(PnlFriend.DialogType.Invite);
        else if(data.friendStatus == 2) 
            OpenDialog(PnlFriend.DialogType.Receive);
    }

    /// <summary>
    /// プロフィールを閲覧　申請中ボタン
    /// </summary>
    public void OnClickApproval()
    {
        OpenDialog(PnlFriend.DialogType.Approval);
    }
    
    /// <summary>
    /// プロフィールを閲覧　承認待ちボタン
    /// </summary>
    public void OnClickNonApproval()
    {
        OpenDialog(PnlFriend.DialogType.Inform);
    }
    
    /// <summary>
    /// プロフィールを閲覧　申請取り消しボタン
    /// </summary>
    public void OnClickCancel()
    {
        OpenDialog(PnlFriend.DialogType.Rambling);
    }

    public void OnClickThis()
    {
        // The profile opens only while Container is active, so hiding it through ContainerActive
        // disables this tap.
        if (Container.GetActive())
        {
            friend.FriendProfileInit(data, pageStatus);
        }
    }

    private void OpenDialog(PnlFriend.DialogType dt)
    {
        // Passes whatever icons are displayed at call time, so a press before SetTex finishes
        // hands over older or empty textures; setTex runs before the dialog is opened and
        // initialised.
        friend.setTex(texAvatarIcon.mainTexture, texRankIcon.mainTexture, texDegreeIcon.mainTexture, LblUserName.text, data.id.ToString());
        friend.CommonFriendDialogOpen();
        friend.CommonDialogInit(dt, data);
    }
}
