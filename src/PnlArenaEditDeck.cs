/*
 * Builds the arena deck screen and grows the deck up to 30 cards. Init reads the arena status
 * JSON, which holds the country, the soul-burst texts and the maintenance flag, then starts
 * LoadGetDeck. That coroutine creates one card widget per distinct card ID and draws a nine-bar
 * cost histogram. It also fills in the battle record and, for a deck still short of cards, opens
 * the card-pick panel. Picks come back through SelectCardFinish and LoadAddCard, which hand
 * control to arenaControl.EntryDeck. StartNextSelectCard then either finishes the deck or asks for
 * more picks. The shared BtnManager acts as an input lock that the coroutines release when their
 * work is done.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plain holder for one card picked in the selection panel, passed in through SelectCardFinish.
/// </summary>
public class ArenaCardData{
  public string id;
  public int cost;
  public AppConfig.CARD_RARE_TYPE rare;
  public Texture tex;
  public string ver;
}

public class PnlArenaEditDeck : MonoBehaviour {
  /// <summary>
  /// Lowest divisor for the cost bars, so a few cards never fill a bar. For example, three cards of
  /// one cost give a bar height of 3/5 = 0.6.
  /// </summary>
  const int COST_NUM_REFERENCE = 5; // デッキカードのコストのMax値の基準値
  const int DECK_CARD_MAX = 30;
  const int BATTLE_COUNT_MAX = 5;
  /// <summary>
  /// Set in Awake so other panels can reach the current instance.
  /// </summary>
  public static PnlArenaEditDeck self;

  /******************************
   * インスペクタ参照
   *****************************/
	[SerializeField]
  private UILabel lblDeckCardNum;
  [SerializeField]
  private UILabel lblBattleNum;
  [SerializeField]
  private UISprite sprRound;
  [SerializeField]
  private BoxCollider btnRound;
  [SerializeField]
  private GameObject btnReward;
  [SerializeField]
  private GameObject btnRetire;
  [SerializeField]
  private GameObject deckCard;
  [SerializeField]
  private UISprite sprCountryName;
  [SerializeField]
  private UISprite[] sprBattleResultIcon = new UISprite[BATTLE_COUNT_MAX];
  [SerializeField]
  private UILabel[] lblRoundtext = new UILabel[BATTLE_COUNT_MAX];
  [SerializeField]
  private UIGrid deckCardGrid;
  [SerializeField]
  private UIGrid deckCardLineGrid;
  [SerializeField]
  private TweenScale[] costBar = new TweenScale[9];
  [SerializeField]
  private UILabel[] lblCostCardNum = new UILabel[9];
  [SerializeField]
  private GameObject pnlDeckCardDesc;
  [SerializeField]
  private UITexture texDescCard;
  [SerializeField]
  private UILabel lblDescCardNum;
  [SerializeField]
  private UISprite sprCostBg;


  private PnlArenaControl arenaControl;
  /// <summary>
  /// Counts every copy in the deck, including duplicates, and is compared against DECK_CARD_MAX.
  /// </summary>
  private int deckCardNum;
  /// <summary>
  /// Number of distinct card widgets. It is also the index of the next deck line to show.
  /// </summary>
  private int cardTypeCnt;
  private UISprite[] deckLine;
  private List<GameObject> deckCardList = new List<GameObject>();
  /// <summary>
  /// Holds one entry per copy, so a card held twice appears twice. It is returned by
  /// GetDeckCardIdList.
  /// </summary>
  private List<string> deckCardIdList = new List<string>();
  private ArenaData arenaResultData = new ArenaData();
  private List<ArenaCardData> selectCardList = new List<ArenaCardData>();
  private int countryID;
  private float[] costCardNum = new float[9];
  private bool rewardItemGetFlg;
  /// <summary>
  /// Current divisor for bar heights. It starts at 5 and rises only to match the largest cost
  /// count.
  /// </summary>
  private float costCardNumReference = COST_NUM_REFERENCE;
  private BtnManager btnManager;
  //2015.10.23 メンテナンス情報
  private bool isPreMaintenance;
  private string preMaintenanceMessage;
  //2015.10.27 魂の爆発の説明文
  private string[] soulBurstDesc = new string[3];

  /// <summary>
  /// Hides every deck line and then shows the first seven, which requires the line grid to contain
  /// at least seven sprites.
  /// </summary>
  void Awake(){
    self = this;
    //カードラインの表示設定
    deckLine = deckCardLineGrid.GetComponentsInChildren<UISprite> ();
    for (int i = 0; i < deckLine.Length; i++) {
      deckLine [i].gameObject.SetActive (false);
    }
    //最初は7行分だけ表示しておく
    for (int i = 0; i < 7; i++) {
      deckLine [i].gameObject.SetActive (true);
    }

    btnReward.SetActive (false);
    btnRetire.SetActive (false);
  }

  // Use this for initialization
  void Start () {
  }

  /// <summary>
  /// デストラクタ.
  /// </summary>
  void OnDestroy() {
    arenaControl = null;
    btnManager = null;
  }

  /// <summary>
  /// アリーナルームのインスタンス化
  /// </summary>
  /// <param name="con"></param>
  public void Init(PnlArenaControl con,JsonData result_jsonData,JsonData pick_jsonData,JsonData deck_jsonData) {
    arenaControl = con;
	btnManager = arenaControl.GetBtnManager();

    deckCardIdList.Clear();
    // The country ID picks sprites through a two-digit suffix. For example, 3 becomes
    // "cost_frame_03" and "country_03".
    countryID = int.Parse(result_jsonData ["data"] ["country_id"].ToString ());
    //2015.10.27 魂の爆発の説明文設定
    for(int i = 0; i < soulBurstDesc.Length; i++){
      // Reads exactly three messages from the "pon" array, one per soulBurstDesc slot.
      soulBurstDesc[i] = result_jsonData ["data"] ["pon"] [i]["message"].ToString ();
    }
    sprCostBg.spriteName = "cost_frame_" + countryID.ToString("D2");
    sprCountryName.spriteName = "country_" + countryID.ToString("D2");

    //2015.10.23 メンテナンス取得
    isPreMaintenance = bool.Parse(result_jsonData["data"]["is_pre_maintenance"].ToString());
    // When the key is missing, the message falls back to an empty string.
    preMaintenanceMessage = (result_jsonData["data"].Contains("pre_maintenance_message"))? result_jsonData["data"]["pre_maintenance_message"].ToString(): string.Empty;

    StartCoroutine (LoadGetDeck(result_jsonData, pick_jsonData, deck_jsonData));
  }

  /// <summary>
  /// 現在のデッキの情報取得
  /// </summary>
  /// <returns></returns>
  IEnumerator LoadGetDeck(JsonData result_jsonData,JsonData pick_jsonData,JsonData deck_jsonData){
    bool sameCardFlg = false;

    if(deck_jsonData["data"]["card_ids"] != null){
      //デッキラインのリセット
      cardTypeCnt = 0;

      // Walks every copy listed in the deck. A widget is created only for IDs without one yet, and
      // every copy increments deckCardNum.
      for (int i = 0; i < deck_jsonData["data"]["card_ids"].Count; i++) {
        sameCardFlg = false;

        string cardID = deck_jsonData ["data"] ["card_ids"] [i] ["id"].ToString ();
        deckCardIdList.Add (cardID);
        int cardCost = int.Parse(deck_jsonData ["data"] ["card_ids"] [i]["cost"].ToString());
        string ver;
        // Cards with no "ver" entry, or with a null one, default to version "1".
        if(deck_jsonData ["data"] ["card_ids"] [i].Contains("ver") && deck_jsonData ["data"] ["card_ids"] [i]["ver"] != null){
          ver = deck_jsonData ["data"] ["card_ids"] [i]["ver"].ToString();
        }else{
          ver = "1"; // silver is default. 
        }

        //同じカードかを調べる
        for(int no = 0; no < deckCardList.Count; no++){
          string deckCardID = deckCardList[no].GetComponent<WgtArenaDeckCard>().GetArenaDeckCardID();
          // Since a widget is created only when no match is found, at most one widget can match an
          // ID, so only that widget's count is raised.
          if(cardID == deckCardID){
            sameCardFlg = true;
            //同じカードがあったのでデッキに存在する数を増やす
            deckCardList[no].GetComponent<WgtArenaDeckCard>().AddArenaDeckCardNum();
          }
        }

        //同じカードがなかった
        if(!sameCardFlg){
          //カードの検索
          DownLoadManager.self.SetResource (cardID, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
          // Downloads are sequential. Each new card waits for the shared download manager to
          // finish before its texture is read and the next card is processed.
          DownLoadManager.self.LoadStart ();
          //ロード中
          while (!DownLoadManager.self.GetLoadEnd ()) {
            yield return null;
          }

          Texture tex = DownLoadManager.self.GetTexture (cardID, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
          GameObject cardObj = Instantiate(deckCard) as GameObject;
          deckCardGrid.AddChild(cardObj.transform);
          cardObj.transform.localScale = Vector3.one;
          deckCardList.Add(cardObj);
          cardObj.SetActive(true);
          cardObj.GetComponent<WgtArenaDeckCard>().Init(arenaControl, cardID, ver, cardCost, tex);

          deckLine[cardTypeCnt].gameObject.SetActive(true);
          cardTypeCnt++;
        }

        deckCardNum++;
      }
      deckCardGrid.Reposition();
      // Also shows the line just past the last card type, so one empty line stays visible below
      // the cards.
      deckLine[cardTypeCnt].gameObject.SetActive(true);

      for(int i = 0; i < costBar.Length; i++){
        // Bars are collapsed to zero height before the counts from the server are applied.
        costBar[i].transform.localScale = new Vector3(1.0f,0f,1.0f);
      }
      int costCardNumMax = 0;
      
      //load cost info
      for (int i = 0; i < deck_jsonData ["data"] ["costs"].Count; i++) {
        costCardNum [i] = float.Parse (deck_jsonData ["data"] ["costs"] [i].ToString ());
        lblCostCardNum [i].text = costCardNum [i].ToString ();
        if (costCardNumMax < costCardNum [i]) {
          costCardNumMax = (int)costCardNum [i];
        }
      }

      // Raises the divisor to the largest count. For example, if the largest count is 7, that bar
      // is full height and a count of 3 gives 3/7, about 0.43.
      if (costCardNumReference < costCardNumMax) {
        costCardNumReference = costCardNumMax;
      }

      for (int i = 0; i < 9; i++) {
        costBar [i].transform.localScale = new Vector3 (1.0f, (costCardNum [i] / costCardNumReference), 1.0f);
      }
      deckCardGrid.Reposition ();
    }

    lblDeckCardNum.text = DECK_CARD_MAX.ToString ();
    // Shows the count against the maximum, for example "12/30".
    lblDeckCardNum.text = deckCardNum.ToString() + "/" + lblDeckCardNum.text;

    //初めてならカード追加
    if (deckCardNum < DECK_CARD_MAX) {
      btnRound.enabled = false;
      sprRound.gameObject.SetActive (false);

      TweenPosition tweenDeck = deckCardGrid.GetComponent<TweenPosition>();
      // Snaps the grid to its tween start so DispDeckCard can later slide it in from there.
      deckCardGrid.transform.localPosition = tweenDeck.from;

      GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Arena/PnlSelectCard")) as GameObject;
      obj.transform.parent = gameObject.transform;
      obj.transform.localScale = Vector3.one;
      obj.GetComponent<PnlArenaSelectCard> ().Init (arenaControl, this, pick_jsonData);
      obj = null;
    }

    //勝仔を代入
    arenaResultData.win = int.Parse (result_jsonData ["data"] ["win"].ToString ());
    arenaResultData.lose = int.Parse (result_jsonData ["data"] ["lose"].ToString ());
    arenaResultData.history [0] = int.Parse(result_jsonData ["data"] ["history1"].ToString ());
    arenaResultData.history [1] = int.Parse(result_jsonData ["data"] ["history2"].ToString ());
    arenaResultData.history [2] = int.Parse(result_jsonData ["data"] ["history3"].ToString ());
    arenaResultData.history [3] = int.Parse(result_jsonData ["data"] ["history4"].ToString ());
    arenaResultData.history [4] = int.Parse(result_jsonData ["data"] ["history5"].ToString ());

    // Battles played so far. For example, 2 wins and 1 loss give 3, the sprite "round_04" and the
    // fourth round label highlighted.
    int battleNum = arenaResultData.win + arenaResultData.lose;
    int winCnt = 1;
    sprRound.spriteName = "round_0" + (battleNum + 1).ToString ();
    lblBattleNum.text = battleNum.ToString() + "戦 " + arenaResultData.win.ToString() + "勝 " + arenaResultData.lose.ToString() + "負";

    // The retire button appears only while fewer than five battles have been played.
    if (battleNum < BATTLE_COUNT_MAX) {
      lblRoundtext [battleNum].color = Color.white;
      btnRetire.SetActive (true);
    } else {
      btnRetire.SetActive (false);
    }

    // History codes: 0 means not played, 1 means won and 2 means lost. Wins are numbered in the
    // order they appear, so two wins show win_01 and then win_02.
    for(int i = 0 ;i < arenaResultData.history.Length; i++){
      if (arenaResultData.history [i] == 0)
      {//未実施
        sprBattleResultIcon [i].spriteName = "plate_02";
      }
      else if (arenaResultData.history [i] == 1)
      {//WIN
        sprBattleResultIcon [i].spriteName = "win_0" + winCnt.ToString ();
        winCnt++;
      }
      else if (arenaResultData.history [i] == 2)
      {//LOSE
        sprBattleResultIcon [i].spriteName = "lose_01";
      }
    }

    btnReward.SetActive (true);

    // Releases the input lock and the loading screen only after the whole deck and battle record
    // are shown.
    btnManager.SetUsedBtn(false);
    PnlLoading.self.LoadEnd();
  }

  //update cost graph
  public void CostGraphUpdate(int costNum){
    Debug.Log("Cost:"+costNum);
   
	if(costNum > 8){
      costNum = 8;
    }

    // For example, with the divisor at 5, a sixth card of cost 3 raises the divisor to 6 and
    // tweens every bar to count/6. Otherwise only that one bar is re-tweened.
    costCardNum[costNum]++;
    lblCostCardNum[costNum].text = costCardNum[costNum].ToString();

    if(costCardNumReference < costCardNum[costNum]){
      // Counts rise by one per call, so raising the divisor by one keeps it equal to the largest
      // count.
      costCardNumReference++;

      for(int i = 0; i < 9; i++){
        costBar[i].from = costBar[i].transform.localScale;
        costBar[i].to = new Vector3(1.0f,(costCardNum[i] /costCardNumReference),1.0f);
        costBar[i].enabled = true;
        costBar[i].ResetToBeginning();
      }
    }else{
      costBar[costNum].from = costBar[costNum].transform.localScale;
      costBar[costNum].to = new Vector3(1.0f,(costCardNum[costNum] /costCardNumReference),1.0f);
      costBar[costNum].enabled = true;
      costBar[costNum].ResetToBeginning();
    }
  }

  /// <summary>
  /// カード選択終了
  /// </summary>
  public void SelectCardFinish(List<ArenaCardData> cardDataList){
    // Adds each pick to the deck count at once. LoadAddCard then creates the widgets and downloads
    // the textures.
    for(int i = 0; i < cardDataList.Count;i++){
      selectCardList.Add(cardDataList[i]);
      deckCardNum++;
    }

    StartCoroutine("LoadAddCard");
  }

  /// <summary>
  /// 選択カードの追加処理
  /// </summary>
  IEnumerator LoadAddCard(){
    bool sameCardFlg = false;

    //選んだカードをデッキに実際のオブジェクトを作って加える
    for(int no = 0; no < selectCardList.Count; no++){
      sameCardFlg = false;

      //選択カードの情報をデッキカードListに加える
      deckCardIdList.Add(selectCardList[no].id);

      //デッキのカードの中に選んだカードがあるか調べる
      for(int i = 0; i < deckCardList.Count; i++){
        string deckCardID = deckCardList[i].GetComponent<WgtArenaDeckCard>().GetArenaDeckCardID();
        if(selectCardList[no].id == deckCardID){
          sameCardFlg = true;
          //同じカードがあったのでデッキに存在する数を増やす
          deckCardList[i].GetComponent<WgtArenaDeckCard>().AddArenaDeckCardNum();
          break;
        }
      }

      //同じカードがなかった
      if(!sameCardFlg){
        //カードの検索
        string assetName = selectCardList[no].id;
        DownLoadManager.self.SetResource (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
        DownLoadManager.self.LoadStart ();
        //ロード中
        while (!DownLoadManager.self.GetLoadEnd ()) {
          yield return null;
        }
        Texture cardTex = DownLoadManager.self.GetTexture (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
        GameObject cardObj = Instantiate(deckCard) as GameObject;
        deckCardGrid.AddChild(cardObj.transform);
        cardObj.transform.localScale = Vector3.one;
        deckCardList.Add(cardObj);
        cardObj.SetActive(true);
        cardObj.GetComponent<WgtArenaDeckCard>().Init(arenaControl, selectCardList[no].id, selectCardList[no].ver, selectCardList[no].cost, cardTex);

        //カードラインの設定
        deckLine[cardTypeCnt].gameObject.SetActive(true);
        cardTypeCnt++;
      }
      //選択カードのCost情報をコストグラフに反映
      CostGraphUpdate(selectCardList[no].cost);

      deckCardGrid.Reposition();
    }

    //カード数選択数をクリア
    selectCardList.Clear();

    //デッキ枚数表示
    lblDeckCardNum.text = DECK_CARD_MAX.ToString ();
    lblDeckCardNum.text = deckCardNum.ToString() + "/" + lblDeckCardNum.text;

    //次のカードを取得に行くかデッキの作成を終了するか判定する
    arenaControl.EntryDeck ();
  }

  /// <summary>
  /// 次のカードの選択へ行く or 編成終了
  /// </summary>
  public void StartNextSelectCard(){
    //デッキが完成した
    if (deckCardNum == DECK_CARD_MAX) {
      btnReward.SetActive (true);
      btnRetire.SetActive (true);
      btnRound.enabled = true;
      sprRound.gameObject.SetActive (true);

      arenaControl.entryMode = PnlArenaControl.ARENA_PAGE_TYPE.BATTLE_RESULT;
      StartCoroutine ("DispFinishDeck");
    }else{
      //デッキにカードが足りない
      PnlArenaSelectCard.self.SetSelectCard ();
    }
  }

  /// <summary>
  /// 編成終了時のデッキ表示
  /// </summary>
  IEnumerator DispFinishDeck () {
    //カード情報の補完
    List<ReadCardData> readCardList = new List<ReadCardData> ();
    // Builds one entry per distinct widget, with the copy count in num.
    for(int i = 0; i < deckCardList.Count; i++){
      ReadCardData cardData = new ReadCardData ();
      WgtArenaDeckCard card = deckCardList [i].GetComponent<WgtArenaDeckCard> ();
      cardData.id = card.GetArenaDeckCardID ();
      cardData.cost = card.GetArenaDeckCardCostNum ();
      cardData.num = card.GetArenaDeckCardNum ();
      cardData.tex = card.GetArenaDeckTexCard ();
      cardData.ver = card.GetArenaDeckCardVerID ();
      //2015.01.23 rare削除
      readCardList.Add (cardData);
    }

    //詳細表示画面の生成
    GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Arena/ReadDeck/PnlArenaReadDeck")) as GameObject;
    obj.transform.parent = gameObject.transform;
    obj.transform.localScale = Vector3.one;
    obj.GetComponent<PnlArenaReadDeck> ().Init (this, readCardList, countryID, soulBurstDesc, btnManager, SoundManager.Instance);
    obj = null;

    // Waits one frame after creating the read-deck panel, then destroys the pick panel if it still
    // exists.
    yield return null;

    //残ってたら消す
    if (PnlArenaSelectCard.self) {
      Destroy (PnlArenaSelectCard.self.gameObject);
    }

    btnManager.SetUsedBtn(false);
  }

  /// <summary>
  /// デッキのセット
  /// </summary>
  public void DispDeckCard(){
    TweenPosition tweenDeck = deckCardGrid.GetComponent<TweenPosition>();
    tweenDeck.enabled = true;
    tweenDeck.ResetToBeginning ();
  }

  public List<string> GetDeckCardIdList(){
    // Returns the live list itself, so the caller sees later additions.
    return deckCardIdList;
  }

  public void OpenCardDesc(string card_id, int card_num){
    StartCoroutine (LoadDescCard(card_id, card_num));
  }

  IEnumerator LoadDescCard(string card_id, int card_num){
    //load
    PnlLoadingShort.self.LoadStart();
    string assetName = card_id;
    // Uses the large card texture, unlike the small textures used for the deck widgets.
    DownLoadManager.self.SetResource (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
    DownLoadManager.self.LoadStart ();
    while (!DownLoadManager.self.GetLoadEnd ()) {
      yield return null;
    }
    Texture cardTex = DownLoadManager.self.GetTexture (assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);

    pnlDeckCardDesc.SetActive (true);
    texDescCard.mainTexture = cardTex;
    lblDescCardNum.text = card_num.ToString ();

    // Unlocks input and hides the short loading indicator once the description panel shows the
    // card.
    btnManager.SetUsedBtn(false);
    PnlLoadingShort.self.LoadEnd();
    yield return null;
  }

  public void OnClickCloseCardDesc(){
    pnlDeckCardDesc.SetActive (false);
  }

  public void OnClickGotoBattle(){
    if(!btnManager.GetUsedBtn()){
      SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK, false);
      // During pre-maintenance, the only response is a dialog with the server's message, and input
      // is not locked.
      if(!isPreMaintenance){
        btnManager.SetUsedBtn(true);

        int battleNum = arenaResultData.win + arenaResultData.lose;
        // With fewer than five battles, the arena game type is set and a 0.2 s black fade goes to
        // the Room scene. After five battles, the reward is claimed instead.
        if (battleNum < 5)
        {
          if (!rewardItemGetFlg)
          {
            TCGCommon.connectData.SetGameID(TCGCommon.GAMETYPE.ARENA, false);
            LoadTransition.Load("Room", 0.2f, Color.black, null, null);
          }
        }
        else
        {
          arenaControl.ArenaRewardItemGet();
        }
      }else{
        GameObject manager = GameObject.Find("Singleton");
        CommonDialogManager dialogManager = manager.GetComponentInChildren<CommonDialogManager>();
        CommonDialogData commonDialogData = new CommonDialogData();
        commonDialogData.text = preMaintenanceMessage;
        commonDialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
        dialogManager.CreateCommonDialog(commonDialogData, AppConfig.DIALOG_TYPE.COMMON);
      }
    }
  }

  public void OnClickRertire() {
    if (!btnManager.GetUsedBtn())
    {
      btnManager.SetUsedBtn(true);

      //ダイアログにて報酬について表示する
      CommonDialogData commonDialogData = new CommonDialogData();
      commonDialogData.title = "リタイア";
      commonDialogData.text = "今回の挑戦を諦めますか？"
                      + "\n※" + arenaResultData.win + "勝時の報酬を獲得することができます。";
      commonDialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
      commonDialogData.okCallback = new CommonDialogData.OkCallBack(arenaControl.ArenaRewardItemGet);
      arenaControl.GetCommonDialogManager().CreateCommonDialog(commonDialogData, AppConfig.DIALOG_TYPE.COMMON);
    }
  }

  //OnClick readDeck
  public void OpenReadDeck(){
    if (!btnManager.GetUsedBtn()) {
      List<ReadCardData> readCardList = new List<ReadCardData> ();
      for (int i = 0; i < deckCardList.Count; i++) {
        ReadCardData cardData = new ReadCardData ();
        WgtArenaDeckCard card = deckCardList [i].GetComponent<WgtArenaDeckCard> ();
        cardData.id = card.GetArenaDeckCardID ();
        cardData.cost = card.GetArenaDeckCardCostNum ();    
        cardData.num = card.GetArenaDeckCardNum ();
        cardData.tex = card.GetArenaDeckTexCard ();
        cardData.ver = card.GetArenaDeckCardVerID ();
        readCardList.Add (cardData);
      }
      GameObject obj = Instantiate (Resources.Load<GameObject> ("Prefabs/SceneMenu/Arena/ReadDeck/PnlArenaReadDeck")) as GameObject;
      obj.transform.parent = gameObject.transform;
      obj.transform.localScale = Vector3.one;
      obj.GetComponent<PnlArenaReadDeck> ().Init (this, readCardList, countryID, soulBurstDesc, btnManager, SoundManager.Instance);
      obj.layer = 23;
      obj = null;
      readCardList.Clear ();
      readCardList = null;
    }
  }

  //OnClick Item
  public void OnClickOpenRewardItemDialog(){
    if (!btnManager.GetUsedBtn()) {
      arenaControl.OnClickOpenRewardItemDialog();
    }
  }

  //item get dialog
  public void OpenRewardItemGetDialog(JsonData json_data){
    // Setting this flag makes OnClickGotoBattle skip starting a battle.
    rewardItemGetFlg = true;
    CommonDialogData commonDialogData = new CommonDialogData();
    commonDialogData.text = "報酬はプレゼントボックスへ送られます。";
    // OK, cancel and close all lead to GotoMyPage, so closing the dialog in any way leaves the
    // arena.
    commonDialogData.okCallback = new CommonDialogData.OkCallBack (GotoMyPage);
    commonDialogData.cancelCallback = new CommonDialogData.CancelCallBack (GotoMyPage);
    commonDialogData.closeCallback = new CommonDialogData.CloseCallBack (GotoMyPage);
    // Turns each entry in "item_list" into a present entry shown in the dialog.
    for (int i = 0; i < json_data["data"]["item_list"].Count; i++)
    {
    PresentItemData presentData = new PresentItemData();
    presentData.itemID = int.Parse(json_data["data"]["item_list"][i]["item_id"].ToString());
    presentData.categoryID = int.Parse(json_data["data"]["item_list"][i]["item_category"].ToString());
    presentData.itemName = json_data["data"]["item_list"][i]["item_name"].ToString();
    presentData.itemNum = int.Parse(json_data["data"]["item_list"][i]["item_num"].ToString());
    commonDialogData.itemDataList.Add(presentData);
    }

    arenaControl.GetCommonDialogManager().CreateCommonDialog(commonDialogData, AppConfig.DIALOG_TYPE.PRESENT);
    commonDialogData = null;
  }

  //to my page
  public void GotoMyPage(){
    // Locks input so that nothing else responds while the page loads.
    btnManager.SetUsedBtn(true);
    PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
  }
  }
