/*
 * Shows a confirmation dialog for one mission and sends the player to a related screen when they
 * accept. Init must run first: it stores the mission, picks one of two modes from the mission
 * status, fills the labels and icon, shows the buttons for that mode and wires the click handlers.
 * OnClickOK later reads the stored mission and mode to choose a destination from the mission's
 * link or the reward's item category. Every button route ends in Close, which plays a sound and
 * destroys the dialog object.
 */
using UnityEngine;

public class PnlMissionConfirmDialog : MonoBehaviour
{
    /// <summary>
    /// The mode decides which buttons are visible in Init and which switch OnClickOK uses to pick a
    /// destination.
    /// </summary>
    public enum MissionConfirmDialogType
    {
        MissionConfirm,
        RewardConfirm,
    }

    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UIButton okButton;

    [SerializeField]
    private UIButton cancelButton;

    [SerializeField]
    private UIButton confirmButton;

    [SerializeField]
    private UILabel lblDialog;

    [SerializeField]
    private UILabel lblMission;

    [SerializeField]
    private UILabel lblReward;

    [SerializeField]
    private UILabel lblOkButton;

    [SerializeField]
    private UILabel lblConfirmButton;

    [SerializeField]
    private UITexture texReward;

    [SerializeField]
    private GameObject receiveTextObject;

    /// <summary>
    /// Set only by Init and read by OnClickOK, so OnClickOK depends on Init having run on this
    /// instance.
    /// </summary>
    private MissionConfirmDialogType type;

    /// <summary>
    /// Kept so OnClickOK can read link and item_category after Init returns.
    /// </summary>
    private MissionListData missionData;

    void Start()
    {
    }

    /// <summary>
    /// Reads status, link, item_category, name, item_name and item_num from data; texture becomes
    /// the reward icon in both modes.
    /// </summary>
    public void Init(MissionListData data, Texture texture, PnlMissionControl controller)
    {
        // Status 0 or 1 gives MissionConfirm; status 2 or any higher value gives RewardConfirm, so
        // a status of 2 opens the reward flow.
        missionData = data;

        // ミッション確認か報酬受取確認かを判断
        type = data.status < 2 ?
            MissionConfirmDialogType.MissionConfirm : MissionConfirmDialogType.RewardConfirm;

        switch (type)
        {
            // ミッション確認の場合の処理
            case MissionConfirmDialogType.MissionConfirm:
                lblDialog.text = "ミッション確認";
                // In mission mode only the confirm button stays visible; reward mode does the
                // reverse, hiding confirm and leaving ok and cancel.
                receiveTextObject.SetActive(false);
                okButton.gameObject.SetActive(false);
                cancelButton.gameObject.SetActive(false);
                // link is an int cast to the enum; a value that matches no case leaves the confirm
                // label with whatever text it already had.
                switch ((MissionData.JUMP_PAGE_ID)data.link)
                {
                    case MissionData.JUMP_PAGE_ID.non:
                    case MissionData.JUMP_PAGE_ID.MyPage:
                        lblConfirmButton.text = "マイページへ";
                        break;
                    case MissionData.JUMP_PAGE_ID.BattlePVP:
                        lblConfirmButton.text = "対人戦へ";
                        break;
                    case MissionData.JUMP_PAGE_ID.BattlePractice:
                        lblConfirmButton.text = "プラクティスへ";
                        break;
                    case MissionData.JUMP_PAGE_ID.BattleBuild:
                        lblConfirmButton.text = "ビルド戦へ";
                        break;
                    case MissionData.JUMP_PAGE_ID.BtnRoomMatch:
                        lblConfirmButton.text = "ルーム作成へ";
                        break;
                    case MissionData.JUMP_PAGE_ID.EditDeck:
                        lblConfirmButton.text = "デッキ編成へ";
                        break;
                    case MissionData.JUMP_PAGE_ID.CardList:
                        lblConfirmButton.text = "カードリストへ";
                        break;
                    case MissionData.JUMP_PAGE_ID.Shop:
                        lblConfirmButton.text = "ショップへ";
                        break;
                    case MissionData.JUMP_PAGE_ID.Pofile:
                        lblConfirmButton.text = "プロフィールへ";
                        break;
                    case MissionData.JUMP_PAGE_ID.ItemList:
                        lblConfirmButton.text = "所持アイテムへ";
                        break;
                }
                break;
            // 報酬受取確認の場合の処理
            case MissionConfirmDialogType.RewardConfirm:
                lblDialog.text = "受取確認";
                receiveTextObject.SetActive(true);
                confirmButton.gameObject.SetActive(false);
                // Unlike the link switch this one has a default, so every category outside the
                // five listed gets the same fallback label; each label pairs with a destination in
                // the reward branch of OnClickOK.
                switch ((AppConfig.ITEM_CATEGORY)data.item_category)
                {
                    case AppConfig.ITEM_CATEGORY.CARD:
                        lblOkButton.text = "カードリストへ";
                        break;
                    case AppConfig.ITEM_CATEGORY.PACK:
                        lblOkButton.text = "ショップへ";
                        break;
                    case AppConfig.ITEM_CATEGORY.TICKET:
                        lblOkButton.text = "ビルド戦へ";
                        break;
                    case AppConfig.ITEM_CATEGORY.BOX:
                    case AppConfig.ITEM_CATEGORY.PROMOTION_PACK:
                        lblOkButton.text = "ショップへ";
                        break;
                    default:
                        lblOkButton.text = "プロフィールへ";
                        break;
                }
                break;
        }

        texReward.mainTexture = texture;

        // Removes only the platform's newline sequence so the name fits on one line; other
        // line-break forms stay in the text.
        lblMission.text = data.name.Replace(System.Environment.NewLine, string.Empty);

        // For item_name "Gem" and item_num 3 the label reads "Gem × 3".
        lblReward.text = data.item_name + " × " + data.item_num;

        // Close and cancel both just close; ok and confirm share OnClickOK, and only one of those
        // two is visible in a given mode.
        EventDelegate.Add(closeButton.onClick, Close);

        EventDelegate.Add(cancelButton.onClick, Close);

        EventDelegate.Add(okButton.onClick, OnClickOK);

        EventDelegate.Add(confirmButton.onClick, OnClickOK);
    }

    /// <summary>
    /// Picks a destination from the mode set in Init, then always falls through to Close, so the
    /// dialog is destroyed even when no page was loaded.
    /// </summary>
    public void OnClickOK()
    {
        // ミッション確認の場合遷移先を決める
        switch (type)
        {
            case MissionConfirmDialogType.MissionConfirm:
                switch ((MissionData.JUMP_PAGE_ID)missionData.link)
                {
                    case MissionData.JUMP_PAGE_ID.non:
                    case MissionData.JUMP_PAGE_ID.MyPage:
                        PageManager.LoadPage(PageManager.Pages.MyPage);
                        break;
                    case MissionData.JUMP_PAGE_ID.BattlePVP:
                        // Only the PVP, build and room destinations check pre-maintenance; when it
                        // is active the break skips the navigation and the dialog simply closes
                        // after the notice appears.
                        if (CheckPreMaintenance())
                        {
                            break;
                        }
                        // The battle mode is stored before BattleSetting loads so that page can
                        // read which mode to open in.
                        UserConfig.SetBattleSettingMode(BattleSettingCtrl.MODE.PVP);
                        PageManager.LoadPage(PageManager.Pages.BattleSetting);
                        break;
                    case MissionData.JUMP_PAGE_ID.BattlePractice:
                        UserConfig.SetBattleSettingMode(BattleSettingCtrl.MODE.PRACTICE);
                        PageManager.LoadPage(PageManager.Pages.BattleSetting);
                        break;
                    case MissionData.JUMP_PAGE_ID.BattleBuild:
                        if (CheckPreMaintenance())
                        {
                            break;
                        }
                        LoadTransition.Load("Menu", "Arena", 0.2f, Color.black);
                        break;
                    case MissionData.JUMP_PAGE_ID.BtnRoomMatch:
                        if (CheckPreMaintenance())
                        {
                            break;
                        }
                        LoadTransition.Load("Menu", "Room", 0.2f, Color.black);
                        break;
                    case MissionData.JUMP_PAGE_ID.EditDeck:
                    // The deck edit and card list links both lead to the same scene.
                    case MissionData.JUMP_PAGE_ID.CardList:
                        LoadTransition.Load("Menu", "EditDeck", 0.2f, Color.black);
                        break;
                    case MissionData.JUMP_PAGE_ID.Shop:
                        LoadTransition.Load("Menu", "Shop", 0.2f, Color.black);
                        break;
                    case MissionData.JUMP_PAGE_ID.Pofile:
                        LoadTransition.Load("Menu", "Profile", 0.2f, Color.black);
                        break;
                    case MissionData.JUMP_PAGE_ID.ItemList:
                        LoadTransition.Load("Menu", "ItemBox", 0.2f, Color.black);
                        break;
                    default:
                        Close();
                        break;
                }
                break;
            // 報酬受け取りの場合遷移先を決める
            case MissionConfirmDialogType.RewardConfirm:
                // Each branch matches the button label Init chose for the same category, with the
                // same default for unlisted categories.
                switch ((AppConfig.ITEM_CATEGORY)missionData.item_category)
                {
                    case AppConfig.ITEM_CATEGORY.CARD:
                        LoadTransition.Load("Menu", "EditDeck", 0.2f, Color.black);
                        break;
                    case AppConfig.ITEM_CATEGORY.PACK:
                        LoadTransition.Load("Menu", "Shop", 0.2f, Color.black);
                        break;
                    case AppConfig.ITEM_CATEGORY.TICKET:
                        LoadTransition.Load("Menu", "Arena", 0.2f, Color.black);
                        break;
                    case AppConfig.ITEM_CATEGORY.BOX:
                    case AppConfig.ITEM_CATEGORY.PROMOTION_PACK:
                        LoadTransition.Load("Menu", "Shop", 0.2f, Color.black);
                        break;
                    default:
                        LoadTransition.Load("Menu", "Profile", 0.2f, Color.black);
                        break;
                }
                break;
        }

        // Reached on every path, including after a pre-maintenance notice, so the dialog never
        // stays open after OK.
        Close();
    }

    // PreMaintenanceチェック.プレメンテ中ならダイアログを出してtrueを返す
    private bool CheckPreMaintenance()
    {
        // When the user data flag is off this returns false with no side effects and navigation
        // goes ahead.
        UserData userData = UserDataManager.Instance.GetUserData();
        if (!userData.isPreMaintenance)
        {
            return false;
        }
        // The dialog manager is found under a scene object looked up by the name "Singleton"; the
        // notice shows the server-provided message with a single button.
        GameObject singleton = GameObject.Find("Singleton");
        var mng = singleton.GetComponentInChildren<CommonDialogManager>();
        CommonDialogData testText = new CommonDialogData();
        testText.text = userData.preMaintenanceMessage;
        testText.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
        mng.CreateCommonDialog(testText, AppConfig.DIALOG_TYPE.COMMON);
        return true;
    }

    /// <summary>
    /// Plays the OK sound before destroying this dialog's object.
    /// </summary>
    public void Close()
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);
        Destroy(gameObject);
    }
}
