/*
 * Runs the shared header and footer menu shown over the menu pages: the currency labels, friend
 * request badge, return button and slide-out menu window. MenuManager forwards page and user data
 * into it, and NowPage lets each tab button skip a reload when that tab is already current. The
 * return button and the menu window both register handlers with AndroidBackButtonMgr, so the
 * device back key does the same as tapping them. Start creates the side panels and begins
 * InitOptionDialog, which assigns pnlMenuDialog only after two voice clips finish loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonMenuController : MonoBehaviour
{
	public enum Page
	{
		NONE,HOME,SOLO,BATTLE,DECK,FRIEND,SHOP
	};

	/// <summary>
	/// Largest count the badge shows. Above it the label stays at 9 and the plus marker appears, so
	/// 12 requests show as 9 plus the marker.
	/// </summary>
	private const int FRIEND_REQEST_LIMMIT	=	9;

	[SerializeField]
	private UILabel NeuroLabel;
	[SerializeField]
	private UILabel BitLabel;

	[SerializeField]
	private GameObject FriendReqest;
	[SerializeField]
	private UILabel FriendReqestNum;
	[SerializeField]
	private GameObject FriendReqestPlus;

	[SerializeField]
	private GameObject FriendBattleReqest;
	
	[SerializeField]
	private GameObject MobileInfoPrefab;
	[SerializeField]
	private Transform MobileInfoPosition;

	[SerializeField]
	private GameObject ReturnButton;
	[SerializeField]
	private UILabel ReturnButtonLabel;
	[SerializeField]
	private UISprite ReturnButtonSprite;

	/// <summary>
	/// Tab recorded as current. SetNowPage sets it from the loaded page, and CheckNowPage sets it
	/// when a tab is tapped.
	/// </summary>
	private Page NowPage;

	/// <summary>
	/// Callback for the return button, invoked by OnClickReturnButton on a tap or back key.
	/// HideReturnButton leaves it set.
	/// </summary>
	private System.Action	OnReturnEvent;

	private PnlNicoMenu	pnlNicoMenu;

	//メニューダイアログ表示用
	bool menuOpenFlg;
	/// <summary>
	/// Slides the menu window between menuClosePos and menuOpenPos; menuOpenFlg tracks which way it
	/// last moved.
	/// </summary>
	[SerializeField] TweenPosition	tweenMenuWindow;
	[SerializeField] GameObject	menuWindowcoverBg;
	private	Vector3	menuOpenPos;
	private	Vector3	menuClosePos;
	
	private	PnlMenuDialog		pnlMenuDialog;

	void Awake (){
		// Runs before Start, so labels and badges begin empty until SetUserData and the other
		// setters fill them.
		ClearUI();
	}

	void Start ()
	{
		// The mobile info prefab is placed under MobileInfoPosition and its transform reset there.
		GameObject mInfo	=	Instantiate(MobileInfoPrefab) as GameObject;
		mInfo.transform.SetParent(MobileInfoPosition);
		mInfo.transform.Reset();

		//ニコニコのパネルとパネルボタンの読み込み
		GameObject		PnlNicoPrefab	=	Resources.Load("Prefabs/SceneMenu/Common/PnlNicoMenu") as GameObject;
		pnlNicoMenu	=	NGUITools.AddChild(this.gameObject, PnlNicoPrefab).GetComponent<PnlNicoMenu>();
		pnlNicoMenu.Init();

		NicoNicoControl.LoadNicoPanel(transform.parent, "Prefabs/Niconico/NiconicoPanelNew");

		//×ボタンの位置
		menuOpenPos		=	new Vector3(tweenMenuWindow.transform.localPosition.x - 325,tweenMenuWindow.transform.localPosition.y,tweenMenuWindow.transform.localPosition.z);
		// The window's scene position is its closed position. The open position is 325 units
		// further left on x, so a window at x 100 opens at x -225.
		menuClosePos	=	tweenMenuWindow.transform.localPosition;

		TapScreenEffectManager self = TapScreenEffectManager.FindEffectManager();
		// The tap effect manager is optional, and the tap effect parent is set only when one is
		// found.
		if(self != null){
			self.SetScreenTapEffectParent();
		}
        StartCoroutine(InitOptionDialog());
	}
	private void ClearUI () {
		NeuroLabel.text = string.Empty;
		BitLabel.text = string.Empty;
		SetFriendReqestNum (0);
		SetFriendBattleReqest (false);
		// The return button stays hidden unless a callback was already set.
		if (OnReturnEvent == null) {
			ReturnButton.SetActive (false);
		}
	}

	public void OnClickHomeButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		// CheckNowPage also records HOME as current, so a second tap on the same tab only plays
		// the sound.
		if (CheckNowPage(Page.HOME)) return;

		PageManager.LoadPage(PageManager.Pages.MyPage,0.2f);
	}
    public void OnClickSoloButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        if (CheckNowPage(Page.SOLO)) return;
		PageManager.LoadPage(PageManager.Pages.SoloTop,0.2f);
    }
	
	public void OnClickBattleButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		UserData data = UserDataManager.Instance.GetUserData();
		// While the user data flags pre-maintenance, the battle page is not loaded. The
		// preMaintenanceMessage is shown in a one-button dialog instead, and because CheckNowPage
		// is skipped, NowPage is unchanged.
		if(!data.isPreMaintenance){
			if (CheckNowPage(Page.BATTLE)) return;
			PageManager.LoadPage(PageManager.Pages.BattleSelect,0.2f);
		}else{
			// The dialog manager is looked up among the children of the Singleton object, the same
			// place MenuManager.Awake finds it.
			GameObject		objSingleton		=	GameObject.Find ("Singleton");
			CommonDialogManager commonDialogManager =	objSingleton.GetComponentInChildren<CommonDialogManager>();
			CommonDialogData	data_			=	new CommonDialogData();
			data_.text = data.preMaintenanceMessage;
			data_.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			commonDialogManager.CreateCommonDialog(data_,AppConfig.DIALOG_TYPE.COMMON);
		}
	}
	
	public void OnClickDeckButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        if (CheckNowPage(Page.DECK)) return;

		LoadOldPage ("EditDeck");
	}
	
	public void OnClickFriendButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        if (CheckNowPage(Page.FRIEND)) return;

		LoadOldPage ("Friend");
	}
	
	public void OnClickShopButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        if (CheckNowPage(Page.SHOP)) return;

		LoadOldPage ("Shop");
	}
	public void OnClickMenuButton () {
		OnClickMenuDialog();
	}
	public void OnClickReturnButton () {
		// Ignored when the button is hidden or no callback is set, which also covers a back-key
		// press after HideReturnButton.
		if (ReturnButton.activeSelf && OnReturnEvent != null) {
			OnReturnEvent.Invoke ();
		}
	}
	public void OnClickItemButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		LoadOldPage ("ItemBox");
	}
	public void OnClickOptionButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);
		pnlMenuDialog.OpenOptionWindow();
	}
	public void OnClickNicoButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);
		pnlNicoMenu.OpenNicoDialog();
	}
    public void OnClickHelpButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
		LoadOldPage ("Help");
    }

    public void OnClickTitleButton () {
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false, 1f, false);
        LoadTransition.Load(
            "Login",
            0.2f,
            Color.black
        );
    }

	public void SetNowPage (Page page) {
		Debug.Log("CommonMenuに遷移先シーンの状態がセットされました:" + page);
		NowPage = page;
	}
	public void SetUserData (UserData data) {
		SetNeuroNum (data.neuroNum);
		SetBitNum (data.bitNum);
	}
	public void SetNeuroNum (int num) {
		// Groups thousands with the current culture's separator, so under an English culture
		// 1234567 shows as 1,234,567 and 0 shows as 0.
		NeuroLabel.text = string.Format("{0:#,##0}", num);
	}
	public void SetBitNum (int num) {
		BitLabel.text = string.Format("{0:#,##0}", num);
	}
	public void SetFriendReqestNum (int num) {
		// Zero or a negative count hides the badge, 1 to 9 shows the exact count, and 10 or more
		// shows 9 plus the marker.
		if ( num <= 0 ) {
			FriendReqest.SetActive(false);
		}else if ( num <= FRIEND_REQEST_LIMMIT ) {
			FriendReqest.SetActive(true);
			FriendReqestNum.text = num.ToString();
			FriendReqestPlus.SetActive(false);
		}else{
			FriendReqest.SetActive(true);
			FriendReqestNum.text = FRIEND_REQEST_LIMMIT.ToString();
			FriendReqestPlus.SetActive(true);
		}
	}
	public void SetFriendBattleReqest (bool enable) {
		FriendBattleReqest.SetActive(enable);
	}

	public void SetReturnButtonText (string text, System.Action callBack) {
		ReturnButton.SetActive(true);
		ReturnButtonLabel.gameObject.SetActive(true);
		// Label and sprite are exclusive. The text version shows the label and hides the sprite,
		// and SetReturnButtonSprite does the opposite.
		ReturnButtonSprite.gameObject.SetActive(false);
		ReturnButtonLabel.text = text;
		ReturnButtonLabel.MakePixelPerfect();
		SetReturnButton(callBack);
	}
	public void SetReturnButtonSprite (string spriteName, System.Action callBack) {
		ReturnButton.SetActive(true);
		ReturnButtonLabel.gameObject.SetActive(false);
		ReturnButtonSprite.gameObject.SetActive(true);
		ReturnButtonSprite.spriteName = spriteName;
		ReturnButtonSprite.MakePixelPerfect();
		SetReturnButton(callBack);
	}
	private void SetReturnButton (System.Action callBack) {
		OnReturnEvent = callBack;
		// The callback is stored even without a back-key manager. The push only lets the back key
		// reach OnClickReturnButton as well.
		if(AndroidBackButtonMgr.self != null){
			AndroidBackButtonMgr.self.Push(this,"OnClickReturnButton");
		}
	}
	public void HideReturnButton () {
		ReturnButton.SetActive(false);
	}

	private bool CheckNowPage (Page page) {
		// Returns true when page is already current. Otherwise it records page as current and
		// returns false, so callers load only on false.
		if ( NowPage == page ) {
			return true;
		}
		NowPage = page;
		return false;
	}

	public static CommonMenuController FindCommonMenuController() {
		// Looks up the object named CommonMenu and returns null when it does not exist.
		var obj = GameObject.Find("CommonMenu");
		if (obj != null) {
			return obj.GetComponent<CommonMenuController>();
		}else{
			return null;
		}
	}

	/// <summary>
	/// Loads the Menu scene with the named page, passing 0.2f and black as every transition in
	/// these files does.
	/// </summary>
	private void LoadOldPage (string pageName) {
        LoadTransition.Load(
            "Menu",
            pageName,
            0.2f,
            Color.black
        );
	}

	public void OnClickMenuDialog(){
		// Toggles on menuOpenFlg. Closing pops the back-key entry pushed on open, so the back key
		// and the menu button both close the window.
		if(menuOpenFlg){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
			menuOpenFlg = false;
			tweenMenuWindow.from	=	menuOpenPos;
			tweenMenuWindow.to		=	menuClosePos;

			tweenMenuWindow.enabled = true;
			tweenMenuWindow.ResetToBeginning();
			menuWindowcoverBg.SetActive(false);
		}else{
			AndroidBackButtonMgr.self.Push(this,"OnClickMenuDialog");
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN, false, 1f, false);
			menuOpenFlg = true;
			tweenMenuWindow.gameObject.SetActive(true);
			tweenMenuWindow.from	=	menuClosePos;
			tweenMenuWindow.to		=	menuOpenPos;

			tweenMenuWindow.enabled = true;
			tweenMenuWindow.ResetToBeginning();
			// The window is moved to the closed position at once, so the slide starts there even
			// if the previous close tween had not finished.
			tweenMenuWindow.transform.localPosition = menuClosePos;
			menuWindowcoverBg.SetActive(true);
		}
	}
	private IEnumerator InitOptionDialog(){

		AudioClip	voiceClip	=	null;
		string	assetName	=	"500069";
		// The two clips load one after the other. Each callback stores its clip in a local, and
		// the dialog below is built only after both yields return.
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
			AssetBundleNameConverter.GetAssetName(assetName,
												AssetBundleNameConverter.ASSETTYPE.VOICE,
												AssetBundleNameConverter.VOICE.ATTACK),
			(asset) => {
				voiceClip	=	asset;
			},true);

		AudioClip	naviVClip	=	null;
		 assetName	=	"v_n02_59_3";
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
			AssetBundleNameConverter.GetAssetName(assetName,AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE),
			(asset) => {
				naviVClip	=	asset;
			},true);

		GameObject res_ = Resources.Load("Prefabs/SceneMenu/Common/PnlMenuDialog") as GameObject;
		// This is the only place pnlMenuDialog is assigned, which OnClickOptionButton uses.
		pnlMenuDialog = NGUITools.AddChild(this.gameObject, res_).GetComponent<PnlMenuDialog>();
		pnlMenuDialog.Init(
			UserDataManager.Instance.GetUserData(),
			voiceClip,
			naviVClip,
			() => {
				LoadOldPage("PayHistory");
			},
			() => {
				LoadOldPage("CardHistory");
			}
		);
	}
}
