// Title   : アリーナ参加処理を行う
// Date    : 2019/08/20

using System;
using UnityEngine;
using LitJson;

/// <summary>
/// Panel for the arena entry page: it fills the country icon and labels from server JSON, stores
/// the special pon messages, and opens either the deck edit page or a description dialog, with a
/// button lock that it shares with the arena control.
/// </summary>
public class PnlArenaAdmission : MonoBehaviour
{
    [SerializeField]
    UISprite sprCountryIcon;

	[SerializeField]
    UILabel lblCountryName;

	[SerializeField]
    UILabel lblCategoryName;

	[SerializeField]
    UILabel lblSoulBurstText;

    /// <summary>
    /// Set only by Init, so both click handlers expect Init to have run first.
    /// </summary>
    private PnlArenaControl arenaControl = null;
	private string selectLevelObjName;

    private BtnManager btnManager;

    /// <summary>
    /// Messages from data.pon, kept in server order for the description dialog.
    /// </summary>
    private string[] ponText;

    //--------------------------------------
    // MonoBehavior用メソッド
    //--------------------------------------

    void Start()
    {
        
    }

    void OnDestroy()
    {
        arenaControl = null;
        btnManager = null;
    }

    //--------------------------------------
    // 外部制御用メソッド
    //--------------------------------------   

    // 初期化用
    public void Init(PnlArenaControl control, JsonData jsonData)
    {
        this.arenaControl = control;
        this.btnManager = arenaControl.GetBtnManager();

        // Clears the shared lock so taps on this page are accepted.
        this.btnManager.SetUsedBtn(false);

        // int.Parse throws on a value that is not a whole number, and then LoadEnd below is never
        // reached.
        int countryId = int.Parse(jsonData["data"]["country_id"].ToString());

        //  特殊ポンのメッセージを配列化
        int countPon = jsonData["data"]["pon"].Count;
        // An empty pon array gives an empty message array, not null.
        ponText = new string[countPon];
        for (int i = 0; i < countPon; i++)
        {
            ponText[i] = jsonData["data"]["pon"][i]["message"].ToString();
        }


        // A country id with no case here, such as 1, leaves the sprite and labels as they were.
        switch (countryId)
		{
        case 2:
            this.sprCountryIcon.spriteName = "LAPIS_02";
            this.lblCountryName.text = "LAPIS";
            this.lblCategoryName.text = "生物学・機械工学";
            this.lblSoulBurstText.text = "RAGE（強化）";
            break;

        case 3:
            this.sprCountryIcon.spriteName = "TAOSIN_02";
            this.lblCountryName.text = "TAOSIN";
            this.lblCategoryName.text = "機械工学・文化学";
            this.lblSoulBurstText.text = "SALVAGE（蘇生）";
            break;

        case 5:
            this.sprCountryIcon.spriteName = "MAGNA_02";
            this.lblCountryName.text = "MAGNA";
            this.lblCategoryName.text = "医学・化学";
            this.lblSoulBurstText.text = "HEAL（回復）";
            break;

        case 6:
            this.sprCountryIcon.spriteName = "EG-UNION_02";
            this.lblCountryName.text = "E.G-UNION";
            this.lblCategoryName.text = "化学・生物学";
            this.lblSoulBurstText.text = "DOWN（弱体）";
            break;

        case 4:
            this.sprCountryIcon.spriteName = "SHEDO_02";
            this.lblCountryName.text = "SHEDO";
            this.lblCategoryName.text = "文化学・医学";
            this.lblSoulBurstText.text = "SUMMON（召喚）";
            break;
		}

        // Ends the loading display only after all fields are filled.
        PnlLoading.self.LoadEnd();
    }

    // 対戦者への条件登録画面へ
    public void OnClickGotoEditDeck()
    {
        // Ignores the tap while the shared lock is held.
        if (!this.btnManager.GetUsedBtn())
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            this.arenaControl.GotoPage(PnlArenaControl.ARENA_PAGE_TYPE.EDIT_DECK);
        }

    }

    public void OnClickOpenSoulBurstDialog()
    {
        if (!this.btnManager.GetUsedBtn())
        {
            // Takes the lock before the dialog is created, so a second tap cannot open another
            // one. The dialog gets the same manager, so releasing the lock is left to it.
            this.btnManager.SetUsedBtn(true);
            // 特殊ポンの説明ダイアログの作成
            var ponDescDialogObj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Common/PnlSoulBurstDialog")) as GameObject;
            var ponDescDialog = ponDescDialogObj.GetComponent<PnlSoulBurstDescDialog>();
            ponDescDialog.Init(ponText, this.btnManager, SoundManager.Instance);

            // Parents the dialog to this panel, then resets its position and scale so it sits at
            // the panel's origin at unit size.
            ponDescDialogObj.transform.parent   = this.gameObject.transform;
            ponDescDialogObj.transform.localPosition = Vector3.zero;
            ponDescDialogObj.transform.localScale = Vector3.one;
        }

    }
}
