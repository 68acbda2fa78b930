/*
 * Runs the arena screen. On start, a coroutine sends three server requests one after another:
 * payment status, the store item list and the arena param. The param picks the first page.
 * GotoPage hides all four page panels and starts the loader for the chosen state. Each loader
 * posts a request, parses the reply into a JsonData field and passes it to that page's component.
 * The shared jsonData field is overwritten by most replies, while navi, deck-card and
 * selected-card replies keep their own fields. A paid entry goes through the purchaser and
 * continues into the entry request once the purchase succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using static ConnectConfig;
using static Connect;
using com.adjust.sdk;

/// <summary>
/// アリーナを管理するクラス
/// </summary>
public class PnlArenaControl : PageBaseControl{
    //パネル管理
    [SerializeField]private GameObject PnlTopPage;
    /// <summary>
    /// These are the page roots GotoPage switches between. All four are deactivated on each page
    /// change, and the chosen state then re-enables the one it needs.
    /// </summary>
    [SerializeField]private GameObject PnlSelectCountryPage;
    [SerializeField]private GameObject PnlAdmissionPage;
    [SerializeField]private GameObject PnlArenaEditDeckPage;
    //カスタム
    [SerializeField]private GameObject BtnEntry;
    [SerializeField]private GameObject BtnEditDeck;
    //報酬受け取りウィンドウ
    [SerializeField]
    private TweenScale tweenRewardWindow = null;
    
	//ナビキャラマネージャー
	[SerializeField]
	private WgtNaviCharacterManager naviManager = null;
	//状態
    public enum ARENA_PAGE_TYPE{
		/// <summary>
		/// The startup param can select TOP, ADMISSION, EDIT_DECK or BATTLE_RESULT. COUNTRY_SELECT
		/// is only reached after a successful entry request. BATTLE_RESULT reuses the deck page but
		/// skips the selected-card request.
		/// </summary>
		TOP = 0,
		ADMISSION,
		EDIT_DECK,
		BATTLE_RESULT,
		COUNTRY_SELECT,
		MAX,
	}
	//状態保持
	public ARENA_PAGE_TYPE entryMode;
	
	//エントリーステータス
	private int entryTypeID = 0;        //課金チケットフラグ
	
	//国状態
	private int countryID;
	
	//ボタン管理
	private BtnManager btnManager;
	
	//Connect - json
	private JsonData jsonData;
	//ナビキャラ
	private JsonData navi_jsonData;
	//デッキ編成
	private JsonData editDeck_jsonData;
	//選択カード
	private JsonData pickCard_jsonData;
	//ミッション
	private JsonData msnJsonData;
	/// <summary>
	/// The navi data request sends naviID and pageID as its cid and pid post fields, so both must
	/// be set before that request is created. LoadArena sets them from PlayerPrefs (default 2) and
	/// 8, and LoadAdmission sets them from the country reply and 9.
	/// </summary>
	private int naviID;
	private int pageID;
	
	/// <summary>
	/// This stays null unless the payment status reply has a non-empty data object. At startup,
	/// "-1" opens the age-check dialog. In EntryArena, "1" blocks the paid entry type. Any other
	/// value, including null, lets paid entry proceed.
	/// </summary>
	private string paymentID = null;
    //課金
    private string item_code = null;
    /// <summary>
    /// This is the price string of the first store item. It is parsed as an int for the purchaser,
    /// passed as text to the top page, and parsed as a double for the revenue event, so a
    /// non-numeric value throws in those parses.
    /// </summary>
    private string payNum = null;
    private string receipt = null;
	public override void Awake(){
		base.Awake();
	}
	void Start(){
		init();
		
	    //BtnManager取得
	    btnManager = GetBtnManager();
        StartCoroutine("LoadEntry");
        // Registers OnClickReturn as the back-button handler. OnClickReturn and CommonDialog pop
        // it again before leaving for MyPage.
        AndroidBackButtonMgr.self.Push(this, "OnClickReturn");
    }
	
 	/// <summary>
 	/// Drops the navi and button manager references before calling destroy(). Unity stops the
 	/// coroutines this component started once it is destroyed, so pending loaders do not resume
 	/// afterwards.
 	/// </summary>
 	void OnDestroy(){
 		naviManager = null;
 		btnManager = null;
 		destroy();
 	}
 	
 	IEnumerator LoadEntry(){
        //3フレーム遅延
        yield return null;
        yield return null;
        yield return null;
        
        string[] assetName = { "BGM09_intro", "BGM09_loop" };
        SoundManager.Instance.PlayComboBGM(assetName);
        m_PageBaseMenuControl.LoadUserDataStart();
        // Polls once per frame for as long as LoadUserDataEnd returns true, so none of the
        // requests below are sent until it returns false.
        while(m_PageBaseMenuControl.LoadUserDataEnd()){
            yield return null;
        }

        //課金ステータス
        WaitForPost post = null;
        // Posts the fixed storeId field. The reply lands in jsonData, which the next two requests
        // overwrite, so the payment value is read out right after this request and kept in
        // paymentID.
        post = new WaitForPost(ApiType.GET_PAYMENT_STATUS, ResultType.JSON, true, false,
        delegate(ConnectStatus stat, ref ConnectContainer container){
            switch(stat){
            case ConnectStatus.INIT:
                container.post.Add("storeId", "101");
                break;

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                string json = container.text;
                this.jsonData = LitJson.JsonMapper.ToObject(json);
                break;

            case ConnectStatus.ERROR:
                break;
            }
        }, null, 3.0f);
        yield return post;
        // A connection error or a status other than "ok" sends the app to the error scene and ends
        // the coroutine. The later requests follow the same two-step check.
        if (post.con.errorType != WaitForPost.ERROR_TYPE.NONE) {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        string status = this.jsonData["status"].ToString();
        if (status != "ok") {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        // An empty data object leaves paymentID null, which matches neither "-1" here nor "1" in
        // EntryArena.
        if (0 < jsonData["data"].Count) {
            paymentID = jsonData["data"]["payment"].ToString();
        }
        //課金制限
        if (paymentID == "-1") {
            GameObject prefAgeCheckObj = (GameObject)Instantiate(Resources.Load("Prefabs/Common/AgeCheck/PnlAgeCheckDialog_B"));
            prefAgeCheckObj.transform.parent = this.gameObject.transform;
            prefAgeCheckObj.transform.localPosition = Vector3.zero;
            prefAgeCheckObj.transform.localScale = Vector3.one;
            PnlAgeCheckDialog ageCheck = prefAgeCheckObj.GetComponent<PnlAgeCheckDialog>();
            ageCheck.Init(m_PageBaseMenuControl);
            prefAgeCheckObj = null;
        }
        
        post = null;
        //課金
        post = new WaitForPost(ApiType.STORES_NATIVE_LIST, ResultType.JSON, true, false,
        delegate(ConnectStatus stat, ref ConnectContainer container){
            switch(stat){
            case ConnectStatus.INIT:

                break;

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                string json = container.text;
                this.jsonData = LitJson.JsonMapper.ToObject(json);
                break;

            case ConnectStatus.ERROR:
                break;
            }
        }, null, 3.0f);
        yield return post;
        if (post.con.errorType != WaitForPost.ERROR_TYPE.NONE) {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        status = this.jsonData["status"].ToString();
        if (status != "ok") {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        // Only the first item_list entry is used: its item_code becomes the purchase product and
        // its pay_num the price. An empty list makes this index lookup fail.
        item_code = jsonData["item_list"][0]["item_code"].ToString();
        payNum = jsonData["item_list"][0]["pay_num"].ToString();
        // Item_codeの登録
        System.Collections.Generic.List<StoreData> _StoreData = new System.Collections.Generic.List<StoreData >();
        StoreData data = new StoreData();
        data.item_code = item_code;
        data.pay_num = int.Parse( payNum );
        _StoreData.Add(data);
        Purchaser.Instance.InitializePurchasing( _StoreData, UserConfig.productPrefix );	// 購入できる商品を登録
        
        //Paramチェック
        post = new WaitForPost(ApiType.ARENA_GET_PARAM, ResultType.JSON, true, false,
        delegate(ConnectStatus stat, ref ConnectContainer container){
            switch(stat){
            case ConnectStatus.INIT:

                break;

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                string json = container.text;
                this.jsonData = LitJson.JsonMapper.ToObject(json);
                break;

            case ConnectStatus.ERROR:
                break;
            }
        }, null, 3.0f);
        yield return post;
        if (post.con.errorType != WaitForPost.ERROR_TYPE.NONE) {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        status = this.jsonData["status"].ToString();
        if (status != "ok") {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        // Maps the server param to the first page: 0 gives TOP, 1 ADMISSION, 2 EDIT_DECK, and 3 or
        // 4 BATTLE_RESULT. Any other number leaves every page panel untouched and starts no
        // loader. Setting entryMode here is repeated inside GotoPage.
        int mode = int.Parse(this.jsonData["data"]["param"].ToString());
        switch(mode){
        case 0:
            entryMode = ARENA_PAGE_TYPE.TOP;
            GotoPage(ARENA_PAGE_TYPE.TOP);
            break;
        case 1:
            entryMode = ARENA_PAGE_TYPE.ADMISSION;
            GotoPage(ARENA_PAGE_TYPE.ADMISSION);
            break;
        case 2:
            entryMode = ARENA_PAGE_TYPE.EDIT_DECK;
            GotoPage(ARENA_PAGE_TYPE.EDIT_DECK);
            break;
        case 3:
        case 4:
            entryMode = ARENA_PAGE_TYPE.BATTLE_RESULT;
            GotoPage(ARENA_PAGE_TYPE.BATTLE_RESULT);
            break;
        }
    }
    
    public void ArenaRewardItemGet(){
        // Fetches the reward through LoadItemGet. On success, the reply goes to the deck page's
        // reward dialog and the short loading panel is closed. Failures go to the error scene
        // instead, so the short loading panel is only closed on success.
        StartCoroutine("LoadItemGet");
    }
    IEnumerator LoadItemGet(){
        //報酬取得
        WaitForPost post = null;
        post = new WaitForPost(ApiType.ARENA_GET_ITEM, ResultType.JSON, true, false,
        delegate(ConnectStatus stat, ref ConnectContainer container){
            switch(stat){
            case ConnectStatus.INIT:

                break;

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                string json = container.text;
                this.jsonData = LitJson.JsonMapper.ToObject(json);
                break;

            case ConnectStatus.ERROR:
                break;
            }
        }
        , null, 3.0f);
        yield return post;
        if (post.con.errorType != WaitForPost.ERROR_TYPE.NONE) {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        string status = this.jsonData["status"].ToString();
        if (status != "ok") {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        PnlArenaEditDeckPage.GetComponent<PnlArenaEditDeck>().OpenRewardItemGetDialog(this.jsonData);
        PnlLoadingShort.self.LoadEnd();
    }
    
    public void GotoPage(ARENA_PAGE_TYPE type){
        //全てのページを非表示にする
        PnlTopPage.SetActive(false);                //TOP
        PnlAdmissionPage.SetActive(false);          //入場画面
        PnlArenaEditDeckPage.SetActive(false);      //デッキ画面
        PnlSelectCountryPage.SetActive(false);      //国選択表示
        
		// entryMode has to be stored before a loader starts because LoadAdmission and LoadEditDeck
		// branch on it later. For example, both ADMISSION and COUNTRY_SELECT run LoadAdmission,
		// and this value alone decides whether it ends on the admission page or on country select.
		entryMode = type;
		switch(entryMode){
		// TOP starts the full-screen loading, shows the top panel and the navi, and lets LoadArena
		// fetch the navi lines and initialise the top page.
		case ARENA_PAGE_TYPE.TOP:
			//ローディング開始
			PnlLoading.self.LoadStart();
			
			//ナビ取得
			PnlTopPage.SetActive(true);
			StartCoroutine("LoadArena");
            naviManager.SetNaviActive(true);        //ナビ表示
			break;
		case ARENA_PAGE_TYPE.ADMISSION:
		case ARENA_PAGE_TYPE.COUNTRY_SELECT:
			//ローディング開始
			PnlLoading.self.LoadStart();
			StartCoroutine("LoadAdmission");
			break;
		case ARENA_PAGE_TYPE.EDIT_DECK:
		case ARENA_PAGE_TYPE.BATTLE_RESULT:
            // The deck panel is shown at once and the navi hidden while LoadEditDeck fetches its
            // data. For these two states, the loading screen is started inside LoadEditDeck rather
            // than here.
            PnlArenaEditDeckPage.SetActive(true);
			StartCoroutine("LoadEditDeck");
            naviManager.SetNaviActive(false);           //ナビ非表示
			break;
		}
	}
	
	IEnumerator LoadArena(){
        // The navi ID comes from the saved preference and falls back to 2 when nothing is stored.
        // Page ID 8 is sent with it.
        naviID = PlayerPrefs.GetInt("NAVI_ID", 2);
        pageID = 8;
		
		//ナビのロード
		naviManager.InitNavi( naviID, SoundManager.Instance );
		// Waits frame by frame until the navi character reports it has finished loading, then asks
		// the server for its lines.
		while( !naviManager.GetLoadEndNavi() ){
			yield return null;
		}
		
		//ナビの情報を取得
		WaitForPost post = null;
		post = new WaitForPost( ApiType.NAVI_GET_DATA, ResultType.JSON, true, false,
			delegate(ConnectStatus stat, ref ConnectContainer container){
				switch( stat ) {
				case ConnectStatus.INIT:
					container.post.Add("cid",   naviID.ToString());
					container.post.Add("pid",   pageID.ToString());
		            break;
		 
		        case ConnectStatus.VALIDATE:
		            break;
		 
		        case ConnectStatus.FINISH:
		            string json = container.text;
		            this.navi_jsonData = LitJson.JsonMapper.ToObject( json );
		            break;
		 
		        case ConnectStatus.ERROR:
		            break;
		        }
			}
		, null, 3.0f );
		yield return post;
		
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
        	ErrorSceneManager.GotoErrorScene();
            yield break;
        }
		
		string status = this.navi_jsonData["status"].ToString();
		if( status != "ok" ){
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		
		//受け取ったJSONからNaviDataを作成
		Dictionary<NaviSerifConfig.ARENA_ENTRY_SERIF_TYPE, NaviData> dict_naviData = new Dictionary<NaviSerifConfig.ARENA_ENTRY_SERIF_TYPE, NaviData>();
		int naviCnt = 0;
		NaviData naviData;
		while( naviCnt < navi_jsonData["data"].Count ){
			naviData = new NaviData();
			naviData.text = navi_jsonData["data"][naviCnt]["text"].ToString();
			naviData.faceID =(AppConfig.NAVI_FACE_TYPE)int.Parse(navi_jsonData["data"][naviCnt]["expression_id"].ToString());
			naviData.poseID =(AppConfig.NAVI_POSE_TYPE)int.Parse(navi_jsonData["data"][naviCnt]["pose_id"].ToString());
			
			//再生ボイス登録
			if (navi_jsonData["data"][naviCnt].Contains("asset_name")) {
				string assetName = navi_jsonData["data"][naviCnt]["asset_name"].ToString();
				if( assetName != "-" ){
					yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
						AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE),
						delegate(AudioClip asset) {
							naviData.clipVoice = asset;
						}, true);	
				}
			}
			NaviSerifConfig.ARENA_ENTRY_SERIF_TYPE naviConfig = (NaviSerifConfig.ARENA_ENTRY_SERIF_TYPE)naviCnt;
			dict_naviData.Add( naviConfig, naviData );
			naviCnt += 1;
		}
		//ナビキャラに表示データを登録
		int random = UnityEngine.Random.Range(0,2);
		naviManager.SetNaviData( dict_naviData[(NaviSerifConfig.ARENA_ENTRY_SERIF_TYPE)random] );
		naviManager.PlayVoice( 0 );
		
		// The top page receives this controller, to call EntryArena later, and the store price
		// string read at startup.
		PnlTopPage.GetComponent<PnlArenaTop>().Init( this, payNum);
		
		yield return null;
	}
	
	public void EntryArena(int entry_type){
	    // entry_type is stored so the entry request can post it as its payment field. Type 3 takes
	    // the purchase route; every other type goes straight to the entry request.
	    entryTypeID = entry_type;
	    //決済処理
	    if (entry_type == 3) {
	        // When paymentID is "1", a payment error dialog is shown under this panel and the
	        // method returns without purchasing.
	        if (paymentID == "1") {
	            GameObject prefErrorObj = (GameObject)Instantiate( Resources.Load( "Prefabs/Common/PnlPaymentErrorDialog_B" ) );
	            prefErrorObj.transform.parent = this.gameObject.transform;
	            prefErrorObj.transform.localPosition = Vector3.zero;
	            prefErrorObj.transform.localScale = Vector3.one;
	            PnlPaymentErrorDialog pnlErrorDialog = prefErrorObj.GetComponent<PnlPaymentErrorDialog>();
	            pnlErrorDialog.Init(this.btnManager, SoundManager.Instance);
                prefErrorObj = null;
	            return;
	        }
            //処理待ち中は操作不能
            Platform.IsEnableBackButton = false;
	        Purchaser.Instance.Purchase( this.item_code, this.CB_PayCallback );
		} else {
			StartCoroutine("LoadEntryArena");
		}
	}
	
	//決済結果
	private void CB_PayCallback( Purchaser.STAT stat ){
		// Handles the purchaser's result. Every listed branch either starts the entry request or
		// releases the button lock.
		Platform.IsEnableBackButton = true;
		switch( stat ){
		// On success the entry request starts, then a revenue event is sent with payNum parsed as
		// a double, for example "500" becomes 500.0.
		case Purchaser.STAT.OK:
			Debug.Log( "SHOP OK" );
			StartCoroutine("LoadEntryArena");
			AdjustEvent adjustEvent = new AdjustEvent( "ADJUST_EVENT_TOKEN" );
			adjustEvent.setRevenue( double.Parse( payNum ), "JPY" );
			Adjust.trackEvent( adjustEvent );
			break;
		// A cancel closes the short loading panel and releases the button lock, so the player
		// stays on the page and can choose again.
		case Purchaser.STAT.CANCEL:
			Debug.Log( "SHOP CANCEL" );
			PnlLoadingShort.self.LoadEnd();
			btnManager.SetUsedBtn(false);
			break;
		// Both network failures release the button lock and hand off to CommonDialog, which shows
		// the Japanese message and then leaves for MyPage.
		case Purchaser.STAT.NOT_CONNECT:
			btnManager.SetUsedBtn(false);
			StartCoroutine( CommonDialog( "エラー", "ネットへの接続ができません\n\nマイページへ戻ります" ) );
			break;
		case Purchaser.STAT.NOT_CONNECT_PURCHASE:
			btnManager.SetUsedBtn(false);
			StartCoroutine( CommonDialog( "エラー", "購入処理中にネットが切断されました。\n再度ビルド戦へ入ると\nビルドチケットが追加されます。\n\nマイページへ戻ります" ) );
			break;
		}
	}
	
	//ダイアログ表示後マイページへ戻る
	IEnumerator CommonDialog( string title, string message ){
		// When no object named Singleton exists, the dialog is skipped and the coroutine goes
		// straight to popping the back handler and loading MyPage.
		GameObject singleton = GameObject.Find( "Singleton" );
		if( singleton != null ){
			CommonDialogManager commonDialog = singleton.GetComponentInChildren<CommonDialogManager>();
			CommonDialogData dialog = new CommonDialogData();
			dialog.title = title;
			dialog.text = message;
			dialog.colorType = CommonDialogData.COLOR_TYPE.BLUE;
			dialog.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			GameObject cd = commonDialog.CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.COMMON );
			// Unity's null comparison turns true once the dialog object is destroyed, so this
			// waits until the player has closed it.
			yield return new WaitWhile( () => cd != null );
		}
		// Pops the back handler pushed in Start before loading MyPage with a 0.2 argument.
		AndroidBackButtonMgr.self.Pop();
		PageManager.LoadPage( PageManager.Pages.MyPage, 0.2f );
	}
	
	IEnumerator LoadEntryArena(){
		WaitForPost post = null;
        // Posts entryTypeID as payment, e.g. 3 after a successful purchase. A good reply moves to
        // COUNTRY_SELECT, which runs LoadAdmission.
        post = new WaitForPost( ApiType.ARENA_ENTRY, ResultType.JSON, true, false,
            delegate(ConnectStatus stat, ref ConnectContainer container){
                switch( stat ) {
                case ConnectStatus.INIT:
                    //課金状態
                    container.post.Add("payment", this.entryTypeID.ToString());
                    break;
         
                case ConnectStatus.VALIDATE:
                    break;
         
                case ConnectStatus.FINISH:
                    string json = container.text;
                    this.jsonData = LitJson.JsonMapper.ToObject( json );
                    break;
         
                case ConnectStatus.ERROR:
                    break;
                }
            }
        , null, 3.0f );
        yield return post;
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        string status = this.jsonData["status"].ToString();
        if( status != "ok" ){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
		GotoPage(ARENA_PAGE_TYPE.COUNTRY_SELECT);
		yield return null;
	}
	
	IEnumerator LoadAdmission(){
		WaitForPost post = null;
		//国情報取得
		post = new WaitForPost( ApiType.ARENA_GET_COUNTRY, ResultType.JSON, true, false,
            delegate(ConnectStatus stat, ref ConnectContainer container){
                switch( stat ) {
                case ConnectStatus.INIT:
                    break;
         
                case ConnectStatus.VALIDATE:
                    break;
         
                case ConnectStatus.FINISH:
                    string json = container.text;
                    this.jsonData = LitJson.JsonMapper.ToObject( json );
                    break;
         
                case ConnectStatus.ERROR:
                    break;
                }
            }
        , null, 3.0f );
        yield return post;
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        string status = this.jsonData["status"].ToString();
        if( status != "ok" ){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        //遷移するページによってナビIDを切り替え
        naviID = int.Parse(this.jsonData["data"]["country_id"].ToString());
        pageID = 9;

		//ナビのロード
		naviManager.InitNavi( naviID, SoundManager.Instance );
		while( !naviManager.GetLoadEndNavi() ){
			yield return null;
		}
		
		//ナビの情報を取得
		post = null;
		// The navi reply goes into navi_jsonData, so jsonData still holds the country reply when
		// GotoAdmissionPage reads it.
		post = new WaitForPost( ApiType.NAVI_GET_DATA, ResultType.JSON, true, false,
			delegate(ConnectStatus stat, ref ConnectContainer container){
				switch( stat ) {
				case ConnectStatus.INIT:
					container.post.Add("cid",   naviID.ToString());
					container.post.Add("pid",   pageID.ToString());
		            break;
		 
		        case ConnectStatus.VALIDATE:
		            break;
		 
		        case ConnectStatus.FINISH:
		            string json = container.text;
		            this.navi_jsonData = LitJson.JsonMapper.ToObject( json );
		            break;
		 
		        case ConnectStatus.ERROR:
		            break;
		        }
			}
		, null, 3.0f );
		yield return post;
		
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
        	ErrorSceneManager.GotoErrorScene();
            yield break;
        }
		
		status = this.navi_jsonData["status"].ToString();
		if( status != "ok" ){
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}
		
		//受け取ったJSONからNaviDataを作成
		Dictionary<NaviSerifConfig.ARENA_SELECT_COUNTRY_SERIF_TYPE, NaviData> dict_naviData = new Dictionary<NaviSerifConfig.ARENA_SELECT_COUNTRY_SERIF_TYPE, NaviData>();
		int naviCnt = 0;
		NaviData naviData;
		while( naviCnt < navi_jsonData["data"].Count ){
			naviData = new NaviData();
			naviData.text = navi_jsonData["data"][naviCnt]["text"].ToString();
			naviData.faceID =(AppConfig.NAVI_FACE_TYPE)int.Parse(navi_jsonData["data"][naviCnt]["expression_id"].ToString());
			naviData.poseID =(AppConfig.NAVI_POSE_TYPE)int.Parse(navi_jsonData["data"][naviCnt]["pose_id"].ToString());
			
			//再生ボイス登録
			if (navi_jsonData["data"][naviCnt].Contains("asset_name")) {
				string assetName = navi_jsonData["data"][naviCnt]["asset_name"].ToString();
				if( assetName != "-" ){
					yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<AudioClip>(
						AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE),
						delegate(AudioClip asset) {
							naviData.clipVoice = asset;
						}, true);	
				}
			}
			NaviSerifConfig.ARENA_SELECT_COUNTRY_SERIF_TYPE naviConfig = (NaviSerifConfig.ARENA_SELECT_COUNTRY_SERIF_TYPE)naviCnt;
			dict_naviData.Add( naviConfig, naviData );
			naviCnt += 1;
		}
		//ナビキャラに表示データを登録
		int random = UnityEngine.Random.Range(0,2);
		naviManager.SetNaviData( dict_naviData[(NaviSerifConfig.ARENA_SELECT_COUNTRY_SERIF_TYPE)random] );
		
		//ページに応じて遷移
		if( entryMode == ARENA_PAGE_TYPE.ADMISSION ) {
			GotoAdmissionPage();
		}
		else if ( entryMode == ARENA_PAGE_TYPE.COUNTRY_SELECT ){
			naviManager.SetNaviActive( false );
			PnlSelectCountryPage.SetActive(true);
			PnlSelectCountryPage.GetComponent<PnlArenaCountrySelect>().Init( this, naviID );
		}
		yield return null;
	}
		
	public void GotoAdmissionPage(){
		// Does nothing when no PnlLoading instance exists. The admission page gets the current
		// jsonData: the country reply when called from LoadAdmission, or whichever reply came last
		// when called from elsewhere. The voice is played with a 0.5 argument here, against 0 on
		// the top page.
		if( PnlLoading.self ) {
			PnlLoading.self.LoadStart();
			entryMode = ARENA_PAGE_TYPE.ADMISSION;
			PnlAdmissionPage.SetActive(true);
			PnlAdmissionPage.GetComponent<PnlArenaAdmission>().Init( this, this.jsonData );
            naviManager.SetNaviActive(true);        //ナビ表示
            naviManager.PlayVoice(0.5f);            //ボイス
		}
	}
    
	//デッキ画面へ移動
	IEnumerator LoadEditDeck(){
		// Sends up to three requests in order: the arena result, the selected cards (only in
		// EDIT_DECK) and the deck cards. Each writes its own field, so Init receives all three
		// replies side by side.
		WaitForPost post = null;

        //ローディング画面表示
        PnlLoading.self.LoadStart();
        

        //デッキ表示に必要なデータを取得
        post = new WaitForPost( ApiType.ARENA_GET_RESULT, ResultType.JSON, true, false,
            delegate(ConnectStatus stat, ref ConnectContainer container){
                switch( stat ) {
                case ConnectStatus.INIT:
                    break;
         
                case ConnectStatus.VALIDATE:
                    break;
         
                case ConnectStatus.FINISH:
                    string json = container.text;
                    this.jsonData = LitJson.JsonMapper.ToObject( json );
                    break;
         
                case ConnectStatus.ERROR:
                    break;
                }
            }
        , null, 3.0f );
        yield return post;
        
        string status;
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        status = this.jsonData["status"].ToString();
        if( status != "ok" ){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        //編集状態なら選んだカードを取得
        if (entryMode == ARENA_PAGE_TYPE.EDIT_DECK) {
            post = new WaitForPost( ApiType.ARENA_GET_SELECT_CARD, ResultType.JSON, true, false,
                delegate(ConnectStatus stat, ref ConnectContainer container){
                    switch( stat ) {
                    case ConnectStatus.INIT:
                        break;
             
                    case ConnectStatus.VALIDATE:
                        break;
             
                    case ConnectStatus.FINISH:
                        string json = container.text;
                        this.pickCard_jsonData = LitJson.JsonMapper.ToObject( json );
                        break;
             
                    case ConnectStatus.ERROR:
                        break;
                    }
                }
            , null, 3.0f );
            yield return post;
            if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
                ErrorSceneManager.GotoErrorScene();
                yield break;
            }
            status = this.pickCard_jsonData["status"].ToString();
            if( status != "ok" ){
                ErrorSceneManager.GotoErrorScene();
                yield break;
            }
        }

        //デッキコンテンツを取得
        post = new WaitForPost( ApiType.ARENA_GET_DECK_CARD, ResultType.JSON, true, false,
            delegate(ConnectStatus stat, ref ConnectContainer container){
                switch( stat ) {
                case ConnectStatus.INIT:
                    break;
         
                case ConnectStatus.VALIDATE:
                    break;
         
                case ConnectStatus.FINISH:
                    string json = container.text;
                    this.editDeck_jsonData = LitJson.JsonMapper.ToObject( json );
                    break;
         
                case ConnectStatus.ERROR:
                    break;
                }
            }
        , null, 3.0f );
        yield return post;
        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        status = this.editDeck_jsonData["status"].ToString();
        if( status != "ok" ){
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }

        //デッキ画面に遷移
		PnlArenaEditDeckPage.GetComponent<PnlArenaEditDeck>().Init( this, this.jsonData, this.pickCard_jsonData, this.editDeck_jsonData );
		yield break;
	}
    
    //デッキ登録処理
	public void EntryDeck(){
	    // Starts LoadEntryDeck, which saves the current deck and then moves the deck page on to
	    // its next card pick.
	    StartCoroutine("LoadEntryDeck");
	}
	IEnumerator LoadEntryDeck(){

		// Runs only when a PnlLoadingShort instance exists. Otherwise the coroutine finishes after
		// one frame without sending anything.
		if( PnlLoadingShort.self ) {
			WaitForPost post = null;
			post = new WaitForPost( ApiType.ARENA_SET_DECK_CARD, ResultType.JSON, true, false,
				delegate(ConnectStatus stat, ref ConnectContainer container){
					switch( stat ) {
					case ConnectStatus.INIT:
						// The ids are read from the deck page when the request builds its post
						// data, so the deck at send time is posted. They are joined with commas
						// without a trailing one: ["12","34","56"] becomes "12,34,56", a single id
						// stays "12" and an empty list posts an empty string.
						List<string> id_list = PnlArenaEditDeckPage.GetComponent<PnlArenaEditDeck>().GetDeckCardIdList();
						string ids = string.Empty;
						for( int i = 0; i < id_list.Count; i += 1 ){
							ids += id_list[i];
							if( i != id_list.Count - 1 ){
								 ids += ","; 
							}
						}
						Debug.Log( ids );
			            container.post.Add("ids", ids);
			            break;
			 
			        case ConnectStatus.VALIDATE:
			            break;
			 
			        case ConnectStatus.FINISH:
			            string json = container.text;
			            this.jsonData = LitJson.JsonMapper.ToObject( json );
			            break;
			 
			        case ConnectStatus.ERROR:
			            break;
			        }
				}
			, null, 3.0f );
			yield return post;
			
	        if( post.con.errorType != WaitForPost.ERROR_TYPE.NONE){
	        	ErrorSceneManager.GotoErrorScene();
	            yield break;
	        }
			
			string status = this.jsonData["status"].ToString();
			if( status != "ok" ){
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			// After a successful save, the deck page is told to start the next card selection.
			PnlArenaEditDeckPage.GetComponent<PnlArenaEditDeck>().StartNextSelectCard();
		}
		yield return null;
		
	}
	
	//アニメーション終了から一定時間ボタンを連打できないようにする
	public void OnFinishedTweenDialog(){
		// Releases the button lock taken by other handlers, so buttons become usable again once
		// the dialog tween has finished.
		btnManager.SetUsedBtn(false);
	}
    
	public void OnClickReturn(){
		// Ignored while the button lock is held. Otherwise it pops this back handler and plays the
		// window sound.
		if( !btnManager.GetUsedBtn() ){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_OPEN, false, 1, false );
			// TOP, ADMISSION, BATTLE_RESULT and COUNTRY_SELECT take the lock and load MyPage with
			// a 0.2 argument. EDIT_DECK stays in the arena and reactivates the card selection
			// panel.
			switch(entryMode){
			case ARENA_PAGE_TYPE.TOP:
			case ARENA_PAGE_TYPE.ADMISSION:
			case ARENA_PAGE_TYPE.BATTLE_RESULT:
			case ARENA_PAGE_TYPE.COUNTRY_SELECT:
				btnManager.SetUsedBtn(true);
				PageManager.LoadPage( PageManager.Pages.MyPage, 0.2f);
				break;
			case ARENA_PAGE_TYPE.EDIT_DECK:
				PnlArenaSelectCard.self.gameObject.SetActive(true);
				break;
			}
		}
	}
    
    public void OnClickOpenRewardItemDialog() {
		if( !btnManager.GetUsedBtn() ){
			// Pushes the close handler so the back button closes this window, then restarts the
			// scale tween from its beginning to replay the opening animation.
			AndroidBackButtonMgr.self.Push( this, "OnClickCloseRewardItemDialog" );
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_OPEN, false, 1, false );
			tweenRewardWindow.gameObject.SetActive(true);
            tweenRewardWindow.enabled = true;
            tweenRewardWindow.ResetToBeginning();
		}
    }
    
    public void OnClickCloseRewardItemDialog(){
		// Pops the close handler pushed on open and hides the window. Like opening, it is ignored
		// while the button lock is held.
		if( !btnManager.GetUsedBtn() ){
			AndroidBackButtonMgr.self.Pop();
			SoundManager.Instance.PlaySE( SoundConfig.SE_Type.WINDOW_CLOSE, false, 1, false );
			tweenRewardWindow.gameObject.SetActive(false);
		}
    }
    
    
    
    /*
    通信処理
    */
    private void CB_ARENA_MANAGER( ConnectStatus stat, ref ConnectContainer container ){
        switch( stat ) {
        case ConnectStatus.INIT:

            break;
 
        case ConnectStatus.VALIDATE:
            break;
 
        case ConnectStatus.FINISH:
            string json = container.text;
            this.jsonData = LitJson.JsonMapper.ToObject( json );
            break;
 
        case ConnectStatus.ERROR:
            break;
        }
    }
    private void ARENA_ENTRY( ConnectStatus stat, ref ConnectContainer container ){
        switch( stat ) {
        case ConnectStatus.INIT:
            //課金状態
            container.post.Add("payment", this.entryTypeID.ToString());
            break;
 
        case ConnectStatus.VALIDATE:
            break;
 
        case ConnectStatus.FINISH:
            string json = container.text;
            this.jsonData = LitJson.JsonMapper.ToObject( json );
            break;
 
        case ConnectStatus.ERROR:
            break;
        }
    }

	private void GET_EDIT_DECK(ConnectStatus stat, ref ConnectContainer container){
	    switch( stat ) {
	    case ConnectStatus.INIT:
	        break;
	 
	    case ConnectStatus.VALIDATE:
	        break;
	 
	    case ConnectStatus.FINISH:
	        string json = container.text;
	        this.editDeck_jsonData = LitJson.JsonMapper.ToObject( json );
	        break;
	 
	    case ConnectStatus.ERROR:
	        break;
	    }
	}
	private void GET_PICK_CARD(ConnectStatus stat, ref ConnectContainer container){
	    switch( stat ) {
	    case ConnectStatus.INIT:
	        break;
	 
	    case ConnectStatus.VALIDATE:
	        break;
	 
	    case ConnectStatus.FINISH:
	        string json = container.text;
	        this.pickCard_jsonData = LitJson.JsonMapper.ToObject( json );
	        break;
	 
	    case ConnectStatus.ERROR:
	        break;
	    }
	}
	
	private void SET_DECK(ConnectStatus stat, ref ConnectContainer container){
	    switch( stat ) {
	    case ConnectStatus.INIT:
			List<string> id_list = PnlArenaEditDeckPage.GetComponent<PnlArenaEditDeck>().GetDeckCardIdList();
			string ids = string.Empty;
			for( int i = 0; i < id_list.Count; i += 1 ){
				ids += id_list[i];
				if( i != id_list.Count - 1 ){
					 ids += ","; 
				}
			}
			Debug.Log( ids );
            container.post.Add("ids", ids);
            break;
 
        case ConnectStatus.VALIDATE:
            break;
 
        case ConnectStatus.FINISH:
            string json = container.text;
            this.jsonData = LitJson.JsonMapper.ToObject( json );
            break;
 
        case ConnectStatus.ERROR:
            break;
        }
	}
	
	private void GET_NAVI_DATA( ConnectStatus stat, ref ConnectContainer container){
		switch( stat ) {
		case ConnectStatus.INIT:
            container.post.Add("cid",   naviID.ToString());
            container.post.Add("pid",   pageID.ToString());
            break;
 
        case ConnectStatus.VALIDATE:
            break;
 
        case ConnectStatus.FINISH:
            string json = container.text;
            this.navi_jsonData = LitJson.JsonMapper.ToObject( json );
            break;
 
        case ConnectStatus.ERROR:
            break;
        }
	}
	
	private void GET_PAYMENT_STATUS( ConnectStatus stat, ref ConnectContainer container){
		switch( stat ) {
		case ConnectStatus.INIT:
			container.post.Add("storeId", "101");
			break;

		case ConnectStatus.VALIDATE:
			break;

		case ConnectStatus.FINISH:
			string json = container.text;
			this.jsonData = LitJson.JsonMapper.ToObject( json );
			break;

		case ConnectStatus.ERROR:
			break;
		}
	}
	
		IEnumerator GetMissionParam(){
        //Paramチェック
        WaitForPost post = null;
        post = new WaitForPost( ApiType.MISSION_GET_PARAM, ResultType.JSON, true, false,
        delegate(ConnectStatus stat, ref ConnectContainer container){
            switch(stat){
            case ConnectStatus.INIT:
                break;

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                string json = container.text;
                this.msnJsonData = LitJson.JsonMapper.ToObject(json);
                break;

            case ConnectStatus.ERROR:
                break;
            }
        }, null, 3.0f);
        yield return post;
        if (post.con.errorType != WaitForPost.ERROR_TYPE.NONE) {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
        string status = this.msnJsonData["status"].ToString();
        if (status != "ok") {
            ErrorSceneManager.GotoErrorScene();
            yield break;
        }
    }
}
