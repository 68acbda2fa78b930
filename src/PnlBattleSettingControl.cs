/*
 * Runs the battle setup screen: a Unity coroutine fetches deck and rank data, rank tables and
 * navigator lines from the server, then shows the deck page, from which the player moves to
 * battle-mode or country selection and on to matching. Each request goes through
 * Connect.WaitForPost with one of the callback methods near the end. Their INIT case adds post
 * fields and their FINISH case parses the reply into deck_jsonData or manage_jsonData, so code
 * reading those fields runs right after the matching yield. The saved battle mode picks the path:
 * 0 loads rank dialogs and versus lines, other values with the navigator on load practice lines,
 * and 2 skips navigator and music and jumps straight to country selection with a preset deck. A
 * button lock in btnManager, checked by the click handlers, blocks input while work runs, and
 * several coroutines release it when they finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PnlBattleSettingControl : PageBaseControl
{
	/// <summary>
	/// The three pages of the screen; SetBattleSettingMode shows exactly one of them, and
	/// OnClickReturn uses the current one to decide where back leads.
	/// </summary>
	public enum SETTING_PHASE
	{
		DECK_SELECT_MODE,
    BATTLE_MODE,
    COUNTRY_SELECT_MODE,
	}

  [SerializeField] private GameObject					deckSelectPage;
  [SerializeField] private GameObject					battleSelectPage;
  [SerializeField] private GameObject					countrySelectPage;
  private PnlRankDescDialog						pnlRankDescDialog;
  private PnlRankingReward						pnlRankingRewardDialog;
  /// <summary>
  /// Starts as BATTLE_MODE, but Start switches to DECK_SELECT_MODE before releasing the button
  /// lock, so the deck page is the first one shown.
  /// </summary>
  private SETTING_PHASE								settingPhase = SETTING_PHASE.BATTLE_MODE;
  [SerializeField] private WgtNaviCharacterManager naviManager;
  /// <summary>
  /// Navigator lines per page, keyed by the position of each entry in the server reply cast to that
  /// page's line enum; SetBattleSettingMode looks up a random key, so each dictionary needs entries
  /// up to the highest key it can pick.
  /// </summary>
  private Dictionary<NaviSerifConfig.BS_PVP_SELECT_DECK_SERIF_TYPE, NaviData>		dict_PVP_DeckNaviData = new Dictionary<NaviSerifConfig.BS_PVP_SELECT_DECK_SERIF_TYPE, NaviData>();
  private Dictionary<NaviSerifConfig.BS_PRACTICE_SELECT_DECK_SERIF_TYPE, NaviData> dict_PracticeDeckNaviData = new Dictionary<NaviSerifConfig.BS_PRACTICE_SELECT_DECK_SERIF_TYPE, NaviData>();
  private Dictionary<NaviSerifConfig.BS_SELECT_MODE_SERIF_TYPE, NaviData>	dict_SelectModeNaviData = new Dictionary<NaviSerifConfig.BS_SELECT_MODE_SERIF_TYPE, NaviData>();
  private Dictionary<NaviSerifConfig.BS_SELECT_COUNTRY_SERIF_TYPE, NaviData> dict_SelectCountryNaviData = new Dictionary<NaviSerifConfig.BS_SELECT_COUNTRY_SERIF_TYPE, NaviData>();

  /// <summary>
  /// Reply of the latest rank, reward, navigator or deck request; each of those callbacks
  /// overwrites it, so it is read right after the post it belongs to.
  /// </summary>
  private JsonData manage_jsonData = null;
  /// <summary>
  /// Reply of the ready request, replaced later by the reply to the deck submission; it is handed
  /// to each page's Init.
  /// </summary>
  private JsonData deck_jsonData = null;
  private JsonData matching_jsonData = null;
  /// <summary>
  /// One post field is reused by every request, so only the request currently being awaited is
  /// checked through it.
  /// </summary>
  private Connect.WaitForPost	post;
  private BtnManager btnManager;
  private AudioClip bgmClip = null;

  /// <summary>
  /// naviID and pageID are sent as cid and pid by GET_NAVI_DATA, so pageID has to be set before
  /// each navigator request starts.
  /// </summary>
  private int naviID = 0;
  private int pageID = 0;
  /// <summary>
  /// Read from UserConfig in Start: 0 takes the rank path, 1 leads back to SoloTop from the deck
  /// page, 2 skips navigator and music and jumps to country selection.
  /// </summary>
  private int battleMode = 0;
  private bool readBasicDeckFlg = false;
  private Texture texRank;

  /// <summary>
  /// Restored in Start and saved through UserConfig.SetBattleFieldMode each time the field buttons
  /// are toggled.
  /// </summary>
  private AppConfig.FIELD_TYPE fieldType = AppConfig.FIELD_TYPE.NORMAL;  // フィールドタイプ
  [SerializeField] GameObject wgtChangeFieldBtn;
  [SerializeField] UISprite SprNormalFieldBtn;  // 通常フィールドボタン
  [SerializeField] UISprite SprSimpleFieldBtn;  // 簡易フィールドボタン
  private BattleSettingDeckData selectDeckData;

  public override void Awake()
  {
    base.Awake();
  }

  /// <summary>
  /// Every server step sends the player to the error scene on a connection error or a status other
  /// than "ok", so later steps can read the earlier replies.
  /// </summary>
  private IEnumerator Start()
  {
    init();

    AndroidBackButtonMgr.self.Push(this, "OnClickReturn");

    btnManager = m_PageBaseMenuControl.GetBtnManager();

    //モード取得
    battleMode = UserConfig.GetBattleSettingMode();

    // フィールドタイプを取得
    fieldType = (AppConfig.FIELD_TYPE)UserConfig.GetBattleFieldMode();
    // The sprites start in the normal-field layout; for a saved simple field they swap positions,
    // tint and depth, so the simple button sits in front (white, depth 7) and the normal one
    // behind (gray, depth 6), the same tint and depth the toggle animation leaves.
    if (fieldType == AppConfig.FIELD_TYPE.SIMPLE){
      Vector3 work = SprNormalFieldBtn.transform.localPosition;
      SprNormalFieldBtn.transform.localPosition = SprSimpleFieldBtn.transform.localPosition;
      SprSimpleFieldBtn.transform.localPosition = work;
      SprNormalFieldBtn.color = Color.gray;
      SprSimpleFieldBtn.color = Color.white;
      SprNormalFieldBtn.depth = 6;
      SprSimpleFieldBtn.depth = 7;
    }

    PnlLoading.self.LoadStart();

    //●　01.初期設定
    if (IsEnableNavi())
    {
      naviID = UserConfig.GetNaviID();
      naviManager.InitNavi(naviID, SoundManager.Instance);
      // Waits one frame at a time until the navigator has finished loading.
      while (!naviManager.GetLoadEndNavi())
      {
        yield return null;
      }
    }

    // デッキ情報とランク情報
    {
      post = null;
      // PVP_READY stores this reply in deck_jsonData, which also supplies the rank and rank point
      // read below.
      post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_SETTING_PVP_READY, Connect.ResultType.JSON, true, false, new ConnctCallback(PVP_READY), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      string status = deck_jsonData["status"].ToString();

      if (status != "ok")
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      int rankID = int.Parse(deck_jsonData["data"]["rank_list"]["rank"].ToString());
      // The rank is padded to three digits, so rank 7 gives asset name "007"; the same name is
      // used for the download and for the texture lookup.
      string assetName = rankID.ToString("D3");
      DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
      DownLoadManager.self.LoadStart();
      while (!DownLoadManager.self.GetLoadEnd())
      {
        yield return null;
      }

      texRank = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
    }

    if (battleMode == 0)
    {
      // pageID is sent as pid with the next navigator request: 3 on this path, 4 on the other.
      pageID = 3;

      //●　02.ランクリスト取得
      post = null;
      post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_RANK_LIST, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_RANK), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      string status = manage_jsonData["status"].ToString();

      if (status != "ok")
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      {
        // The dialog is made a child of this page and reset to local origin and unit scale before
        // its component is fetched.
        var obj = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankList/PnlRankDescDialog")) as GameObject;
        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        pnlRankDescDialog = obj.GetComponent<PnlRankDescDialog>();

        // The rank point comes from the ready reply, not from the rank list, so deck_jsonData must
        // still hold that reply here.
        int rankPoint = int.Parse(deck_jsonData["data"]["rank_list"]["point"].ToString());
        if (pnlRankDescDialog != null)
        {
          pnlRankDescDialog.Init(manage_jsonData, rankPoint);
        }
      }

      //●　03.ランク報酬取得
      post = null;
      // The reward list reuses the GET_RANK callback, which only parses the reply into
      // manage_jsonData.
      post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_RP_REWARD_LIST, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_RANK), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      status = manage_jsonData["status"].ToString();

      if (status != "ok")
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      {
        var obj = Instantiate(Resources.Load("Prefabs/SceneMenu/Common/RankingReward/PnlRankingReward")) as GameObject;
        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        pnlRankingRewardDialog = obj.GetComponent<PnlRankingReward>();

        if (pnlRankingRewardDialog != null)
        {
          pnlRankingRewardDialog.Init(manage_jsonData);
        }
      }
    }
    else
    {
      pageID = 4;
    }

    if (IsEnableNavi())
    {
      //●　04.ナビ設定を読み込む
      post = new Connect.WaitForPost(ConnectConfig.ApiType.NAVI_GET_DATA, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_NAVI_DATA), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      {
        string status = manage_jsonData["status"].ToString();

        if (status != "ok")
        {
          ErrorSceneManager.GotoErrorScene();
          yield break;
        }
      }

      // Entry n of the reply becomes key n of the page's line enum, so the reply order decides
      // which line each key gets; an entry without asset_name, or with "-", gets no voice clip.
      if (battleMode == 0)
      {
        var naviCnt = 0;
        NaviData naviData;
        while (manage_jsonData["data"].Count > naviCnt)
        {
          naviData = new NaviData();
          naviData.text = manage_jsonData["data"][naviCnt]["text"].ToString();
          naviData.faceID = (AppConfig.NAVI_FACE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["expression_id"].ToString()));
          naviData.poseID = (AppConfig.NAVI_POSE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["pose_id"].ToString()));
          if (((IDictionary)manage_jsonData["data"][naviCnt]).Contains("asset_name"))
          {
            string assetName = manage_jsonData["data"][naviCnt]["asset_name"].ToString();
            if (assetName != "-")
            {
              // The callback writes the loaded clip into naviData; the yield holds the loop until
              // the load coroutine ends.
              yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (asset) => { naviData.clipVoice = asset; });
            }
          }
          //見やすいように型を指定してつめなおす
          NaviSerifConfig.BS_PVP_SELECT_DECK_SERIF_TYPE naviConfig = (NaviSerifConfig.BS_PVP_SELECT_DECK_SERIF_TYPE)naviCnt;
          dict_PVP_DeckNaviData.Add(naviConfig, naviData);

          ++naviCnt;
        }
      }else{
        var naviCnt = 0;
        NaviData naviData;
        while (manage_jsonData["data"].Count > naviCnt)
        {
          naviData = new NaviData();
          naviData.text = manage_jsonData["data"][naviCnt]["text"].ToString();
          naviData.faceID = (AppConfig.NAVI_FACE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["expression_id"].ToString()));
          naviData.poseID = (AppConfig.NAVI_POSE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["pose_id"].ToString()));
          //見やすいように型を指定してつめなおす
          NaviSerifConfig.BS_PRACTICE_SELECT_DECK_SERIF_TYPE naviConfig = (NaviSerifConfig.BS_PRACTICE_SELECT_DECK_SERIF_TYPE)naviCnt;
          if (((IDictionary)manage_jsonData["data"][naviCnt]).Contains("asset_name"))
          {
            string assetName = manage_jsonData["data"][naviCnt]["asset_name"].ToString();
            if (assetName != "-")
            {
              yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (asset) => { naviData.clipVoice = asset; });
            }
          }
          dict_PracticeDeckNaviData.Add(naviConfig, naviData);

          ++naviCnt;
        }
      }

      //●　05.次のページ設定にむかう
      pageID = 2;

      post = new Connect.WaitForPost(ConnectConfig.ApiType.NAVI_GET_DATA, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_NAVI_DATA), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      {
        string status = manage_jsonData["status"].ToString();

        if (status != "ok")
        {
          ErrorSceneManager.GotoErrorScene();
          yield break;
        }
      }

      {
        var naviCnt = 0;
        {
          NaviData naviData;
          while (manage_jsonData["data"].Count > naviCnt)
          {
            naviData = new NaviData();
            naviData.text = manage_jsonData["data"][naviCnt]["text"].ToString();
            naviData.faceID = (AppConfig.NAVI_FACE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["expression_id"].ToString()));
            naviData.poseID = (AppConfig.NAVI_POSE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["pose_id"].ToString()));
            //見やすいように型を指定してつめなおす
            NaviSerifConfig.BS_SELECT_MODE_SERIF_TYPE naviConfig = (NaviSerifConfig.BS_SELECT_MODE_SERIF_TYPE)naviCnt;
            if (((IDictionary)manage_jsonData["data"][naviCnt]).Contains("asset_name"))
            {
              string assetName = manage_jsonData["data"][naviCnt]["asset_name"].ToString();
              if (assetName != "-")
              {
                yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (asset) => { naviData.clipVoice = asset; });
              }
            }
            dict_SelectModeNaviData.Add(naviConfig, naviData);

            ++naviCnt;
          }
        }
      }

      //●　05.次のページ設定にむかう
      pageID = 5;

      post = new Connect.WaitForPost(ConnectConfig.ApiType.NAVI_GET_DATA, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_NAVI_DATA), null, 3f);
      yield return post;

      if (post.con.errorType != ConnectConfig.ErrorType.NONE)
      {
        ErrorSceneManager.GotoErrorScene();
        yield break;
      }

      {
        string status = manage_jsonData["status"].ToString();

        if (status != "ok")
        {
          ErrorSceneManager.GotoErrorScene();
          yield break;
        }
      }

      {
        var naviCnt = 0;
        {
          NaviData naviData;
          while (manage_jsonData["data"].Count > naviCnt)
          {
            naviData = new NaviData();
            naviData.text = manage_jsonData["data"][naviCnt]["text"].ToString();
            naviData.faceID = (AppConfig.NAVI_FACE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["expression_id"].ToString()));
            naviData.poseID = (AppConfig.NAVI_POSE_TYPE)(int.Parse(manage_jsonData["data"][naviCnt]["pose_id"].ToString()));
            //見やすいように型を指定してつめなおす
            NaviSerifConfig.BS_SELECT_COUNTRY_SERIF_TYPE naviConfig = (NaviSerifConfig.BS_SELECT_COUNTRY_SERIF_TYPE)naviCnt;
            if (((IDictionary)manage_jsonData["data"][naviCnt]).Contains("asset_name"))
            {
              string assetName = manage_jsonData["data"][naviCnt]["asset_name"].ToString();
              if (assetName != "-")
              {
                yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (asset) => { naviData.clipVoice = asset; });
              }
            }
            dict_SelectCountryNaviData.Add(naviConfig, naviData);

            ++naviCnt;
          }
        }
      }

    }

    if (IsEnableBGM())
    {
      //曲データ
      string assetName = "BGM07_loop";
      SoundManager.Instance.PlayBGM(assetName);
    }

    //UI更新
    SetBattleSettingMode(SETTING_PHASE.DECK_SELECT_MODE);

    // Mode 2 arrives with a deck already chosen in PnlDeckSelectControl and a country in
    // StoryGlobal, and goes straight to country selection with them; the loading overlay is closed
    // only in the other branch, after a half-second pause.
    if (battleMode == 2)
    {
      //いきなりデッキ選択処理へ飛ばす
      SetSelectDeckData(PnlDeckSelectControl.selectDeckData);
      SelectCountry((TCGCommon.COUNTRY)StoryGlobal.selectedCountryId);
    }
    else
    {
      yield return new WaitForSeconds(0.50f);
      PnlLoading.self.LoadEnd();
    }

    
    // Releases the button lock that OnClickReturn and OnClickChangeField check before acting.
    btnManager.SetUsedBtn(false);
  }

  /// <summary>
  /// Drops the page's references to its pages, line tables, rank texture and button manager before
  /// calling destroy.
  /// </summary>
  void OnDestroy()
  {
    deckSelectPage = null;
    dict_PVP_DeckNaviData = null;
    dict_PracticeDeckNaviData = null;
    dict_SelectModeNaviData = null;
    dict_SelectCountryNaviData = null;
    texRank = null;
    btnManager = null;
    destroy();
  }

  //●　ナビ使用するかどうか
  bool IsEnableNavi()
  {
    // Reads the saved mode on every call instead of the battleMode field; IsEnableBGM uses the
    // same test, so navigator and music are off together only in mode 2.
    return (UserConfig.GetBattleSettingMode() != 2);
  }
  //●　BGM使用するかどうか
  bool IsEnableBGM()
  {
    return (UserConfig.GetBattleSettingMode() != 2);
  }
  //●　UI更新
  public void SetBattleSettingMode(SETTING_PHASE mode)
  {
    // All three pages are hidden first, then only the page for the phase is shown and its Init is
    // called again with this controller and the current data, so every phase change re-initialises
    // that page.
    int index = 0;
    settingPhase = mode;

    naviManager.SetNaviActive(IsEnableNavi());

    deckSelectPage.SetActive(false);
    battleSelectPage.SetActive(false);
    countrySelectPage.SetActive(false);
    switch (settingPhase)
    {
      case SETTING_PHASE.DECK_SELECT_MODE:
        // The field toggle is visible only on the battle-mode page.
        wgtChangeFieldBtn.SetActive(false);
        if (IsEnableNavi())
        {
            if (battleMode == 0)
            {
              // Random.Range with integers excludes the upper bound: Range(0, 2) gives 0 or 1, so
              // keys 0 and 1 must exist; Range(0, 3) below gives 0, 1 or 2.
              index = UnityEngine.Random.Range(0, 2);
              naviManager.SetNaviData(dict_PVP_DeckNaviData[(NaviSerifConfig.BS_PVP_SELECT_DECK_SERIF_TYPE)index]);
            }
            else
            {
              index = UnityEngine.Random.Range(0, 2);
              naviManager.SetNaviData(dict_PracticeDeckNaviData[(NaviSerifConfig.BS_PRACTICE_SELECT_DECK_SERIF_TYPE)index]);
            }
        }

        deckSelectPage.SetActive(true);
        deckSelectPage.GetComponent<WgtDeckSelect>().Init(this, deck_jsonData);
        break;
      case SETTING_PHASE.BATTLE_MODE:
        if (IsEnableNavi())
        {
          index = UnityEngine.Random.Range(0, 3);
          naviManager.SetNaviData(dict_SelectModeNaviData[(NaviSerifConfig.BS_SELECT_MODE_SERIF_TYPE)index]);
        }

        wgtChangeFieldBtn.SetActive(true);
        battleSelectPage.SetActive(true);
        // The battle page also gets the chosen deck and the rank texture loaded in Start.
        battleSelectPage.GetComponent<WgtPVPBattleModeSelect>().Init(this, deck_jsonData, selectDeckData, texRank);
        break;
      case SETTING_PHASE.COUNTRY_SELECT_MODE:
        if (IsEnableNavi())
        {
          index = UnityEngine.Random.Range(0, 2);
          naviManager.SetNaviData(dict_SelectCountryNaviData[(NaviSerifConfig.BS_SELECT_COUNTRY_SERIF_TYPE)index]);
        }

        wgtChangeFieldBtn.SetActive(false);
        countrySelectPage.SetActive(true);
        countrySelectPage.GetComponent<WgtPracticeCountrySelect>().Init(this, deck_jsonData, selectDeckData);
        break;
    }

    if (IsEnableNavi())
    {
      naviManager.PlayVoice();
    }
  }

  public void SetSelectDeckData(BattleSettingDeckData data)
  {
    selectDeckData = data;
  }

  public void OpenBattleSettingRankDialog()
  {
    if (pnlRankDescDialog != null)
    {
      pnlRankDescDialog.OpenRankDescDialog();
    }
  }


  public void OpenBattleSettingRewardDialog()
  {
    if (pnlRankingRewardDialog != null)
    {
      pnlRankingRewardDialog.OpenRewardDialog();
    }
  }

  public void GotoMacthing()
  {
    // Submits the deck held in selectDeckData, so SetSelectDeckData has to be called before this.
    StartCoroutine("LoadSetDeck");
  }

  private IEnumerator LoadSetDeck()
  {


    //●　選択したデッキをサーバーに送信
    post = new Connect.WaitForPost(ConnectConfig.ApiType.SET_BTL_DECK_NO, Connect.ResultType.JSON, true, false, new ConnctCallback(SET_BATTLE_DECK), null, 3f);
    yield return post;

    if (post.con.errorType != ConnectConfig.ErrorType.NONE)
    {
      ErrorSceneManager.GotoErrorScene();
      yield break;
    }

    string status = deck_jsonData["status"].ToString();

    if (status != "ok")
    {
      ErrorSceneManager.GotoErrorScene();
      yield break;
    }


    //●　マッチングへ
    UserConfig.SetNaviID(selectDeckData.countryID);
    LoadTransition.Load("Room", 0.2f, Color.black, null, null);
    yield return null;
  }


  // デッキ初期化
  public void OpenReadDeck(BattleSettingDeckData data)
  {
    selectDeckData = data;
    StartCoroutine ("LoadReadDeck");
  }
  // デッキ初期化
  private IEnumerator LoadReadDeck(){
    PnlLoadingShort.self.LoadStart ();
 
    //読み直しも兼ねて
    //デッキデータ取得
    post = new Connect.WaitForPost(ConnectConfig.ApiType.EDIT_DECK_GET_DECK, Connect.ResultType.JSON, true, false, new ConnctCallback(GET_DECK), null, 3f);
    yield return post;

    if (post.con.errorType != ConnectConfig.ErrorType.NONE){
      ErrorSceneManager.GotoErrorScene();
      yield break;
    }

    string status = manage_jsonData["status"].ToString();

    if (status != "ok"){
      PnlLoading.self.LoadEnd();
      ErrorSceneManager.GotoErrorScene();
      yield break;
    }

    List<ReadCardData> readCardList = new List<ReadCardData>();

    string deckName = manage_jsonData["data"]["deck_name"].ToString();

    int soulNum = manage_jsonData["data"]["pon"].Count;

    string[] soulBurstText = new string[soulNum];
    int soulCnt = 0;
    while (soulCnt < soulNum)
    {
      soulBurstText[soulCnt] = manage_jsonData["data"]["pon"][soulCnt]["message"].ToString();
      ++soulCnt;
    }

    //デッキ読み込み開始
    if (((IDictionary)manage_jsonData["data"]).Contains("card_list"))
    {
      var cnt = 0;

      while (manage_jsonData["data"]["card_list"].Count > cnt)
      {
        ReadCardData readCardData = new ReadCardData();
        readCardData.id = manage_jsonData["data"]["card_list"][cnt]["id"].ToString();

        bool sameFlg = false;

        //カードが存在しなければ新規格納
        int deckCardcnt = 0;
        // Linear search over the cards merged so far.
        while (readCardList.Count > deckCardcnt)
        {
          string cardID = readCardList[deckCardcnt].id;

          //数枚目のカードを見つけた時の記録
          if (readCardData.id == cardID)
          {
            sameFlg = true;
            int cardNum = int.Parse(readCardList[deckCardcnt].num);
            ++cardNum;
            readCardList[deckCardcnt].num = cardNum.ToString();
            break;
          }

          ++deckCardcnt;
        }

        if (!sameFlg)
        {
          readCardData.cost = manage_jsonData["data"]["card_list"][cnt]["cost"].ToString();
          readCardData.num = "1";

          //テクスチャ再読み込み
          string assetName = readCardData.id;
          // Each new card waits for its own texture download before the next reply entry is read.
          DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
          DownLoadManager.self.LoadStart();
          while (!DownLoadManager.self.GetLoadEnd())
          {
            yield return null;
          }
          readCardData.tex = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);

          readCardList.Add(readCardData);
        }
        ++cnt;
      }
    }

    // The panel is parented to this page and given the merged list, the deck name and the deck's
    // country id.
    var obj = Instantiate(Resources.Load<GameObject>("Prefabs/SceneMenu/Common/PnlReadDeck"));
    obj.transform.parent = gameObject.transform;
    obj.transform.localScale = Vector3.one;
    obj.GetComponent<PnlReadDeck>().Init(readCardList, deckName,selectDeckData.countryID);
    obj = null;
    readCardList.Clear();
    readCardList = null;

    // Releases the button lock before closing the short loading overlay.
    btnManager.SetUsedBtn(false);

    PnlLoadingShort.self.LoadEnd();

    yield return null;
  }
  
  public void OnClickChangeField()
  {

    // Ignored while the lock is held; UpDeckChangeBtn releases it when its animation ends, so a
    // second press cannot start during the swap.
    if (!btnManager.GetUsedBtn())
    {
      SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false);
      btnManager.SetUsedBtn(true);

      // The button for the new field type moves up to the front and the other moves down; the new
      // type is saved at once, before the animation ends.
      if (fieldType == AppConfig.FIELD_TYPE.NORMAL) {
        fieldType = AppConfig.FIELD_TYPE.SIMPLE;
        StartCoroutine (UpDeckChangeBtn (SprSimpleFieldBtn));
        StartCoroutine (DownDeckChangeBtn (SprNormalFieldBtn));
      } else {
        fieldType = AppConfig.FIELD_TYPE.NORMAL;
        StartCoroutine (DownDeckChangeBtn (SprSimpleFieldBtn));
        StartCoroutine (UpDeckChangeBtn (SprNormalFieldBtn));
      }

      UserConfig.SetBattleFieldMode ((int)fieldType);

    }
  }

  /// <summary>
  /// Moves the sprite along an ellipse of radius 90 across and 30 up, from -30 to 150 degrees in
  /// 20-degree steps, one step per frame: ten frames, from about (77.9, -15) to (-77.9, 15). Depth
  /// 7 is set on the frames while the angle is at most 90.
  /// </summary>
  private IEnumerator UpDeckChangeBtn(UISprite sprBtn){
    float posY = 0f;
    float posX = 0f;
    float vol = -30f;

    sprBtn.color = Color.white;

    while (vol < 160f) {
      if (vol <= ((90f))) {
        sprBtn.depth = 7;
      }

      // 0.017453292 is pi/180, turning degrees into radians.
      float radian = 0.017453292f * vol;
      posY = Mathf.Sin (radian) * 30f;
      posX = Mathf.Cos (radian) * 90f;

      vol += 20f;
      sprBtn.transform.localPosition = new Vector3 (posX, posY, 0f);
      yield return null;
    }
    btnManager.SetUsedBtn(false);
  }

  /// <summary>
  /// The opposite path, 150 to 330 degrees in ten frames, from about (-77.9, 15) back to (77.9,
  /// -15), so the two buttons trade places; it sets gray and depth 6 and leaves the button lock to
  /// UpDeckChangeBtn.
  /// </summary>
  private IEnumerator DownDeckChangeBtn(UISprite sprBtn){
    float posY = 0f;
    float posX = 0f;
    float vol = 150f;

    sprBtn.color = Color.gray;

    while (vol < 340f) {
      if (vol <= (180f)) {
        sprBtn.depth = 6;
      }

      float radian = 0.017453292f * vol;
      posY = Mathf.Sin (radian) * 30f;
      posX = Mathf.Cos (radian) * 90f;

      vol += 20f;
      sprBtn.transform.localPosition = new Vector3 (posX, posY, 0f);

      yield return null;
    }

  }


  /// <summary>
  /// The Android back handler is popped first; on the deck page back leaves the screen (SoloTop for
  /// mode 1, MyPage otherwise), on the other two pages it returns to the deck page.
  /// </summary>
  public void OnClickReturn()
  {
    if (!btnManager.GetUsedBtn())
    {
      AndroidBackButtonMgr.self.Pop();
      SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false);
      btnManager.SetUsedBtn(true);

      switch (settingPhase)
      {
        case SETTING_PHASE.DECK_SELECT_MODE:
          switch (battleMode)
          {
            case 1:
              PageManager.LoadPage(PageManager.Pages.SoloTop, 0.20f);
              break;
            default:
              PageManager.LoadPage(PageManager.Pages.MyPage, 0.20f);
              break;
          }
          break;
        case SETTING_PHASE.BATTLE_MODE:
        case SETTING_PHASE.COUNTRY_SELECT_MODE:
          SetBattleSettingMode(SETTING_PHASE.DECK_SELECT_MODE);
          break;
      }
    }
  }

  /// <summary>
  /// Called when a dialog's tween finishes, to release the button lock.
  /// </summary>
  public void OnFinishedTweenDialog()
  {
    btnManager.SetUsedBtn(false);
  }


  /// <summary>
  /// The callbacks share one pattern: INIT adds post fields, FINISH parses container.text with
  /// LitJson into a field, and VALIDATE and ERROR do nothing, leaving failures to the caller's
  /// errorType check.
  /// </summary>
  private void GET_RANK(ConnectStatus stat, ref ConnectContainer container)
  {
    switch (stat)
    {
      case ConnectStatus.INIT:
        break;
      case ConnectStatus.VALIDATE:
        break;
      case ConnectStatus.FINISH:
        string txtjson = container.text;
        manage_jsonData = JsonMapper.ToObject(txtjson);
        break;
      case ConnectStatus.ERROR:
        break;
    }
  }


  private void PVP_READY(ConnectStatus stat, ref ConnectContainer container)
  {
    switch (stat)
    {
      case ConnectStatus.INIT:
        break;
      case ConnectStatus.VALIDATE:
        break;
      case ConnectStatus.FINISH:
        string txtjson = container.text;
        deck_jsonData = JsonMapper.ToObject(txtjson);
        break;
      case ConnectStatus.ERROR:
        break;
    }
  }

  /// <summary>
  /// selectDeckData must be set before the post starts, since INIT reads its deckID.
  /// </summary>
  private void SET_BATTLE_DECK(ConnectStatus stat, ref ConnectContainer container)
  {
    switch (stat)
    {
      case ConnectStatus.INIT:
        container.post.Add("dno", selectDeckData.deckID.ToString());
        break;
      case ConnectStatus.VALIDATE:
        break;
      case ConnectStatus.FINISH:
        string txtjson = container.text;
        deck_jsonData = JsonMapper.ToObject(txtjson);
        break;
      case ConnectStatus.ERROR:
        break;
    }
  }
  /// <summary>
  /// Sends naviID as cid and the current pageID as pid, both read when the request begins.
  /// </summary>
  private void GET_NAVI_DATA(ConnectStatus stat, ref ConnectContainer container)
  {
    switch (stat)
    {
      case ConnectStatus.INIT:
        container.post.Add("cid", naviID.ToString());
        container.post.Add("pid", pageID.ToString());
        break;
      case ConnectStatus.VALIDATE:
        break;
      case ConnectStatus.FINISH:
        string txtjson = container.text;
        manage_jsonData = JsonMapper.ToObject(txtjson);
        break;
      case ConnectStatus.ERROR:
        break;
    }
  }


  private void GET_DECK(ConnectStatus stat, ref ConnectContainer container){
    switch (stat){
    case ConnectStatus.INIT:
      container.post.Add("dno", selectDeckData.deckID.ToString());
      container.post.Add("cid", selectDeckData.countryID.ToString());
      break;
    case ConnectStatus.VALIDATE:
      break;
    case ConnectStatus.FINISH:
      string txtjson = container.text;
      manage_jsonData = JsonMapper.ToObject(txtjson);
      break;
    case ConnectStatus.ERROR:
      break;
    }
  }


  // 国から直接デッキを選択する
  public void SelectCountry(TCGCommon.COUNTRY country)
  {
    var countryselect = countrySelectPage.GetComponent<WgtPracticeCountrySelect>();
    countryselect.Init(this, deck_jsonData, selectDeckData);
    countryselect.SeleCountryAndGotoMatching(country);
  }
}

/// <summary>
/// Plain pair of a country id and its display name.
/// </summary>
public class BattleSettingCountryData
{
  public int countryID;
  public string countryName;
}
