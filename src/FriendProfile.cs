/*
 * Shows one friend's profile: Init fills the country level list, rank point and regal point
 * figures and ranking from FriendProfileData, shows the button that matches the page status, then
 * starts InitData to download the avatar, rank and degree icons. It also registers the owning
 * PnlFriend with the Android back-button manager. As in the list row, every button handler funnels
 * through OpenDialog, which hands the displayed icons, name and id to the panel before opening its
 * common dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendProfile : MonoBehaviour {
    [SerializeField]
    private UITexture AvatarIcon;   // アバターアイコン
    [SerializeField]
    private UILabel UserId;			// user_id
    [SerializeField]
    private UILabel UserName;		// user_name
    [SerializeField]
    private UITexture DegreeIcon;   // 称号
    [SerializeField]
    private UITexture RankIcon;   // ランクアイコン
    [SerializeField]
    private UILabel RankName;
    [SerializeField]
    private UILabel RankNum;
    [SerializeField]
    private UILabel RPNum;			// RPの数値
    [SerializeField]
    private UILabel RPRank;			// RPのランキング
    [SerializeField]
    private UILabel[] CountryLebel;	// 攻略多国籍のレベルラベル
    [SerializeField]
    private UISprite[] CountryFlag; // 攻略多国籍の国旗

    [SerializeField]
    private GameObject btnFriend;

    [SerializeField]
    private GameObject btnWaiting;

    [SerializeField]
    private GameObject btnApplying;

    [SerializeField]
    private GameObject btnSearch;

    private PnlFriend friend;

    private FriendData data;


    /// <summary>
    /// country must have no more entries than CountryLebel and CountryFlag hold, or the loop
    /// indexes past the arrays; array slots beyond country.Count keep their previous text and
    /// colour.
    /// </summary>
    public void Init(PnlFriend friend_, FriendData data_, PnlFriend.PageStatus status, List<string> country, FriendProfileData pdata)
    {
        friend = friend_;
        data = data_;
        // All four buttons are hidden before the switch shows at most one; a status outside the
        // four cases leaves none visible.
        btnFriend.SetActive(false);
        btnApplying.SetActive(false);
        btnWaiting.SetActive(false);
        btnSearch.SetActive(false);

        for (int i = 0; i < country.Count; i++)
        {
            CountryLebel[i].text = country[i];

            // Only the exact string "Lv.0" greys out a country's label and flag; every other entry
            // is drawn white.
            if (country[i] == "Lv.0")
            {
                CountryLebel[i].color = Color.gray;
                CountryFlag[i].color = Color.gray;
            }else{
                CountryLebel[i].color = Color.white;
                CountryFlag[i].color = Color.white;
            }
        }

        // ランクポイントの数値
        RankNum.text = string.Format("{0:#,##0}", pdata.RankPoint) + "pt";

        // Both point values use thousands grouping with no decimals, e.g. 1234567 becomes
        // "1,234,567pt" and 0 becomes "0pt".
        RPNum.text = string.Format("{0:#,##0}", pdata.RegalPoint) + "pt";

        // RPの順位
        RPRank.text = pdata.RegalRanking;
        switch (status)
        {
            case PnlFriend.PageStatus.Friend:
                btnFriend.SetActive(true);
                break;
            case PnlFriend.PageStatus.Applying:
                btnApplying.SetActive(true);
                break;
            case PnlFriend.PageStatus.Applicant:
                btnWaiting.SetActive(true);
                break;
            case PnlFriend.PageStatus.Search:
                btnSearch.SetActive(true);
                break;
        }

        StartCoroutine(InitData());

        // Registers the panel and the method name OnClickProfile with the back-button manager,
        // once per Init call.
        AndroidBackButtonMgr.self.Push(friend_, "OnClickProfile");
    }

    private IEnumerator InitData()
    {
        UserName.text = data.name;
        UserId.text = "USER ID:" + data.id.ToString();
        // A null rankName leaves the label's previous text in place.
        if (data.rankName != null)
        {
            RankName.text = data.rankName;
        }
       

        // アバター設定
        string packageName = data.avatarId;
        // Same sequence as the list row: each icon is queued, loaded and polled to completion on
        // the shared DownLoadManager before the next is queued.
        DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart();

        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        Texture texAvatar = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        if (texAvatar) {
            AvatarIcon.mainTexture = texAvatar;
        }
        texAvatar = null;

        // ランク
        packageName = int.Parse(data.rankId).ToString("D3");
        // Rank uses size M here where the list row uses S; the id is zero-padded to three digits,
        // e.g. "12" to "012", and a null or non-numeric rankId throws out of the coroutine.
        DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart();

        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        Texture texRank = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        // A null rank or degree texture is assigned as is, clearing the icon, unlike the avatar.
        RankIcon.mainTexture = texRank;
        texRank = null;

        // 称号
        packageName = int.Parse(data.title).ToString("D3");
        DownLoadManager.self.SetResource(packageName, DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart();


        while (!DownLoadManager.self.GetLoadEnd()) {
            yield return null;
        }
        Texture texDegree = DownLoadManager.self.GetTexture(packageName, DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX,
                                                            DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
        DegreeIcon.mainTexture = texDegree;
        texDegree = null;
        // Set only after every icon has loaded; the list row sets this same flag to false instead.
        friend.LoadF = true;
    }

    /// <summary>
    /// 登録ボタン
    /// </summary>
    public void OnClickRemove()
    {
        OpenDialog(PnlFriend.DialogType.Remove);
    }

    /// <summary>
    /// 申請中ボタン
    /// </summary>
    public void OnClickApproval()
    {
        OpenDialog(PnlFriend.DialogType.Approval);
    }
    /// <summary>
    /// 承認待ちボタン
    /// </summary>
    public void OnClickNonApproval()
    {
        OpenDialog(PnlFriend.DialogType.Inform);
    }
    /// <summary>
    /// 申請取り消しボタン
    /// </summary>
    public void OnClickCancel()
    {
        OpenDialog(PnlFriend.DialogType.Rambling);
    }

    /// <summary>
    /// The search page's request button
    /// </summary>
    public void OnClickSearch()
    {
        OpenDialog(PnlFriend.DialogType.Search);
    }

    private void OpenDialog(PnlFriend.DialogType dt)
    {
        // Copies the icons shown at call time, so a press before InitData finishes passes older or
        // empty textures.
        friend.setTex(AvatarIcon.mainTexture, RankIcon.mainTexture, DegreeIcon.mainTexture, UserName.text, data.id.ToString());
        friend.CommonFriendDialogOpen();
        friend.CommonDialogInit(dt, data);
    }
}
