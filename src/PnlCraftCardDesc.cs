/*
 * Runs the card detail dialog of the deck editor card list. Opening it loads the chosen card's
 * texture, its optional summon voice and its labels, then sets the create and break buttons from
 * the card's counts and the user's bits. Create and break go through confirmation dialogs into the
 * parent control; StartCraftEffect and StartDustEffect play the effects, and both effects report
 * back through FinishedCraftDustEffect. The button manager's used flag serves as a shared lock
 * that most handlers check first. Sliding moves through cardList by card ID and crosses pages
 * through PnlCardList, and SetCard resumes loading after a page change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;



/// <summary>
/// PnlCraftCardDesc
/// </summary>
public class PnlCraftCardDesc : MonoBehaviour
{
	/// <summary>
	/// Direction for slideNextCard: LEFT steps to the next card and RIGHT to the previous one; NONE
	/// plays no slide animation but steps back like RIGHT.
	/// </summary>
	public enum SLIDE_TYPE {
		NONE,
		RIGHT,
		LEFT,
	}

	/// <summary>
	/// Records whether the last confirmed action was a create or a break, so
	/// FinishedCraftDustEffect knows whether to close the dialog.
	/// </summary>
	private enum USE_MODE {
		CRATE,
		BREAK,
	}

	PnlCraftCardDesc.USE_MODE useMode;

	[SerializeField] private GameObject descCardDialog;			//むずかしい説明用のダイアログオブジェクト
	[SerializeField] private TweenAlpha tweenDialog;			//説明ダイアログオブジェクトのTweenAlpha

	[SerializeField] private GameObject craftBtnCoverObj;		//クリエイトボタンカバーオブジェクト
	[SerializeField] private GameObject dustBtnCoverObj;		//ブレイクボタンカバーオブジェクト
	[SerializeField] private GameObject voiceBtnCoverObj;		//ボイスボタンカバーオブジェクト
	[SerializeField] private GameObject bgmBtnCoverObj;			//BGMボタンカバーオブジェクト

	[SerializeField] private UIButton btnVoice;					//ボイスボタン
	[SerializeField] private UIButton btnBgm;					//BGMボタン

	[SerializeField] private UILabel lblCardNum;				//カードの所持数
	[SerializeField] private UILabel lblUserBitNum;				//ユーザー所持ビット

	[SerializeField] private UILabel lblCraftBitNum;			//クリエイトビット数
	[SerializeField] private UILabel lblDustBitNum;				//ブレイクビット数
	[SerializeField] private UILabel lblDustCardNum;			//ブレイクカード数

	[SerializeField] private UILabel lblVoiceName;				//ボイス名
	[SerializeField] private UILabel lblGraphicName;			//作画名
	[SerializeField] private UILabel lblFlavorText;				//フレーバーテキスト
	[SerializeField] private UILabel lblKeywordText;			//キーワードテキスト
	[SerializeField] private UILabel lblBgmName;				//BGM名

	[SerializeField] private GameObject wgtCraftBtn;			//CraftButton
	[SerializeField] private GameObject wgtDustBtn;				//DustButton

	[SerializeField] private GameObject lblNotCraftDust;		//ブレイク・クリエイト不能点灯オブジェクト
	[SerializeField] private GameObject lblNotCraft;			//クリエイト不能点灯オブジェクト
	[SerializeField] private UILabel lblBtnCraftText;			//クリエイトボタンのテキスト
	[SerializeField] private UILabel lblBtnDustText;			//ブレイクボタンのテキスト

	/// <summary>
	/// Shown from StartCraft or DustStart and hidden again in FinishedCraftDustEffect, so it covers
	/// the dialog while an effect runs.
	/// </summary>
	[SerializeField] private GameObject dialogCavar;			//制御用カバー

	private PnlEditDeckControl control;							//PnlEditDeckControl
	private BtnManager btnManager;								//ボタンマネージャ
	private AudioClip seClip;                                   //カード描画効果クリップ

	/// <summary>
	/// Set only in LoadPlayBgm from the track playing before a card BGM preview; until a preview
	/// starts it is still null when slide, close and break pass it to PlayBGM.
	/// </summary>
	private AudioClip defaultBgmClip;							//現在プレイしてるBGM
	private AudioClip [] cardBgmClip;							//カードのBGMクリップ
	private AudioClip voiceClip;								//カードのボイスクリップ
	/// <summary>
	/// Read when the dialog opens; StopCardVoice restores the BGM volume to it after the voice
	/// ducking.
	/// </summary>
	private float beforeBgmVol;									//BGM初期音量

	private PnlDescCard pnlDescCard;							//PnlDescCard
	private UISprite sprVoiceBtn;								//sprVoiceBtn
	private UISprite sprKeyWordBg;								//sprKeyWordBg

	private List<GameObject> cardList;							//カードリスト
	private PnlCardList pnlCardListPage;						//PnlCardList

	private bool openDescFlg = false;							//詳細ダイアログ表示中フラグ
	private bool cardLostFlg = false;							//カードロストフラグ

	private GameObject selectCard;								//選択カード
	private CraftCardData cardData;								//カードのデータ
	/// <summary>
	/// Number of copies to break, kept from 1 up to cardData.dustNum by the plus and minus
	/// handlers; reset to 1 on every card load and after every effect.
	/// </summary>
	private int	dustNum;										//ブレイク実行数
	/// <summary>
	/// Index in cardList of the shown card while sliding; the value -1 left after stepping back to
	/// a previous page tells SetCard to pick that page's last active card.
	/// </summary>
	private int slideCardCnt;									//選択カードリストカウンター

	void Awake()
	{

		descCardDialog.SetActive(false);
		// The loading overlay stays on layer 23 while this dialog exists, and OnDestroy puts it
		// back on layer 5.
		PnlLoadingShort.self.gameObject.layer = 23;
	}

	void Start()
	{

	}

	/// <summary>
	/// OnDestroy.
	/// </summary>
	void OnDestroy()
	{
		// The loading panel may already be destroyed at teardown, so Unity's object bool check
		// guards the layer reset.
		if (PnlLoadingShort.self)
		{
			PnlLoadingShort.self.gameObject.layer = 5;
		}
		voiceClip = null;
		if (cardBgmClip != null) {
			Array.Clear(cardBgmClip,0, cardBgmClip.Length);
			cardBgmClip = null;
		}
		defaultBgmClip = null;
		seClip = null;
	}

	/// <summary>
	/// カードの説明ダイアログを開く.
	/// </summary>
	/// <param name="select_card">選択カード.</param>
	public void OpenCardDescDialog(GameObject select_card)
	{
		openDescFlg = true;
		// The control, the button manager and the voice sprite are resolved here, so every other
		// handler depends on this method having run first.
		control = GetComponentInParent<PnlEditDeckControl>();
		btnManager = control.GetBtnManager();
		sprVoiceBtn = btnVoice.GetComponent<UISprite>();

		beforeBgmVol = SoundManager.Instance.bgmVol;

		// Registers the close handler for the back button; it is popped again on close or after a
		// break.
		AndroidBackButtonMgr.self.Push(this, "OnClickCloseDescCardDialog");

		this.gameObject.SetActive(true);
		cardList = GetComponentInParent<PnlCardList>().GetCardList();
		pnlCardListPage = GetComponentInParent<PnlCardList>();
		//ユーザー所持ビット表示
		this.lblUserBitNum.text = string.Format("{0:#,##0}", control.m_PageBaseMenuControl.GetUserData().bitNum);

		// Each shown card gets a fresh PnlDescCard instance under the dialog; slideNextCard builds
		// one the same way.
		GameObject descCard = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/PnlDescCard")) as GameObject;
		descCard.transform.parent = descCardDialog.transform ;
		descCard.transform.localPosition = Vector3.zero;
		descCard.transform.transform.localScale = Vector3.one;
		pnlDescCard = descCard.GetComponent<PnlDescCard>();
		pnlDescCard.Init(control);
		descCard = null;

		// The remaining setup is asynchronous, and the dialog object becomes visible only when
		// LoadSelectCard reaches its end.
		StartCoroutine(LoadSelectCard(select_card));
	}

	/// <summary>
	/// カード情報ロード.
	/// </summary>
	/// <returns>The select card.</returns>
	/// <param name="select_card">Select card.</param>
	IEnumerator LoadSelectCard(GameObject select_card) {

		//選択カードオブジェクト
		selectCard = select_card;

		//カードデータ
		cardData = new CraftCardData ();
		// The new instance is replaced at once by the widget's craftCardData, which is the data
		// all the later label and button logic reads.
		cardData = selectCard.GetComponent<WgtCraftCard>().craftCardData;

		// Drops the BGM clips cached for the previous card so that LoadPlayBgm loads the clips of
		// this card.
		if (cardBgmClip != null && 0 < cardBgmClip.Length) {
			Array.Clear(cardBgmClip, 0, cardBgmClip.Length);
			cardBgmClip = null;
		}

		//BGMありならボタン表示
		if(0 < cardData.bgmAssetName.Length){
			// The sprite is reset to the play state because a preview on the previous card may
			// have left it in the stop state.
			btnBgm.gameObject.SetActive(true);
			btnBgm.GetComponent<UISprite>().spriteName = "button_bgm_01";
			btnBgm.normalSprite = "button_bgm_01";
			lblBgmName.text = cardData.bgmName;
		}else{
			btnBgm.gameObject.SetActive(false);
		}

		//ブレイクカードカウント初期値1
		dustNum = 1;
		// With dustNum at 1, the break bit label below shows the bits for a single copy, which
		// matches this counter.
		lblDustCardNum.text = dustNum.ToString();

		//カード所持数
		lblCardNum.text = string.Format("{0:#,##0}", cardData.cardNum);
		//クリエイトビット数
		lblCraftBitNum.text = "-" + string.Format("{0:#,##0}", cardData.createBitNum);
		//ブレイクビット数
		lblDustBitNum.text = "+" + string.Format("{0:#,##0}", cardData.dustBitNum);

		//ボイス名
		lblVoiceName.text = cardData.voiceName;

		//作画名
		lblGraphicName.text = cardData.graphicName;

		//フレーバーテキスト
		lblFlavorText.text = cardData.flavorText;

		//キーワードテキスト
		lblKeywordText.text = cardData.keywordText;
		//カードテクスチャ
		string assetName = cardData.cardID.ToString();
		// Waits until the large battle-size card texture has loaded from the asset bundle; the
		// callback hands it to the panel.
		yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture> (AssetBundleNameConverter.GetAssetName (assetName, AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.L, AssetBundleNameConverter.PLACE.BATTLE),
			(Texture texture) => {
				this.pnlDescCard.SetCardTex(texture);
			},
			false
		);

		// An unowned card that needs no creation is shown under the panel's cover.
		if (cardData.notCrateFlg && cardData.cardNum == 0) {
			pnlDescCard.SetCardCavarActive(true);
		}

		// Requires pnlDescCard and cardData to be set, which is why it runs after the texture
		// load.
		UpdateCardStatus();

		voiceClip = null;

		//ボイスがある場合はロード
		if (cardData.voiceName != "-") {
			// A voice name of "-" means the card has no voice. Cards with a back side load their
			// voice under usID, reusing assetName, which otherwise still holds the card ID.
			if (cardData.underSideFlg) {
				assetName = cardData.usID.ToString();
			}
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip> (AssetBundleNameConverter.GetAssetName (assetName, AssetBundleNameConverter.ASSETTYPE.VOICE, AssetBundleNameConverter.VOICE.SUMMON), 
				(AudioClip asset) => {
					voiceClip = asset;
				},
				true
			);
			// Sprite "_01" is the ready state that OnClickPlayVoice checks for, so the "_03" state
			// set for voiceless cards makes the button do nothing.
			sprVoiceBtn.spriteName = "button_voice_01";
			btnVoice.normalSprite = "button_voice_01";
		} else {
			sprVoiceBtn.spriteName = "button_voice_03";
			btnVoice.normalSprite = "button_voice_03";
		}

		descCardDialog.SetActive(true);
		//キーワードバー

		if (this.sprKeyWordBg == null) {
			this.sprKeyWordBg = this.lblKeywordText.GetComponentInParent<UISprite> ();
		}

		// An empty keyword hides its background; otherwise the scroll view is reset so the text
		// starts at the top.
		if (this.lblKeywordText.text.Length == 0) {
			this.sprKeyWordBg.gameObject.SetActive (false);
		} else {
			this.sprKeyWordBg.gameObject.SetActive (true);
			this.lblKeywordText.GetComponentInParent<UIScrollView> ().ResetPosition ();
		}
		// Releases the button lock, which SetCard sets before it starts a load; from this point
		// the card counts as fully loaded.
		btnManager.SetUsedBtn (false);

		PnlLoadingShort.self.LoadEnd();
		yield return null;
	}

	public void OnClickCreate()
	{
		if (!btnManager.GetUsedBtn()) {
			btnManager.SetUsedBtn (true);
			// Example: with 500 bits and a cost of 800, only the error dialog appears and no
			// create happens.
			if (control.userData.bitNum < cardData.createBitNum) {
				//ビットが足りませんダイアログ
				CommonDialogData data = new CommonDialogData();
				data.title ="エラー";
				data.text = "所持ビットが足りていません。";
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;

				GameObject commonDialog = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
				commonDialog.layer = 23;
			} else {
				//クリエイト実行ダイアログ判断付
				CommonDialogData data = new CommonDialogData();
				data.title ="確認";
				data.text ="「" + cardData.cardName + "」\nをクリエイトします。";
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
				// Confirming runs StartCraft; the button lock stays set while the dialog is open.
				data.okCallback = StartCraft;

				GameObject commonDialog = control.GetCommonDialogManager().CreateCommonDialog (data, AppConfig.DIALOG_TYPE.COMMON);
				commonDialog.layer = 23;
			}
		}
	}

	/// <summary>
	///クリエイト開始
	/// </summary>
	private void StartCraft(){
		// The mode is set before CreateCard so that FinishedCraftDustEffect keeps the dialog open
		// after a create.
		useMode = USE_MODE.CRATE;
		control.CreateCard(cardData.cardID.ToString());
		dialogCavar.SetActive(true);
	}

	/// <summary>
	/// スタートクリエイトエフェクト.
	/// </summary>
	public void StartCraftEffect()
	{
		// Re-reads the card data, adds one copy to the widget's count, and refreshes the buttons
		// before the effect plays.
		cardData = selectCard.GetComponent<WgtCraftCard>().craftCardData;
		selectCard.GetComponent<WgtCraftCard>().SetCardNum(1);
		UpdateCardStatus();
		GameObject craftObj;

		// rareNum 104, 103 and 102 each pick their own effect prefab and open sound; any other
		// value uses the default create prefab and sound.
		if (cardData.rareNum == 104) {
			//エフェクトオブジェクト
			craftObj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_GC") as GameObject;
			//エフェクト用SE
			seClip = SoundManager.Instance.GetSeClip (SoundConfig.SE_Type.CARD_OPEN_GC);
		} else if (cardData.rareNum == 103) {
			//エフェクトオブジェクト
			craftObj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_SR") as GameObject;
			//エフェクト用SE
			seClip = SoundManager.Instance.GetSeClip (SoundConfig.SE_Type.CARD_OPEN_SR);
		} else if (cardData.rareNum == 102) {
			//エフェクトオブジェクト
			craftObj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_R") as GameObject;
			//エフェクト用SE
			seClip = SoundManager.Instance.GetSeClip (SoundConfig.SE_Type.CARD_OPEN_R);
		} else {
			//エフェクトオブジェクト
			craftObj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft") as GameObject;
			//エフェクト用SE
			seClip = SoundManager.Instance.GetSeClip (SoundConfig.SE_Type.CREATE);
		}
		GameObject craftEffectObj = (GameObject)Instantiate(craftObj);
		craftEffectObj.transform.parent = this.gameObject.gameObject.transform;
		craftEffectObj.transform.localPosition = Vector3.zero;
		craftEffectObj.transform.localScale = Vector3.one;
		// The effect receives the shared finish callback and UpdateCardStatus, together with the
		// sound manager, the chosen sound, the loaded voice clip and the rarity.
		craftEffectObj.GetComponent<CraftEffectCard>().Init(new CraftEffectCard.onFinishedEffect(FinishedCraftDustEffect), UpdateCardStatus, SoundManager.Instance, seClip, voiceClip, cardData.rareNum);

		ParticleSystem[] craftParticle = craftEffectObj.GetComponentsInChildren<ParticleSystem>();
		// Particle sizes are scaled by 320 divided by the root's pixel size adjustment; for
		// example, an adjustment of 2 gives a factor of 160.
		float adjustment = 320.0f/pnlDescCard.GetComponent<UIPanel>().root.GetPixelSizeAdjustment(1);
		for (int i = 0;i < craftParticle.Length;i ++) {
			craftParticle[i].startSize *= adjustment;
		}

		pnlDescCard.CreateMove (cardData.rareNum);

		//クリエイトビットを減らして表示
		lblCardNum.text = string.Format("{0:#,##0}", cardData.cardNum);
		//ユーザー所持ビット
		//既得しているカードを再クリエイトした場合,userに反映されないのでcontrolから
		lblUserBitNum.text = string.Format("{0:#,##0}", control.userData.bitNum);
	}

	/// <summary>
	/// ブレイクする.
	/// </summary>
	public void OnClickDust()
	{
		if (!btnManager.GetUsedBtn()) {
			// Nothing happens unless at least one copy can be broken, and in that case the lock is
			// not taken either.
			if(0 < cardData.dustNum){
				btnManager.SetUsedBtn(true);
				// The number of breakable copies that no deck uses. Example: 5 breakable with 2 in
				// decks gives 3, so breaking up to 3 copies takes the first branch and breaking 4
				// shows the deck warning.
				int UseDeckNum = cardData.dustNum - cardData.useDeckCardNum;

				if (dustNum <= UseDeckNum) {
					// Counts the copies left after the break and compares them with the create
					// limit, which is 1 for rarity 104 and 3 otherwise. Example: owning 4 of a
					// rarity 102 card and breaking 2 leaves 2, which is below 3, so the dialog
					// shows "4枚→2枚"; breaking 1 leaves 3, so the break starts without asking.
					int deckCheckNum = cardData.cardNum - dustNum;
					int	kihonNum = 0;

					if (cardData.rareNum == 104) {
						kihonNum = 1;
					} else {
						kihonNum = 3;
					}
					//確認ダイアログ
					if (deckCheckNum < kihonNum) {
						CommonDialogData data = new CommonDialogData();
						data.title ="確認";
						data.text ="「" + cardData.cardName +"」\nをブレイクします。\n\n";
						data.text += cardData.cardNum + "枚→" + deckCheckNum + "枚";
						data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
						data.okCallback = DustStart;

						GameObject commonDialog = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
						commonDialog.layer = 23;
					} else {
						DustStart();
					}
				} else {
					//確認ダイアログ
					CommonDialogData data = new CommonDialogData();
					data.title ="注意";
					data.text ="デッキに使用されているカードがあります。\n";
					data.text += "カードをブレイクしますか？";
					data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
					data.okCallback = DustStart;

					GameObject commonDialog = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
					commonDialog.layer = 23;
				}
			}
		}
	}

	/// <summary>
	/// Lowers the widget's count by dustNum before calling the control. cardLostFlg is set when the
	/// view mode is 0 and cardData.cardNum reads 0 after that change.
	/// </summary>
	private void DustStart(){
		dialogCavar.SetActive(true);
		useMode = USE_MODE.BREAK;
		//クリエイトビットを減らして表示
		selectCard.GetComponent<WgtCraftCard>().SetCardNum(-dustNum);
		if (control.GetViewMode () == 0 && cardData.cardNum == 0) {
			cardLostFlg = true;
		}
		control.DustStart(cardData.cardID, dustNum);
	}

	/// <summary>
	/// スタートブレイクエフェクト.
	/// </summary>
	public void StartDustEffect()
	{
		//ブレイク用効果音
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.BREAK, false, 1f, false);

		// Built the same way as the create effect, but with the break prefab and DustEffectCard,
		// and without a voice or rarity.
		GameObject craftObj = Resources.Load("Prefabs/SceneMenu/EditDeck/break") as GameObject;
		GameObject craftEffectObj = (GameObject)Instantiate(craftObj);
		craftEffectObj.transform.parent = this.gameObject.gameObject.transform;
		craftEffectObj.transform.localPosition = Vector3.zero;
		craftEffectObj.transform.localScale = Vector3.one;
		craftEffectObj.GetComponent<DustEffectCard>().Init(new DustEffectCard.onFinishedEffect(FinishedCraftDustEffect),UpdateCardStatus);
		ParticleSystem[] craftParticle = craftEffectObj.GetComponentsInChildren<ParticleSystem>() != null ? craftEffectObj.GetComponentsInChildren<ParticleSystem>() : null;
		// Same particle scaling as in StartCraftEffect.
		float adjustment = 320.0f/pnlDescCard.GetComponent<UIPanel>().root.GetPixelSizeAdjustment(1);
		for (int i = 0;i < craftParticle.Length;i ++) {
			craftParticle[i].startSize *= adjustment;
		}
		//ブレイクビットを増やして表示
		lblCardNum.text = string.Format("{0:#,##0}", cardData.cardNum);
		//ユーザー所持ビット
		//既得しているカードを再クリエイトした場合,userに反映されないのでcontrolから
		lblUserBitNum.text = string.Format("{0:#,##0}", control.userData.bitNum);
	}


	/// <summary>
	/// Shared finish callback for both effects. After a break it pops the back handler, restores
	/// the BGM and destroys this dialog; Unity defers the Destroy to the end of the frame, so the
	/// card list updates below still run.
	/// </summary>
	private void FinishedCraftDustEffect(){

		dialogCavar.SetActive(false);

		//ブレイクカウントを初期値に戻す
		dustNum = 1;
		lblDustCardNum.text = dustNum.ToString();

		//ブレイクエンドなら説明ダイアログを閉じる
		if (useMode == USE_MODE.BREAK) {

			AndroidBackButtonMgr.self.Pop();

			SoundManager.Instance.PlayBGM(defaultBgmClip, -1f, 1f, 0f);

			this.pnlDescCard = null;
			Destroy (this.gameObject);
		}

		//カード状態
		for (int cnt = 0; cnt < this.cardList.Count; cnt++) {
			WgtCraftCard craftScript = cardList[cnt].GetComponent<WgtCraftCard> ();
			if (craftScript.craftCardData.cardNum == 0) {
				craftScript.SetCardCover (true);
			}
		}
		// When the shown card was lost, the list offset is set, all cards are turned face down and
		// the control moves the page; in that case the button lock is not released here.
		if (cardLostFlg) {
			pnlCardListPage.SetEditDeckOffsetID();
			for (int i = 0; i < cardList.Count; i++) {
				cardList [i].GetComponent<WgtCraftCard> ().SetTurnCard (WgtCraftCard.TURN_TYPE.REVERSE);
			}
			control.GotoPageMove(cardLostFlg);
			cardLostFlg = false;
		}else{
			btnManager.SetUsedBtn (false);
		}
	}

	/// <summary>
	/// カード状態アップデート
	/// </summary>
	private void UpdateCardStatus(){

		// Every button and cover is turned off first and then switched on by the rules below, so
		// the method can run again after any count change.
		this.wgtCraftBtn.SetActive(false);
		this.wgtDustBtn.SetActive(false);
		this.dustBtnCoverObj.SetActive(false);
		this.craftBtnCoverObj.SetActive(false);
		this.voiceBtnCoverObj.SetActive(false);
		this.bgmBtnCoverObj.SetActive(false);
		lblNotCraftDust.SetActive(false);
		lblNotCraft.SetActive(false);
		this.pnlDescCard.SetCardAlpha (1.0f);
		// Rarity 100 cards show neither button, only the notice, with the voice and BGM covers
		// shown while the card is unowned.
		if (this.cardData.rareNum == 100) {
			//ブレイク・クリエイト不能カード
			this.lblNotCraftDust.SetActive(true);

			if (cardData.cardNum == 0) {
				voiceBtnCoverObj.SetActive(true);
				bgmBtnCoverObj.SetActive(true);
				voiceBtnCoverObj.SetActive(true);
			}

		} else {

			//BREAK可能状態判定
			if (0 < cardData.dustNum) {
				this.lblBtnDustText.text = "ブレイク";
			} else {
				this.lblBtnDustText.text = "ブレイク不可";
				this.dustBtnCoverObj.SetActive(true);
			}

			//CREATE可能状態判定
			int	createNum = 0;
			// The create limit is 1 copy for rarity 104 and 3 otherwise. Example: owning 2 of a
			// rarity 102 card with enough bits allows a create; owning 3 shows the cover.
			if (cardData.rareNum == 104) {
				createNum = 1;
			} else {
				createNum = 3;
			}
			if(cardData.cardNum < createNum && cardData.createBitNum <= control.userData.bitNum){
				this.lblBtnCraftText.text = "クリエイト";
			}else{
				this.lblBtnCraftText.text = "クリエイト不可";
				this.craftBtnCoverObj.SetActive(true);
			}

			//クリエイトの必要無いカード
			if (cardData.notCrateFlg) {
				this.lblNotCraft.SetActive(true);

				if (cardData.voiceName != "-" && cardData.cardNum == 0) {
					voiceBtnCoverObj.SetActive(true);
					bgmBtnCoverObj.SetActive(true);
				}
			} else {

				this.wgtCraftBtn.SetActive(true);
				//ボイスなし・未所得
				//BGMなし・未所得
				if (cardData.voiceName != "-" && cardData.cardNum == 0) {
					voiceBtnCoverObj.SetActive(true);
					bgmBtnCoverObj.SetActive(true);
				}
				// An unowned creatable card is drawn at half alpha.
				if(cardData.cardNum == 0){
					this.pnlDescCard.SetCardAlpha (0.5f);
				}

			}
			// The break button is shown for every card that is not rarity 100; its cover shows
			// whether a break is possible.
			this.wgtDustBtn.SetActive(true);
		}

		//裏面あり
		if (cardData.underSideFlg) {
			if(0 < cardData.cardNum){
				pnlDescCard.SetUsEffect(true);
			}else{
				pnlDescCard.SetUsEffect(false);
			}
		}
	}

	/// <summary>
	/// カード選択リストのスライド.
	/// </summary>
	/// <param name="slide_type">Slide type.</param>
	public void slideNextCard(SLIDE_TYPE slide_type)
	{
		// Restores the BGM and stops the voice, then builds a new panel for the next card.
		SoundManager.Instance.PlayBGM(defaultBgmClip, -1f, 1f, 0f);

		StopCardVoice();

		GameObject descCard = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/PnlDescCard")) as GameObject;
		descCard.transform.parent = descCardDialog.transform ;
		descCard.transform.localPosition = Vector3.zero;
		descCard.transform.transform.localScale = Vector3.one;
		pnlDescCard = descCard.GetComponent<PnlDescCard>();
		pnlDescCard.Init(control);
		descCard = null;

		//スライド効果演出演出
		switch(slide_type){
		// RIGHT plays SlideIn_Left and LEFT plays SlideIn_Right.
		case SLIDE_TYPE.RIGHT:
			//右移動
			pnlDescCard.SlideIn_Left();
			break;
		case SLIDE_TYPE.LEFT:
			//左移動
			pnlDescCard.SlideIn_Right();
			break;
		}
		// Fades the dialog to 0.3; StartTweenDialog fades it back to 1, and closing requires an
		// alpha of exactly 1.
		tweenDialog.from = 1.0f;
		tweenDialog.to = 0.3f;
		tweenDialog.enabled = true;
		tweenDialog.ResetToBeginning();


		slideCardCnt = 0;
		WgtCraftCard cardScript;
		// Finds the shown card's index by card ID; if no card matches, the index ends at
		// cardList.Count.
		while(slideCardCnt < cardList.Count){
			cardScript = cardList[slideCardCnt].GetComponent<WgtCraftCard>();
			if(this.cardData.cardID == cardScript.craftCardData.cardID){
				break;
			}
			slideCardCnt++;
		}

		//タブの表示数分回す
		if(slide_type == SLIDE_TYPE.LEFT){
			//一枚進める
			slideCardCnt++;
			// Stepping past the end or into an inactive slot wraps the index to 0. Example: with 5
			// of 8 slots active, index 4 steps to inactive slot 5 and wraps. With more than one
			// page it turns to the next page and returns, leaving SetCard to load its first card.
			if(slideCardCnt == cardList.Count || !cardList[slideCardCnt].activeSelf){
				slideCardCnt = 0;
				btnManager.SetUsedBtn (false);
				//次ページ送り
				if(GetComponentInParent<PnlCardList>().GetMaxPageNum() != 1){
					GetComponentInParent<PnlCardList>().OnClickNextPage();
					return;
				}
			}
		}else{
			//一枚戻す
			slideCardCnt--;
			// Stepping back from the first card leaves -1. With more than one page it turns to the
			// previous page and returns; with one page it counts the active slots from -1, so 5
			// active cards give index 4, the last one.
			if(slideCardCnt == -1){
				btnManager.SetUsedBtn (false);
				//前ページ送り
				if(GetComponentInParent<PnlCardList>().GetMaxPageNum() != 1){
					GetComponentInParent<PnlCardList>().OnClickPrevPage();
					return;
				}
				//現状ページの一番右側
				for(int cnt = 0; cnt < cardList.Count; cnt++){
					if(cardList[cnt].activeSelf){
						slideCardCnt++;
					}
				}
			}
		}
		cardScript = null;
		// Loads the card at the index reached above.
		cardScript = cardList[slideCardCnt].GetComponent<WgtCraftCard>();
		cardData = null;
		cardData = new CraftCardData ();
		cardData = cardScript.craftCardData;
		StartCoroutine(LoadSelectCard(cardList[slideCardCnt]));
	}

	/// <summary>
	/// セットカード.
	/// </summary>
	public void SetCard(){
		// Runs only while a panel is shown; it sets the lock, and LoadSelectCard releases it.
		if (pnlDescCard != null) {
			btnManager.SetUsedBtn (true);
			//ページ切り替え時の対応
			if (slideCardCnt == -1) {
				slideCardCnt = 0;
				while (slideCardCnt < cardList.Count) {
					if (!cardList[slideCardCnt].activeSelf) {
						slideCardCnt--;
						break;
					}
					slideCardCnt++;
				}
			}
			// Clamps the index into the list; after a forward page turn it is already 0, which
			// loads the first card.
			if (slideCardCnt < 0) {
				slideCardCnt = 0;
			}
			if (slideCardCnt == cardList.Count) {
				slideCardCnt = cardList.Count - 1;
			}
			StartCoroutine(LoadSelectCard(cardList[slideCardCnt]));
		}
	}

	/// <summary>
	/// ダイアログのTweenAlphaのスタート.
	/// </summary>
	public void StartTweenDialog(){
		// Fades from the current alpha back to full, undoing the 0.3 fade of a slide.
		tweenDialog.from = tweenDialog.GetComponent<UIWidget>().alpha;
		tweenDialog.to = 1.0f;
		tweenDialog.enabled = true;
		tweenDialog.ResetToBeginning();
	}

	/// <summary>
	/// ブレイクプラス
	/// </summary>
	public void OnClickDustPlus()
	{
		if (!btnManager.GetUsedBtn()) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);
			// Capped at the card's breakable count. Example: 50 bits per copy and a count of 3
			// show "+150".
			dustNum += 1;
			if (cardData.dustNum <= dustNum) {
				dustNum = cardData.dustNum;
			}
			//ブレイクビット
			int dustBitNum = cardData.dustBitNum * dustNum;
			lblDustBitNum.text = "+" + string.Format("{0:#,##0}", dustBitNum);
			lblDustCardNum.text = dustNum.ToString();
		}
	}
	/// <summary>
	/// ブレイクマイナス
	/// </summary>
	public void OnClickDustMinus()
	{
		if (!btnManager.GetUsedBtn()) {
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1f, false);
			dustNum -= 1;
			// The count never drops below 1.
			if (dustNum < 1) {
				dustNum = 1;
			}

			//ブレイクビット
			int dustBitNum = cardData.dustBitNum * dustNum;
			lblDustBitNum.text = "+" + string.Format("{0:#,##0}", dustBitNum);
			lblDustCardNum.text = dustNum.ToString();
		}
	}

	/// <summary>
	/// カード説明ダイアログ消去.
	/// </summary>
	public bool GetOpenDescFlg()
	{
		// True from OpenCardDescDialog until the dialog is closed.
		return openDescFlg;
	}

	public void OnClickCloseDescCardDialog()
	{
		// Closes only when the lock is free and the dialog is fully faded in, so a close during a
		// slide fade is ignored.
		if (!btnManager.GetUsedBtn() && tweenDialog.GetComponent<UIWidget>().alpha == 1.0f) {

			AndroidBackButtonMgr.self.Pop();

			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE, false, 1f, false);
			// Destroys the shown panel, restores the BGM, stops the voice and clears the card
			// references before this object is destroyed.
			Destroy(pnlDescCard.gameObject);

			SoundManager.Instance.PlayBGM(defaultBgmClip, -1f, 1f, 0f);
			StopCardVoice();

			pnlDescCard = null;
			cardData = null;
			if (cardBgmClip != null) {
				Array.Clear(cardBgmClip,0, cardBgmClip.Length);
				cardBgmClip = null;
			}
			voiceClip = null;

			openDescFlg = false;
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// ボイスを再生.
	/// </summary>
	public void OnClickPlayVoice()
	{
		// Plays only when the card has a voice and the button is in the ready state "_01". The
		// button switches to "_02" while playing, and the BGM is turned down to at most 0.4.
		if (!btnManager.GetUsedBtn () && cardData.voiceName != "-" && sprVoiceBtn.spriteName == "button_voice_01") {
			SoundManager.Instance.PlayVOICE(voiceClip, true);
			if (0.4f < SoundManager.Instance.bgmVol) {
				SoundManager.Instance.SetBGMVolume(0.4f);
			}
			sprVoiceBtn.spriteName = "button_voice_02";
			btnVoice.normalSprite = "button_voice_02";
			// Started by name so that StopCardVoice can stop it with StopCoroutine("VoiceFinish").
			StartCoroutine("VoiceFinish", beforeBgmVol);
		}
	}

	/// <summary>
	/// ボイス終了コルーチン.
	/// </summary>
	/// <returns>The finish.</returns>
	/// <param name="before_bgm_vol">Before bgm variable.</param>
	IEnumerator VoiceFinish(float before_bgm_vol)
	{
		// Waits for the clip's length, then resets the voice unless the button is in the no-voice
		// state "_03".
		yield return new WaitForSeconds(voiceClip.length);
		if (sprVoiceBtn.spriteName != "button_voice_03") {
			StopCardVoice();
		}
	}

	/// <summary>
	/// Cancels the pending finish wait, stops the voice, restores the BGM volume and sets the
	/// button back to ready; a following LoadSelectCard sets "_03" again for voiceless cards.
	/// </summary>
	private void StopCardVoice(){
		StopCoroutine("VoiceFinish");
		SoundManager.Instance.StopVoice();
		SoundManager.Instance.SetBGMVolume(beforeBgmVol);
		sprVoiceBtn.spriteName = "button_voice_01";
		btnVoice.normalSprite = "button_voice_01";
	}

	/// <summary>
	/// BGMを再生と済み.
	/// </summary>
	public void OnClickBgm()
	{
		if (!btnManager.GetUsedBtn ()) {
			// Toggles the preview: "_01" switches to "_02" and starts the card BGM; otherwise the
			// previous track is played again.
			if (btnBgm.GetComponent<UISprite> ().spriteName == "button_bgm_01") {
				btnBgm.GetComponent<UISprite> ().spriteName = "button_bgm_02";
				btnBgm.normalSprite = "button_bgm_02";
				StartCoroutine ("LoadPlayBgm");
			} else {
				btnBgm.GetComponent<UISprite> ().spriteName = "button_bgm_01";
				btnBgm.normalSprite = "button_bgm_01";
				SoundManager.Instance.PlayBGM(defaultBgmClip, -1f, 1f, 0f);
			}
		}
	}

	IEnumerator LoadPlayBgm () {
		// Captures the running track before the card BGM replaces it, so the stop branch and close
		// can return to it.
		defaultBgmClip = SoundManager.Instance.GetCurrentBgmClip();
		btnManager.SetUsedBtn (true);
		// Clips are loaded once per card; LoadSelectCard clears the cache whenever the card
		// changes.
		if (cardBgmClip == null) {

			int bgmNum = cardData.bgmAssetName.Length;
			cardBgmClip = new AudioClip[bgmNum];
			int bgmCnt = 0;
			while (bgmCnt < bgmNum) {
				string assetName = cardData.bgmAssetName [bgmCnt];
				yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip> (AssetBundleNameConverter.GetAssetName (assetName, AssetBundleNameConverter.ASSETTYPE.BGM),
					(AudioClip asset) => {
						// bgmCnt is incremented only after the load coroutine returns, so each
						// clip lands in the slot of its asset name.
						cardBgmClip [bgmCnt] = asset;
					},
					true
				);
				bgmCnt++;
			}

		}

		if (cardBgmClip != null) {
			// Two clips play as a combo BGM and one clip plays alone; any other count plays
			// nothing.
			if (cardBgmClip.Length == 2) {
				SoundManager.Instance.PlayComboBGM (cardBgmClip, -1f, 1f, 0f);
			} else if (cardBgmClip.Length == 1) {
				SoundManager.Instance.PlayBGM (cardBgmClip [0], -1f, 1f, 0f);
			}
		}
		// The lock is held throughout the loading and released only after playback starts.
		btnManager.SetUsedBtn (false);
		yield return null;
	}
}
