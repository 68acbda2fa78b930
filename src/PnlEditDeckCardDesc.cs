/*
 * Runs the deck editor's card detail dialog. It shows one card's art, how many the user owns and
 * the user's bits, and lets the user create or break that card. OpenDescCardDialog builds the card
 * panel and starts LoadSelectCard, which fills the labels and finally releases the shared button
 * lock in btnManager. Create and break reach StartCraft or DustStart, with or without a
 * confirmation dialog, and those hand the request to the parent control. StartCraftEffect and
 * StartDustEffect then play an effect whose end calls FinishedCraftDustEffect. slideNextCard and
 * SetCard step through the holder or deck card lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One instance is one open dialog. Closing the dialog, or finishing a break, destroys the whole
/// GameObject rather than hiding it.
/// </summary>
public class PnlEditDeckCardDesc : MonoBehaviour
{
    enum DESCRIBE_MODE {
        WATCH,
        CRAFT
    };

    /// <summary>
    /// RIGHT makes the new card slide in from the left and LEFT from the right (see slideNextCard).
    /// With NONE the panel is created and no slide is started.
    /// </summary>
    public enum SLIDE_TYPE {
        NONE,
        RIGHT,
        LEFT
    }

    /// <summary>
    /// Set by StartCraft or DustStart and read in FinishedCraftDustEffect: only BREAK closes the
    /// dialog when the effect ends.
    /// </summary>
    enum USE_MODE {
        CRATE,
        BREAK
    }

    [SerializeField]
    private GameObject descCardDialog;
    private bool openDescFlg = false; // 詳細ダイアログ表示中フラグ
    [SerializeField]
    private TweenAlpha tweenDialog;

    [SerializeField]
    private GameObject btnChangeMode;

    [SerializeField]
    private GameObject craftDialog;
    [SerializeField]
    private GameObject wgtCraftBtn;
    [SerializeField]
    private GameObject wgtDustBtn;
    [SerializeField]
    private GameObject lblNotCraftDust;
    [SerializeField]
    private GameObject lblNotCraft;
    [SerializeField]
    private GameObject craftBtnCoverObj;
    [SerializeField]
    private GameObject dustBtnCoverObj;


    [SerializeField]
    private UILabel lblCardNum;
    [SerializeField]
    private UILabel lblUserBitNum;
    [SerializeField]
    private UILabel lblCraftBitNum;
    [SerializeField]
    private UILabel lblDustBitNum;
    [SerializeField]
    private UILabel lblBtnCraftText;
    [SerializeField]
    private UILabel lblBtnDustText;
    [SerializeField]
    private UILabel lblKeywordText;

    [SerializeField]
    private GameObject dialogCavar;

    private DESCRIBE_MODE descMode;
    private USE_MODE useMode;

    private EditDeckCardData cardData = null;
    private PnlDescCard pnlDescCard = null;

    private int dustNum = 0;

    private bool cardLostFlag = false;

    private PnlEditDeckControl control; 
    private BtnManager btnManager = null;

    private AudioClip seClip = null;
    private AudioClip voiceClip = null;

    private UISprite sprKeyWordBg = null;

    /// <summary>
    /// Holder card widgets of the parent PnlEditDeckCardSelect, cached when the dialog opens. The
    /// counts, crafting and sliding all search this list by cardID.
    /// </summary>
    private List<GameObject> holderCardList = null;

    /// <summary>
    /// Index of the card being shown, within holderCardList or the sorted deck list. It can be left
    /// at 0 or -1 after a page change so that SetCard knows which end of the new page to show.
    /// </summary>
    private int slideCardCnt;

    /// <summary>
    /// Hides the dialog until LoadSelectCard has loaded the card. It also moves the shared loading
    /// panel to layer 23, the same layer the confirmation dialogs here are put on; OnDestroy sets
    /// it back to 5.
    /// </summary>
    void Awake(){
        descCardDialog.SetActive(false);
        PnlLoadingShort.self.gameObject.layer = 23;
    }

    // Use this for initialization
    void Start ()
    {

    }

    /// <summary>
    /// The loading panel is a shared singleton that may already be gone at teardown, hence the
    /// check before restoring its layer.
    /// </summary>
    void OnDestroy(){
        if(PnlLoadingShort.self){
            PnlLoadingShort.self.gameObject.layer = 5;
        }
        voiceClip = null;
    }

    /// <summary>
    /// 詳細画面を開く
    /// </summary>
    public void OpenDescCardDialog(GameObject card_obj)
    {
        // Stays true until OnClickCloseDescCardDialog; GetOpenDescFlg exposes it.
        openDescFlg = true;
        control = GetComponentInParent<PnlEditDeckControl>();
        btnManager = control.GetBtnManager();

        // Registers the close handler by method name for the Android back button. It is popped
        // again on close, or when a break finishes.
        AndroidBackButtonMgr.self.Push(this, "OnClickCloseDescCardDialog");
        holderCardList = this.GetComponentInParent<PnlEditDeckCardSelect>().GetHolderCardList();

        descMode = DESCRIBE_MODE.WATCH;
        SetDescMode(descMode);
        lblUserBitNum.text =  string.Format ("{0:#,##0}", control.userData.bitNum);

        // Each shown card gets a fresh PnlDescCard prefab parented under the dialog with zero
        // offset and unit scale; slideNextCard repeats the same steps.
        GameObject cardObj = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/PnlDescCard")) as GameObject;
        cardObj.transform.parent = descCardDialog.transform;
        cardObj.transform.localPosition = Vector3.zero;
        cardObj.transform.transform.localScale = Vector3.one;
        pnlDescCard = cardObj.GetComponent<PnlDescCard>();
        pnlDescCard.Init(control);
        cardObj = null;
        // The rest of the setup runs as a coroutine because the art and voice load asynchronously;
        // the dialog stays hidden until it ends.
        StartCoroutine(LoadSelectCard(card_obj));
    }

    /// <summary>
    /// 選択されたカードのデータを取得
    /// </summary>
    IEnumerator LoadSelectCard(GameObject card_obj)
    {
        // The loading indicator is shown for the whole coroutine and ended only on its last line.
        PnlLoadingShort.self.LoadStart();

        cardData = new EditDeckCardData();
        // A deck card widget is checked first; any other object passed in must carry a
        // WgtEditDeck_HolderCard.
        if(card_obj.GetComponent<WgtEditDeck_DeckCard>() != null){
            cardData = card_obj.GetComponent<WgtEditDeck_DeckCard>().cardData;
        }
        else{
            cardData = card_obj.GetComponent<WgtEditDeck_HolderCard>().cardData;
        }

        // Each break request covers exactly one copy; this value is compared in OnClickDust and
        // passed to control.DustStart.
        dustNum = 1;
        lblCraftBitNum.text = "-" + ( string.Format ("{0:#,##0}", cardData.createBitNum));
        lblDustBitNum.text = "+" + ( string.Format ("{0:#,##0}", cardData.dustBitNum));
        lblKeywordText.text = cardData.keywordText;

        string assetName = cardData.cardID;

        // Loads the large battle-placement art for cardID; the callback hands the texture straight
        // to the panel.
        yield return(
        AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture
        >(
            AssetBundleNameConverter.GetAssetName(assetName,
                                   AssetBundleNameConverter.ASSETTYPE.CARD, AssetBundleNameConverter.SIZE.L,
                                   AssetBundleNameConverter.PLACE.BATTLE),
            (Texture texture) => 
            {
                pnlDescCard.SetCardTex(texture);
            },
            false
        )
        );
        // A card with notCrateFlg set that the user owns none of gets the panel's cover shown.
        if(cardData.notCrateFlg && cardData.haveCardNum == 0){
            pnlDescCard.SetCardCavarActive(true);
        }
        UpdateCardStatus();

        voiceClip = null;
        // A voiceName of "-" means there is no voice to load, so voiceClip stays null and the
        // craft effect gets no voice.
        if( cardData.voiceName != "-" ){
            // Under-side cards load their voice by usID, not by cardID.
            if( cardData.underSideFlg ){
                assetName = cardData.usID.ToString();
            }
            yield return(
                AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
                AssetBundleNameConverter.GetAssetName( assetName,
                                                      AssetBundleNameConverter.ASSETTYPE.VOICE, AssetBundleNameConverter.VOICE.SUMMON),
                    (AudioClip asset) =>{
                        voiceClip = asset;
                    },
                true
                )
            );
        }
        lblCardNum.text = cardData.haveCardNum.ToString();
        lblUserBitNum.text = string.Format ("{0:#,##0}", control.userData.bitNum);

        // Shown only now, so the user never sees the dialog with stale labels or art.
        descCardDialog.SetActive(true);

        // The keyword background is looked up once and reused across slides.
        if(sprKeyWordBg == null){
            sprKeyWordBg = lblKeywordText.GetComponentInParent<UISprite>();
        }
        // An empty keyword text hides its background. Otherwise the scroll view is reset so a new
        // card's keyword starts at the top.
        if( lblKeywordText.text.Length == 0){
            sprKeyWordBg.gameObject.SetActive(false);
        }
        else{
            sprKeyWordBg.gameObject.SetActive(true);
            lblKeywordText.GetComponentInParent<UIScrollView>().ResetPosition();
        }

        // Releases the button lock that the caller (a click, a slide or SetCard) took before the
        // load began.
        btnManager.SetUsedBtn(false);

        PnlLoadingShort.self.LoadEnd();
    }

    /// <summary>
    /// Takes the button lock before anything else, so repeated taps are ignored. With too few bits,
    /// only a one-button notice is shown and StartCraft is never reached.
    /// </summary>
    public void OnClickCreate()
    {
        if (!btnManager.GetUsedBtn()) {
            btnManager.SetUsedBtn(true);
            // Example: 500 bits with createBitNum 800 gives the notice; 800 or more opens the
            // two-button confirmation.
            if (control.userData.bitNum < cardData.createBitNum) {
                CommonDialogData data = new CommonDialogData();
                data.title = "確認";
                data.text = "所持ビットが足りていません。";
                data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
                GameObject obj = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
                obj.layer = 23;
            }
            else {
                CommonDialogData data = new CommonDialogData();
                data.title = "確認";
                data.text = "「" + cardData.cardName + "」\nをクリエイトします。";
                data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
                data.okCallback = new CommonDialogData.OkCallBack(StartCraft);
                GameObject obj = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
                obj.layer = 23;
            }
        }
    }

    /// <summary>
    /// クリエイトを実行
    /// </summary>
    private void StartCraft()
    {
        // Marks the pending action as a create so that FinishedCraftDustEffect keeps the dialog
        // open afterwards.
        useMode = USE_MODE.CRATE;
        control.CreateCard(cardData.cardID.ToString());
        // dialogCavar stays active until FinishedCraftDustEffect hides it.
        dialogCavar.SetActive(true);
    }

    /// <summary>
    /// クリエイト演出を開始
    /// </summary>
    public void StartCraftEffect(JsonData jsonData)
    {
        // Reads jsonData["data"]["oid"] when a new holder card object must be made. Then it raises
        // the matching holder and deck counts, picks an effect by rareNum and starts it.
        List<GameObject> deckCards = this.GetComponentInParent<PnlEditDeckCardSelect>().GetDeckCardList();

        WgtEditDeck_HolderCard holderCard = null;
        for (int i=0; i<holderCardList.Count; i++) {
            holderCard = holderCardList[i].GetComponent<WgtEditDeck_HolderCard>();
            if (cardData.cardID == holderCard.cardData.cardID) {
                // A new holder card object is created only while fewer than 3 are owned; at 3 or
                // more, only the counts go up.
                if( holderCard.cardData.haveCardNum < 3 ){
                    string oid = jsonData["data"]["oid"].ToString();
                    holderCard.CreateHolderCard(oid);
                }
                // dustNum, holderInCardNum and haveCardNum each rise by one for the matched card;
                // the first match ends the search.
                holderCard.cardData.dustNum++;
                holderCard.cardData.holderInCardNum++;
                holderCard.cardData.haveCardNum++;
                holderCard.CardNumTextUpdate();
                break;
            }
        }

        WgtEditDeck_DeckCard deckCard = null;
        for (int i=0; i<deckCards.Count; i++) {
            deckCard = deckCards[i].GetComponent<WgtEditDeck_DeckCard>();
            // Deck entries also match on usID, so a deck card sharing the under-side ID gets the
            // new count too.
            if (cardData.cardID == deckCard.cardData.cardID || cardData.usID == deckCard.cardData.usID) {
                deckCard.cardData.dustNum++;
                deckCard.cardData.holderInCardNum++;
                deckCard.cardData.haveCardNum++;
                deckCard.CardNumTextUpdate();
                break;
            }
        }

        if (holderCard != null && deckCard != null) {
            holderCard.CardNumTextUpdate();
        }

        // cardData came from a widget's cardData in LoadSelectCard, and the count shown here is
        // read from it after the loops above.
        lblCardNum.text = cardData.haveCardNum.ToString();
        lblUserBitNum.text = string.Format ("{0:#,##0}", control.userData.bitNum);

        GameObject obj;
        // rareNum 104, 103 and 102 each get their own effect prefab and sound; any other value
        // gets the plain Craft prefab and the CREATE sound.
        if( cardData.rareNum == 104){
            obj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_GC") as GameObject;
            seClip = SoundManager.Instance.GetSeClip( SoundConfig.SE_Type.CARD_OPEN_GC );
        }
        else if( cardData.rareNum == 103){
            obj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_SR") as GameObject;
            seClip = SoundManager.Instance.GetSeClip( SoundConfig.SE_Type.CARD_OPEN_SR );
        }
        else if( cardData.rareNum == 102 ){
            obj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft_R") as GameObject;
            seClip = SoundManager.Instance.GetSeClip( SoundConfig.SE_Type.CARD_OPEN_R );
        }
        else{
            obj = Resources.Load("Prefabs/SceneMenu/EditDeck/Craft") as GameObject;
            seClip = SoundManager.Instance.GetSeClip( SoundConfig.SE_Type.CREATE);
        }

        GameObject effectObj = Instantiate(obj) as GameObject;
        effectObj.transform.parent = this.gameObject.gameObject.transform;
        effectObj.transform.localPosition = Vector3.zero;
        effectObj.transform.localScale = Vector3.one;
        // The effect is given FinishedCraftDustEffect for its end and UpdateCardStatus for
        // refreshing the buttons, plus the sound and the voice loaded earlier.
        effectObj.GetComponent<CraftEffectCard>().Init( FinishedCraftDustEffect, UpdateCardStatus, SoundManager.Instance, seClip, voiceClip, cardData.rareNum);
        ParticleSystem[] effects =
                    effectObj.GetComponentsInChildren<ParticleSystem>() != null ?
                        effectObj.GetComponentsInChildren<ParticleSystem>() : null;
        // Particle start sizes are scaled by 320 divided by the root's pixel size adjustment.
        // Example: an adjustment of 0.5 gives 640, so a start size of 0.01 becomes 6.4.
        float adjustPixcel = 320f / pnlDescCard.GetComponent<UIPanel>().root.GetPixelSizeAdjustment(1);
        for( int i=0; i<effects.Length; i++ ){
            effects[i].startSize *= adjustPixcel;
        }

        // Starts the panel's own card animation alongside the particle effect.
        pnlDescCard.CreateMove(cardData.rareNum);
    }

    /// <summary>
    /// ブレイクを開始
    /// </summary>

    public void OnClickDust()
    {
        // Takes the button lock, then chooses between breaking at once, a before/after
        // confirmation, and a warning that the card is used in a deck.
        if (!btnManager.GetUsedBtn()) { 
            btnManager.SetUsedBtn(true);

            // Copies that can be broken without touching another deck. Example: dustNum 2 with
            // useOtherDeckCardNum 1 gives 1, and 1 <= 1 goes on to the count check.
            int deckNum = cardData.dustNum - cardData.useOtherDeckCardNum;
            if( dustNum <= deckNum){
                int cardNum = cardData.haveCardNum - dustNum;
                int deleteCardNum = 0;
                //最大所持数
                if( cardData.rareNum == 104){
                    deleteCardNum = 1;
                }
                else{
                    deleteCardNum = 3;
                }

                // If the count after breaking is below the limit, a confirmation shows the change,
                // for example "3枚→2枚". Holding more than the limit, such as 4 down to 3, breaks
                // with no dialog.
                if( cardNum < deleteCardNum ){
                    CommonDialogData data = new CommonDialogData();
                    data.title = "確認";
                    data.text = "「" + cardData.cardName + "」\nをブレイクします\n\n"
                        + cardData.haveCardNum.ToString() + "枚→" + cardNum.ToString() + "枚";
                    data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
                    data.okCallback = new CommonDialogData.OkCallBack(DustStart);
                    GameObject obj = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
                    obj.layer = 23;
                }
                else{
                    DustStart();
                }
            }
            else{
                // Reached when breaking would take a copy used in a deck; confirming still calls
                // DustStart.
                CommonDialogData data = new CommonDialogData();
                data.title = "注意";
                data.text = "デッキに使用されているカードがあります。\n";
                data.text += "カードをブレイクしますか？";
                data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
                data.okCallback = new CommonDialogData.OkCallBack(DustStart);
                GameObject obj = control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
                obj.layer = 23;
            }
        }
    }

    /// <summary>
    /// ブレイクを実行
    /// </summary>
    private void DustStart()
    {
        // Covers the dialog at once; FinishedCraftDustEffect hides the cover again.
        dialogCavar.SetActive(true);

        // Marks the action as a break so that the dialog closes when the effect ends.
        useMode = USE_MODE.BREAK;

        List<GameObject> deckCards = this.GetComponentInParent<PnlEditDeckCardSelect>().GetDeckCardList();

        WgtEditDeck_HolderCard holderCard = null;
        for (int i=0; i<holderCardList.Count; i++) {
            holderCard = holderCardList[i].GetComponent<WgtEditDeck_HolderCard>();
            if (cardData.cardID == holderCard.cardData.cardID) {
                // Takes one copy away from the holder card: holderInCardNum is used first, and
                // deckInCardNum only when holderInCardNum is 0.
                holderCard.cardData.dustNum -= 1;
                holderCard.cardData.haveCardNum -= 1;
                if (0 < holderCard.cardData.holderInCardNum) {
                    holderCard.cardData.holderInCardNum -= 1;
                }
                else{
                    holderCard.cardData.deckInCardNum -= 1;
                }
                holderCard.CardNumTextUpdate();
                break;
            }
        }

        WgtEditDeck_DeckCard deckCard = null;
        for (int i=0; i<deckCards.Count; i++) {
            deckCard = deckCards[i].GetComponent<WgtEditDeck_DeckCard>();
            if (cardData.cardID == deckCard.cardData.cardID) {
                deckCard.cardData.dustNum -= 1;
                deckCard.cardData.haveCardNum -= 1;
                // A deck entry with no copy left in the holder loses a deck copy. It is then
                // removed from the deck data, and its cost is taken off the cost graph.
                if (0 < deckCard.cardData.holderInCardNum) {
                    deckCard.cardData.holderInCardNum -= 1;
                }
                else{
                    deckCard.cardData.deckInCardNum -= 1;
                    deckCard.RemoveDeckCardData();
                    this.GetComponentInParent<PnlEditDeckCardSelect>().CostGraphUpdate(cardData.costNum, -1f);
                }
                deckCard.CardNumTextUpdate();
                break;
            }
        }

        // In view mode 0, losing the last copy sets cardLostFlag, and FinishedCraftDustEffect then
        // rebuilds the page; in any other mode the flag is cleared.
        if (control.GetViewMode() == 0) {
            if (cardData.haveCardNum == 0) {
                cardLostFlag = true;
            }
        } else {
            cardLostFlag = false;
        }

        // The parent control is asked to break dustNum copies of cardID, and only when dustNum is
        // above 0.
        if (0 < dustNum) {
            control.DustStart(cardData.cardID, dustNum);
        }
    }

    /// <summary>
    /// ブレイク演出を開始
    /// </summary>
    public void StartDustEffect()
    {
        SoundManager.Instance.PlaySE( SoundConfig.SE_Type.BREAK );
        GameObject obj = Resources.Load("Prefabs/SceneMenu/EditDeck/break") as GameObject;

        GameObject effectObj = Instantiate(obj) as GameObject;
        effectObj.transform.parent = this.gameObject.gameObject.transform;
        effectObj.transform.localPosition = Vector3.zero;
        effectObj.transform.localScale = Vector3.one;
        // Gets the same callbacks as the craft effect, so the end of the effect is handled in
        // FinishedCraftDustEffect.
        effectObj.GetComponent<DustEffectCard>().Init(
                                    FinishedCraftDustEffect,
                                    UpdateCardStatus
        );
        ParticleSystem[] effects =
                    effectObj.GetComponentsInChildren<ParticleSystem>() != null ?
                        effectObj.GetComponentsInChildren<ParticleSystem>() : null;
        float adjustPixcel = 320f / pnlDescCard.GetComponent<UIPanel>().root.GetPixelSizeAdjustment(1);
        for( int i=0; i<effects.Length; i++ ){
            effects[i].startSize *= adjustPixcel;
        }

        lblCardNum.text = cardData.haveCardNum.ToString();
        lblUserBitNum.text = string.Format ("{0:#,##0}", control.userData.bitNum);
    }

    /// <summary>
    /// エフェクト終了時に呼ばれるメソッドです
    /// </summary>
    private void FinishedCraftDustEffect()
    {
        dialogCavar.SetActive(false);
        UpdateCardStatus();
        // After a break, the back button entry is popped and this panel is destroyed. Unity
        // destroys it at the end of the frame, so the code below still runs.
        if( useMode == USE_MODE.BREAK){
            AndroidBackButtonMgr.self.Pop();
            Destroy(gameObject);
            pnlDescCard = null;
        }

        WgtEditDeck_HolderCard holderCard = null;
        for (int i=0; i<holderCardList.Count; i++) {
            holderCard = holderCardList[i].GetComponent<WgtEditDeck_HolderCard>();
            holderCard.CardNumTextUpdate();
        }

        // When the last copy was broken, the parent's offset is reset and every holder card is
        // turned to REVERSE before the page moves. The button lock is not released on this branch.
        if (cardLostFlag) {
            this.GetComponentInParent<PnlEditDeckCardSelect>().SetEditDeckOffsetID();
            for (int i=0; i<holderCardList.Count; i++) {
                holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetTurnCard(WgtEditDeck_HolderCard.TURN_TYPE.REVERSE);
            }
            control.GotoPageMove(cardLostFlag);
            cardLostFlag = false;
        } else {
            btnManager.SetUsedBtn(false);
        }
    }

    /// <summary>
    /// 現在のステータスを反映
    /// </summary>
    private void UpdateCardStatus()
    {
        wgtCraftBtn.SetActive(false);
        wgtDustBtn.SetActive(false);
        dustBtnCoverObj.SetActive(false);
        craftBtnCoverObj.SetActive(false);
        lblNotCraftDust.SetActive(false);
        lblNotCraft.SetActive(false);
        pnlDescCard.SetCardAlpha(1f);

        // rareNum 100 can be neither created nor broken: only lblNotCraftDust is shown.
        if( cardData.rareNum == 100){
            lblNotCraftDust.SetActive(true);
        }
        else{

            // With no breakable copy (dustNum 0), the break button text shows it cannot be used
            // and its cover blocks taps.
            if( 0 < cardData.dustNum ){
                lblBtnDustText.text = "ブレイク";
            }
            else{
                lblBtnDustText.text = "ブレイク不可";
                dustBtnCoverObj.SetActive(true);
            }

            int maxCardNum = 0;
            //最大所持数
            if( cardData.rareNum == 104){
                maxCardNum = 1;
            }
            else{
                maxCardNum = 3;
            }

            // Creating needs fewer copies than the limit (1 for rareNum 104, 3 otherwise) and
            // enough bits. Example: 2 owned of a 3-limit card with 800 bits and a 600 cost is
            // allowed.
            if (cardData.haveCardNum < maxCardNum && cardData.createBitNum <= control.userData.bitNum) {
                lblBtnCraftText.text = "クリエイト";
            }
            else{
                lblBtnCraftText.text = "クリエイト不可";
                craftBtnCoverObj.SetActive(true);
            }

            // notCrateFlg hides the create button and shows lblNotCraft instead. A creatable card
            // that the user owns none of is drawn at half alpha.
            if( cardData.notCrateFlg ){
                lblNotCraft.SetActive(true);
            }
            else{
                wgtCraftBtn.SetActive(true);
                if( cardData.haveCardNum == 0 ){
                    pnlDescCard.SetCardAlpha(0.5f);
                }
            }
            wgtDustBtn.SetActive(true);
        }

        // The under-side effect is turned on only when at least one copy is owned.
        if(cardData.underSideFlg){
            if( 0 < cardData.haveCardNum ){
                pnlDescCard.SetUsEffect(true);
            }
            else{
                pnlDescCard.SetUsEffect(false);
            }
        }
    }

    /// <summary>
    /// Builds a new card panel, slides it in and dims the dialog, then finds the next or previous
    /// card and reloads it. At the edge of a holder page it may hand over to the parent's page
    /// change and return early.
    /// </summary>
    public void slideNextCard(SLIDE_TYPE slide_type)
    {
        GameObject cardObj = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/PnlDescCard")) as GameObject;
        cardObj.transform.parent = descCardDialog.transform;
        cardObj.transform.localPosition = Vector3.zero;
        cardObj.transform.transform.localScale = Vector3.one;
        pnlDescCard = cardObj.GetComponent<PnlDescCard>();
        pnlDescCard.Init(control);
        cardObj = null;

        switch( slide_type ){
            case SLIDE_TYPE.RIGHT:
                pnlDescCard.SlideIn_Left();
                break;
            case SLIDE_TYPE.LEFT:
                pnlDescCard.SlideIn_Right();
                break;
        }

        // Dims the dialog to 0.3. OnClickCloseDescCardDialog ignores taps until StartTweenDialog
        // brings the alpha back to 1.
        tweenDialog.from = 1f;
        tweenDialog.to = 0.3f;
        tweenDialog.enabled = true;
        tweenDialog.ResetToBeginning();

        if( cardData.cardType == EditDeckCardData.CARD_TYPE.HOLDER) {
            slideCardCnt = 0;
            WgtEditDeck_HolderCard wgtCard;

            // Finds the index of the current card among the active holder entries; if it is not
            // found, the index ends at the list count.
            while (slideCardCnt < holderCardList.Count){
                if (holderCardList[slideCardCnt].activeSelf){
                    wgtCard = holderCardList[slideCardCnt].GetComponent<WgtEditDeck_HolderCard>();
                    if (cardData.cardID == wgtCard.cardData.cardID){
                        break;
                    }
                }
                slideCardCnt += 1;
            }

            if (slide_type == SLIDE_TYPE.LEFT){
                slideCardCnt += 1;
                // Moving past the last active entry resets the index to 0. With more than one
                // page, the next page opens and SetCard later shows its first card; with one page,
                // it wraps to the first card.
                if (slideCardCnt == holderCardList.Count || holderCardList[slideCardCnt].activeSelf == false) {
                    slideCardCnt = 0;
                    btnManager.SetUsedBtn(false);
                    //カード一片のみなら移動しない
                    if (GetComponentInParent<PnlEditDeckCardSelect>().GetMaxPageNum() != 1) {
                        GetComponentInParent<PnlEditDeckCardSelect>().OnClickNextCardPage();
                        return;
                    }
                }
            }
            else{
                slideCardCnt -= 1;
                // Moving before the first entry leaves the index at -1 when there is more than one
                // page, so SetCard later picks the last active card. With one page, the active
                // entries are counted instead, for example -1 plus 5 active gives index 4.
                if (slideCardCnt == -1) {
                    btnManager.SetUsedBtn(false);
                    if (GetComponentInParent<PnlEditDeckCardSelect>().GetMaxPageNum() != 1) {
                        GetComponentInParent<PnlEditDeckCardSelect>().OnClickPrevCardPage();
                        return;
                    }
                    else{
                        for(int i=0; i<holderCardList.Count; i++ ){
                            if( holderCardList[i].activeSelf){
                                slideCardCnt++;
                            }
                        }
                    }
                }
            }

            wgtCard = holderCardList[slideCardCnt].GetComponent<WgtEditDeck_HolderCard>();
            cardData = null;
            cardData = new EditDeckCardData();
            cardData = wgtCard.cardData;
            StartCoroutine(LoadSelectCard(holderCardList[slideCardCnt]));
        }
        else{
            List<GameObject> deckCards = this.GetComponentInParent<PnlEditDeckCardSelect>().GetDeckCardList();
            // The deck list is sorted by cost and then by numeric cardID before stepping, so the
            // order follows CompareDeckCard and not the list order.
            deckCards.Sort(CompareDeckCard);
            slideCardCnt = 0;
            WgtEditDeck_DeckCard wgtCard;

            while (slideCardCnt < deckCards.Count){
                if (deckCards[slideCardCnt].activeSelf){
                    wgtCard = deckCards[slideCardCnt].GetComponent<WgtEditDeck_DeckCard>();
                    if (cardData.cardID == wgtCard.cardData.cardID){
                        break;
                    }
                }
                slideCardCnt += 1;
            }

            if (slide_type == SLIDE_TYPE.LEFT) {
                slideCardCnt += 1;
                // Deck slides wrap at both ends. Example: with 10 cards, LEFT from index 9 goes to
                // 0 and RIGHT from 0 goes to 9.
                if (slideCardCnt == deckCards.Count) {
                    slideCardCnt = 0;
                }
            }
            else {
                slideCardCnt -= 1;
                if (slideCardCnt == -1) {
                    slideCardCnt = deckCards.Count - 1;
                }
            }

            wgtCard = deckCards[slideCardCnt].GetComponent<WgtEditDeck_DeckCard>();
            cardData = null;
            cardData = new EditDeckCardData();
            cardData = wgtCard.cardData;
            StartCoroutine(LoadSelectCard(deckCards[slideCardCnt]));

        }
    }

    /// <summary>
    /// Shows a card after a page change, if a card panel exists. An index of -1 becomes the last
    /// active holder entry, and the index is then clamped into the list.
    /// </summary>
    public void SetCard()
    {
        if(pnlDescCard != null){
            btnManager.SetUsedBtn(true);
        	if(slideCardCnt == -1) {
        		slideCardCnt = 0;
        		// Stops at the first inactive entry and steps back one. If every entry is active,
        		// the loop ends at the count, which the clamp below turns into the last index.
        		while (slideCardCnt < holderCardList.Count) {
        			if (holderCardList[slideCardCnt].activeSelf == false) {
                        slideCardCnt--;
        				break;
        			}
        			slideCardCnt += 1;
        		}
            }
        	if(slideCardCnt < 0 ) {
                slideCardCnt = 0;
            }
            if(slideCardCnt == holderCardList.Count) {
                slideCardCnt = holderCardList.Count -1;
            }
            StartCoroutine(LoadSelectCard(holderCardList[slideCardCnt]));
        }
    }

    /// <summary>
    /// Fades the dialog from its current alpha back to 1, which undoes the dimming from
    /// slideNextCard and allows closing again.
    /// </summary>
    public void StartTweenDialog() {
        tweenDialog.from = tweenDialog.GetComponent<UIWidget>().alpha;
        tweenDialog.to = 1f;
        tweenDialog.enabled = true;
        tweenDialog.ResetToBeginning();
    }

    /// <summary>
    /// Orders deck cards by costNum ascending and then by cardID as an integer. int.Parse throws a
    /// FormatException if a cardID is not numeric.
    /// </summary>
    private int CompareDeckCard(GameObject a, GameObject b) {
        EditDeckCardData aData = a.GetComponent<WgtEditDeck_DeckCard>().cardData;
        EditDeckCardData bData = b.GetComponent<WgtEditDeck_DeckCard>().cardData;

        if (bData.costNum < aData.costNum)
            return 1;
        if (bData.costNum > aData.costNum)
            return -1;

        if (int.Parse(bData.cardID) < int.Parse(aData.cardID))
            return 1;
        if (int.Parse(bData.cardID) > int.Parse(aData.cardID))
            return -1;
        return 0;
    }

    /// <summary>
    /// WATCH shows the mode button and hides the create/break area; CRAFT does the reverse.
    /// </summary>
    private void SetDescMode(DESCRIBE_MODE mode)
    {
        switch(mode){
            case DESCRIBE_MODE.WATCH:
                btnChangeMode.SetActive(true);
                craftDialog.SetActive(false);
                break;
            case DESCRIBE_MODE.CRAFT:
                btnChangeMode.SetActive(false);
                craftDialog.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// クリエイト・ブレイク実行の切り替い
    /// </summary>
    public void OnClickChangeCraftMode()
    {
        if( !btnManager.GetUsedBtn() ){
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);
            SetDescMode(DESCRIBE_MODE.CRAFT);
        }
    }

    /// <summary>
    /// 詳細を閉じる
    /// </summary>
    public bool GetOpenDescFlg()
    {
        return openDescFlg;
    }

    /// <summary>
    /// Also runs through the back button entry registered on open. It does nothing while the lock
    /// is held or the dialog is still dimmed.
    /// </summary>
    public void OnClickCloseDescCardDialog()
    {
        if(!btnManager.GetUsedBtn()){
            if (tweenDialog.GetComponent<UIWidget>().alpha != 1) return;
            // Pops the back button entry pushed in OpenDescCardDialog, then drops the references
            // and destroys this dialog.
            AndroidBackButtonMgr.self.Pop();
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);

            cardData = null;
            voiceClip = null;
            pnlDescCard = null;
            openDescFlg = false;
            Destroy(gameObject);
        }
    }
}
