/*
 * Runs the deck-editing screen, switching among four phases: deck selection, country selection,
 * card placement and the craft card list. SetEditDeckMode builds each phase's page from a prefab
 * and starts that page's server requests. Each request pairs a WaitForPost coroutine with a
 * callback. The callback's INIT branch copies fields such as selectDeckID, selectCountryID,
 * offsetID and the filter choices into the post body. Its FINISH branch parses the reply into
 * manage_jsonData, deck_jsonData or cardList_jsonData, which the coroutine reads after yielding.
 * Child pages set IDs through the setters and then call the public entry points, so the IDs must
 * be set before a request starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Connect;
using LitJson;
//========================================================================
/*! @brief カード編集画面処理
*/
public class PnlEditDeckControl : PageBaseControl
{
    #region DATA

    /// <summary>
    /// The value held in editPhase decides which prefab SetEditDeckMode builds and which API
    /// PageMove calls. It also decides whether card list requests send "cid", and which description
    /// panel plays the craft and dust effects.
    /// </summary>
    public enum EDIT_DECK_PHASE		/*!< フェーズ */
	{
		DECK_SELECT_MODE,
		COUNTRY_SELECT_MODE,
		SELECT_CARD_MODE,
		CARD_LIST_MODE,
	}

	/// <summary>The card list's view mode, sent as "all": the cards held, or every card.</summary>
	public enum VIEW_TYPE
	{
		HAVE_VIEW,
		ALL_VIEW,
	}

	/// <summary>
	/// deckSelectPage is the only page assigned in the Inspector, and it lives across all phases;
	/// SetEditDeckMode only hides it and shows it again. The other three page references are filled
	/// from prefabs instantiated at runtime.
	/// </summary>
	[SerializeField]
	private WgtEditDeckSelect	deckSelectPage;	/*!< デッキ選択ページ */
	private PnlEditDeckCountrySelect	countrySelectPage;	/*!< 国選択ページ */
	private PnlEditDeckCardSelect		cardSelectPage;		/*!< カード選択ページ */
	private PnlCardList					cardListPage;		/*!< カードリストページ */


	[HideInInspector]
	public EDIT_DECK_PHASE	editPhase;	/*!< シーンのフェーズ */

	private BtnManager	btnManager;	/*!< ボタンマネージャー */
	private AudioClip	seClip;	/*!< SEクリップ */


	/// <summary>
	/// Reply buffer shared by the DECK_MANAGE, SET_DECK_NAME, DELETE_DECK, GET_AUTO_DECK,
	/// CREATE_CARD and DELETE_CARD callbacks. Each FINISH replaces it, so a coroutine reads it
	/// straight after its own post returns.
	/// </summary>
	private JsonData	manage_jsonData;	/*!< ページで使用するパラメータ */
	private JsonData	deck_jsonData;		/*!< デッキデータ */
	/// <summary>
	/// GET_CARD_LIST's FINISH clears this list and adds the one parsed reply, so after a request it
	/// holds a single element at index 0, or none once a loader empties it for a zero "all_count".
	/// </summary>
	private List <JsonData> cardList_jsonData = new List <JsonData>();		/*!< カードリストデータ */


	/// <summary>
	/// The most recently started request, shared by every coroutine; each coroutine checks post.con
	/// right after yielding on its own post.
	/// </summary>
	private WaitForPost	post;				/*!< 通信処理 */

	private string	selectDeckName;				/*!< 選択されているデッキ名 */
	private int		selectCountryID;			/*!< 選択されている国ID */
	/// <summary>
	/// Sent as "dno" by SET_DECK_MANAGE, GET_DECK, SET_DECK, SET_DECK_NAME and DELETE_DECK, and
	/// changed only through SetSelectDeckID.
	/// </summary>
	private int		selectDeckID	= 0;		/*!< 選択されているデッキID */
	/// <summary>
	/// Handed to the deck select page after a deletion, while the delete request itself sends
	/// selectDeckID, so callers set both.
	/// </summary>
	private int		deleteDeckID	= 0;		/*!< 削除されるデッキID */
	/// <summary>
	/// Set by CreateNewDeck and cleared by LoadGetDeckManage; while it is true, GET_DECK adds "bs"
	/// = "1" to the body.
	/// </summary>
	private bool	makeBasicFlg	= false;	/*!< デッキ作成フラグ */
	/// <summary>
	/// Filled from the card select page before a save or a return; SET_DECK serialises it and then
	/// clears it.
	/// </summary>
	private List <	ChangedCardData>	changeCardList;	/*!< 変更されたカードリスト */
	/// <summary>
	/// Set by CreateCard and nulled by CREATE_CARD once it is in the post body, so each value is
	/// sent once.
	/// </summary>
	private string	createCardID;				/*!< 作製するカードのID */
	/// <summary>
	/// Built fresh by DustStart, then read and nulled by DELETE_CARD's INIT branch.
	/// </summary>
	private DustCardData dustCardData;					/*!< 破壊カードデータ*/
	/// <summary>
	/// When it is non-null, GET_CARD_LIST adds every non-empty filter selection. SetEditDeckMode
	/// nulls it on entering card placement or the card list.
	/// </summary>
	private PnlEditDeckFilter filterControl;			/*!< フィルターページ */
	/// <summary>
	/// Sent as "all" with every card list request; LoadGetDeckManage resets it to 0.
	/// </summary>
	private int selectAllViewID = 0;					/*!< 全カード表示フラグ */
	/// <summary>
	/// Sent as "off" with card list requests; it is reset to 0 on a fresh list load, and PageMove
	/// compares it before and after its request.
	/// </summary>
	private int offsetID = 0;							/*!< ページ送りパラメータ */
	public UserData userData;							/*!< ユーザーデータ */

	/// <summary>
	/// The runtime page of the current phase (country select, card select or card list);
	/// SetEditDeckMode destroys it before building the next one.
	/// </summary>
	private GameObject pageObj;							/*!< 共通ページオブジェクト */

    #endregion

    //! Awake
    public override void Awake()
    {
        base.Awake();
    }

    #region MONO BEHAVIOUR

    //! Start
    private void Start()
	{
		this.init();

		// The button manager comes from the base menu control after init(). It has to be set
		// before the first phase change, because the load coroutines call btnManager.SetUsedBtn.
		this.btnManager = this.m_PageBaseMenuControl.GetBtnManager();


		// The first phase starts LoadGetDeckManage, which fills the deck select page once the
		// reply arrives.
		this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );

        // The handler is passed by method name as a string, so renaming OnClickReturn means
        // changing this string too. OnClickReturn pops it again when it leaves for MyPage.
        AndroidBackButtonMgr.self.Push(this, "OnClickReturn");
	}

	//! Destory
	void OnDestroy()
	{
		this.deckSelectPage		= null;
		this.countrySelectPage	= null;
		this.cardSelectPage		= null;
		this.cardListPage		= null;

		this.btnManager	= null;

		this.destroy();
	}

	#endregion

	#region LOAD

	//========================================================================
	/*! @brief デッキ管理データ取得処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadGetDeckManage()
	{
		PnlLoading.self.LoadStart();

		// DECK_MANAGE adds nothing to the body; the reply lands in manage_jsonData.
		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_DECK_MANAGE, Connect.ResultType.JSON, true, false, DECK_MANAGE );

		// Paging, view mode, country and the basic-deck flag go back to 0 or false, so later card
		// requests start on the first page of owned cards with no country chosen.
		this.offsetID		= 0;
		this.selectAllViewID = 0;
		this.selectCountryID	= 0;
		this.makeBasicFlg	= false;

		// When the yield resumes, the callback's FINISH branch has already stored the parsed
		// reply.
		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.manage_jsonData["status"].ToString();

		if( status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		// The user data refresh runs as its own coroutine, so the deck page is initialised without
		// waiting for it and userData can hold the old value for a few frames.
		StartCoroutine( this.loadUserData() );

		this.deckSelectPage.GetComponent<WgtEditDeckSelect>().Init( manage_jsonData );

		PnlLoading.self.LoadEnd();
	}


	//========================================================================
	/*! @brief ユーザーデータ更新処理
		@param	なし
		@return なし
	*/
	IEnumerator loadUserData()
	{
		// LoadUserDataEnd is polled once per frame, and the loop continues while it returns true;
		// userData is replaced only after it returns false.
		this.m_PageBaseMenuControl.LoadUserDataStart();

		while( this.m_PageBaseMenuControl.LoadUserDataEnd() )
		{
			yield return null;
		}

		this.userData = this.m_PageBaseMenuControl.GetUserData();
	}


	//========================================================================
	/*! @brief デッキ編集説明画面作成処理
		@param	なし
		@return なし
	*/
	public void CreateReadDeckCard()
	{
		// Shows a read-only view of the selected deck; GET_DECK sends the current selectDeckID and
		// selectCountryID, plus the basic-deck flag when it is set.
		StartCoroutine( this.LoadReadDeck() );
	}

	//========================================================================
	/*! @brief デッキ編集説明画面作成処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadReadDeck()
	{
		PnlLoadingShort.self.LoadStart();

		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_DECK, Connect.ResultType.JSON, true, false, GET_DECK );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.deck_jsonData["status"].ToString();

		if( status != "ok" )
		{
			PnlLoading.self.LoadEnd();

			//通信は成功するが、データが正しくない（チート改造など）	もはやゲームができる状態では無いので強制終了
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		List <ReadCardData> readCardList = new List <ReadCardData> ();

		// Each entry of the "pon" array gives its "message" text, one slot per entry; three
		// entries produce a three-element array.
		string deckName = deck_jsonData["data"]["deck_name"].ToString();

		int soulNum = deck_jsonData["data"]["pon"].Count;

		string [] soulBurstText = new string[ soulNum ];

		for( int soulCnt = 0; soulCnt < soulNum; soulCnt++ )
		{
			soulBurstText[ soulCnt ] = deck_jsonData["data"]["pon"][ soulCnt ]["message"].ToString();
		}

		// Without "card_list", the panel is built with an empty card list.
		if( this.deck_jsonData["data"].Contains("card_list") )
		{
			// Repeated card IDs merge into one entry with a count; the IDs [A, B, A] give A with
			// num "2" and B with num "1".
			for( int i=0; i<deck_jsonData["data"]["card_list"].Count; i++ )
			{
				ReadCardData readCardData = new ReadCardData();

				readCardData.id	= deck_jsonData["data"]["card_list"][i]["id"].ToString();

				bool sameFlg = false;

				// Linear search over the cards merged so far; the first match is incremented and
				// the search stops.
				for(int deckCardcnt=0; deckCardcnt<readCardList.Count; deckCardcnt++ )
				{
					string cardID = readCardList[ deckCardcnt ].id;

					if( readCardData.id == cardID )
					{
						sameFlg = true;

						// The count is stored as a string, so it is parsed, incremented and
						// written back.
						int cardNum = int.Parse(readCardList[ deckCardcnt ].num);

						cardNum++;

						readCardList[ deckCardcnt ].num = cardNum.ToString();

						break;
					}
				}

				if( sameFlg == false )
				{
					// Cost and texture come only from the first occurrence of an ID; later copies
					// only raise the count.
					readCardData.cost	= deck_jsonData["data"]["card_list"][i]["cost"].ToString();
					readCardData.num	= "1";


					string assetName = readCardData.id;

					// Each distinct card downloads its small deck texture before the next card is
					// examined. The loads therefore run one after another, and this coroutine
					// waits frame by frame for each to end.
					DownLoadManager.self.SetResource( assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX );

					DownLoadManager.self.LoadStart();

					while( !DownLoadManager.self.GetLoadEnd() )
					{
						yield return null;
					}

					readCardData.tex	= DownLoadManager.self.GetTexture( assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX );

					readCardList.Add( readCardData );
				}
			}
		}

		// The panel is parented to this object with its scale reset to one. It receives the merged
		// list, the deck name and the current selectCountryID.
		GameObject obj = (GameObject)Instantiate( Resources.Load("Prefabs/SceneMenu/Common/PnlReadDeck") );

		obj.transform.parent		= this.gameObject.transform;
		obj.transform.localScale	= Vector3.one;

		obj.GetComponent<PnlReadDeck>().Init( readCardList, deckName, selectCountryID );

		obj = null;

		readCardList.Clear();
		readCardList = null;


		// Releases the button lock once the panel is shown.
		this.btnManager.SetUsedBtn( false );

		PnlLoadingShort.self.LoadEnd();
	}


	//========================================================================
	/*! @brief 国リスト取得処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadSelectCountry()
	{
		PnlLoading.self.LoadStart();

		// Reuses DECK_MANAGE, so the country list arrives in manage_jsonData.
		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_COUNTRY, Connect.ResultType.JSON, true, false, DECK_MANAGE );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.manage_jsonData["status"].ToString();

		if( status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}


		// Kept in pageObj so that the next phase change destroys it.
		this.pageObj = (GameObject)Instantiate( Resources.Load("Prefabs/SceneMenu/EditDeck/DeckCountrySelect/PnlCountrySelect") );

		this.pageObj.transform.parent		= this.gameObject.transform;
		this.pageObj.transform.localPosition	= Vector3.one;
		this.pageObj.transform.localScale	= Vector3.one;

		this.countrySelectPage = this.pageObj.GetComponent<PnlEditDeckCountrySelect> ();

		this.countrySelectPage.Init( manage_jsonData );


		this.btnManager.SetUsedBtn( false );

		PnlLoading.self.LoadEnd();
	}

	//========================================================================
	/*! @brief 新規デッキ作成処理
		@param	なし
		@return なし
	*/
	public void CreateNewDeck( int country_id, bool basic )
	{
		// Both fields are stored before the coroutine starts. SET_DECK_MANAGE's INIT reads
		// selectCountryID, and the GET_DECK that follows in card mode reads both.
		this.selectCountryID	= country_id;
		this.makeBasicFlg	= basic;

		// Started through Unity's string overload, so the coroutine's name must match this string
		// exactly.
		StartCoroutine( "LoadSetDeckManage" );
	}

	//========================================================================
	/*! @brief デッキ管理データ取得処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadSetDeckManage()
	{
		PnlLoading.self.LoadStart();

		// Only the connection result is checked here. On success the phase switches to card
		// placement, whose load sends the same deck and country IDs.
		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_SET_DECK_MANAGE, Connect.ResultType.JSON, true, false, SET_DECK_MANAGE );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}


		// カード選択モードにする
		this.SetEditDeckMode( EDIT_DECK_PHASE.SELECT_CARD_MODE );
	}


	//========================================================================
	/*! @brief デッキ情報データ取得処理
		@param	なし
		@return なし
	*/
	public void InitEditDeckCard( bool filterFlg, bool cardLostFlg )
	{
		StartCoroutine( LoadEditDeck( filterFlg, cardLostFlg ) );
	}

	//========================================================================
	/*! @brief デッキ情報データ取得処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadEditDeck( bool filterFlg, bool cardLostFlg )
	{
		PnlLoadingShort.self.LoadStart();

		// A fresh list instance replaces the old one before the request refills it.
		this.cardList_jsonData.Clear();
		this.cardList_jsonData = null;
		this.cardList_jsonData	= new List <JsonData> ();

		// With filterFlg set, the deck data from the earlier load is kept and only the card list
		// is fetched again.
		if( filterFlg == false )
		{
			this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_DECK, Connect.ResultType.JSON, true, false, GET_DECK );

			yield return this.post;

			if( post.con.errorType != ConnectErrorType.NONE )
			{
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}

			string status = this.deck_jsonData["status"].ToString();

			if( status != "ok" )
			{
				PnlLoading.self.LoadEnd();

				//通信は成功するが、データが正しくない（チート改造など）	もはやゲームができる状態では無いので強制終了
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
		}

		// The offset resets so the list always starts at its first page, whatever paging happened
		// before.
		this.offsetID = 0;

		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_CARD_LIST, Connect.ResultType.JSON, true, false, GET_CARD_LIST );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		// "all_count" is read from the single stored reply. A value of 0 empties the list, so the
		// page receives an empty list rather than the empty reply.
		int allCount = int.Parse( cardList_jsonData[ 0 ]["data"]["all_count"].ToString() );

		if( allCount == 0 )
		{
			this.cardList_jsonData.Clear();
		}

		// With both flags false, the page is fully initialised with the deck and the list.
		// Otherwise only the held-card area is refreshed, and both flags are passed on.
		if( !filterFlg && !cardLostFlg )
		{
			this.cardSelectPage.Init( deck_jsonData, cardList_jsonData );
		}
		else
		{
			this.cardSelectPage.InitHolderCard( cardList_jsonData, filterFlg, cardLostFlg );
		}
	}

	//========================================================================
	/*! @brief デッキ編集データ送信処理
		@param	なし
		@return なし
	*/
	public void MakeEditDeck()
	{
		StartCoroutine( "LoadMakeDeck" );
	}

	//========================================================================
	/*! @brief デッキ編集データ送信処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadMakeDeck()
	{
		// The change list comes from the child card select component found with
		// GetComponentInChildren.
		this.changeCardList = this.GetComponentInChildren<PnlEditDeckCardSelect>().GetChangeCardList ();

		// With no changes the request is skipped, but the deck list is still cleared and the phase
		// still returns to deck selection.
		if( 0 < this.changeCardList.Count )
		{
			this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_SET_DECK, Connect.ResultType.JSON, true, false, SET_DECK );

			yield return this.post;

			if( post.con.errorType != ConnectErrorType.NONE )
			{
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
		}

		this.cardSelectPage.DeleteDeckCardList ();


		this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );
	}

	//========================================================================
	/*! @brief カード自動設定処理
		@param	なし
		@return なし
	*/
	public void MakeAutoDeck()
	{
		StartCoroutine( "LoadMakeAutoDeck" );
	}

	//========================================================================
	/*! @brief カード自動設定処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadMakeAutoDeck()
	{
		// The request runs only while PnlLoadingShort.self evaluates true in Unity's object test;
		// otherwise the coroutine ends without doing anything.
		if( PnlLoadingShort.self )
		{
			PnlLoadingShort.self.LoadStart();

			// GET_AUTO_DECK sends the country and the owned IDs of the cards now in the deck.
			this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_AUTO_DECK, Connect.ResultType.JSON, true, false, GET_AUTO_DECK );

			yield return this.post;

			if( post.con.errorType != ConnectErrorType.NONE )
			{
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}

			string status = this.manage_jsonData["status"].ToString();

			if( status != "ok" )
			{
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}
			else
			{
				// The server's arrangement is handed to the card select page only when the status
				// is "ok".
				this.cardSelectPage.InitAutoDeck( manage_jsonData );
			}
		}
	}


	//========================================================================
	/*! @brief デッキ名編集処理
		@param	deck_name	デッキ名
		@return なし
	*/
	public void ChangeDeckName( string deck_name )
	{
		StartCoroutine( LoadDeckName( deck_name ) );
	}

	//========================================================================
	/*! @brief デッキ名編集処理
		@param	deck_name	デッキ名
		@return なし
	*/
	IEnumerator LoadDeckName( string deck_name )
	{
		PnlLoadingShort.self.LoadStart();

		// Stored before the request because SET_DECK_NAME's INIT branch reads it.
		this.selectDeckName = deck_name;

		// A null or empty name sends nothing, but the button lock and the loader below are still
		// released.
		if( !string.IsNullOrEmpty( this.selectDeckName ) )
		{
			this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_SET_DECK_NAME, Connect.ResultType.JSON, true, false, SET_DECK_NAME );

			yield return this.post;

			if( post.con.errorType != ConnectErrorType.NONE )
			{
				ErrorSceneManager.GotoErrorScene();
				yield break;
			}

			// Parsed with int.Parse, so a non-numeric "response_code" throws a FormatException.
			int responceCode = int.Parse( this.manage_jsonData["response_code"].ToString() );

			// These codes count as a rejected name; the dialog shows the server's "msg" text.
			if(			responceCode == 701
					||	responceCode == 710		// NG名チェック差戻し
					||	responceCode == 711	)	// Unicode設定エラー（文字化け）
			{
				//ダイアログ
				CommonDialogData dialog = new CommonDialogData();
				dialog.title = "エラー";
				dialog.text = manage_jsonData["data"]["msg"].ToString();
				dialog.colorType		= CommonDialogData.COLOR_TYPE.BLUE;
				dialog.buttonNumType	= CommonDialogData.BUTTON_NUM_TYPE.ONE;

				GetCommonDialogManager().CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.COMMON );


				// 名前を元に戻す(以前の名前が何かを覚えてない)
				if( this.editPhase == EDIT_DECK_PHASE.DECK_SELECT_MODE )
				{
					// Only the deck select page rolls its displayed name back; in card placement
					// the dialog is the only feedback.
					this.deckSelectPage.ResetDeckName();
				}
			}
			else
			{
				// Accepted names refresh whichever page is active; the card page receives the name
				// stored in selectDeckName.
				if( this.editPhase == EDIT_DECK_PHASE.DECK_SELECT_MODE )
				{
					this.deckSelectPage.UpdateDeckName();
				}
				else if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
				{
					this.cardSelectPage.SetDeckName( selectDeckName );
				}
			}
		}

		this.btnManager.SetUsedBtn( false );

		PnlLoadingShort.self.LoadEnd();
	}


	//========================================================================
	/*! @brief デッキ削除処理
		@param	なし
		@return なし
	*/
	public void DeleteDeck()
	{
		StartCoroutine( "DeleteDeckData" );
	}

	//========================================================================
	/* @brief デッキ削除処理
		@param	なし
		@return なし
	*/
	IEnumerator DeleteDeckData()
	{
		PnlLoadingShort.self.LoadStart();

		// DELETE_DECK sends selectDeckID as "dno", and the reply replaces manage_jsonData.
		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_DELETE_DECK, Connect.ResultType.JSON, true, false, DELETE_DECK );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.manage_jsonData["status"].ToString();

		if( status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		// The deck page receives deleteDeckID and the new manage data, so callers must have set
		// both IDs beforehand.
		this.deckSelectPage.ResetDeck( this.deleteDeckID, manage_jsonData );
	}


	//========================================================================
	/*! @brief カード作成処理
		@param	card_id	カードID
		@return なし
	*/
	public void CreateCard( string card_id )
	{
		// CREATE_CARD reads this ID in its INIT branch and then nulls it.
		this.createCardID = card_id;

		StartCoroutine( "LoadCreateCard" );
	}

	//========================================================================
	/*! @brief カード作成処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadCreateCard()
	{
		PnlLoadingShort.self.LoadStart();

		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_CREATE_CARD, Connect.ResultType.JSON, true, false, CREATE_CARD );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.manage_jsonData["status"].ToString();

		if( status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		//ユーザーデータのリロード
		this.m_PageBaseMenuControl.LoadUserDataStart();

		// Reloads user data and waits frame by frame until LoadUserDataEnd returns false, then
		// refreshes userData.
		while( this.m_PageBaseMenuControl.LoadUserDataEnd() )
		{
			yield return null;
		}

		this.userData = this.m_PageBaseMenuControl.GetUserData();

		// クラフトエフェクト再生
		PnlLoadingShort.self.LoadEnd();

		// The loader closes first, then a one-second wait passes before the effect starts.
		yield return new WaitForSeconds( 1.0f );

		// The effect plays on the description panel of the current phase; any other phase plays
		// none. The card select panel also receives the creation reply.
		if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
		{
			this.cardSelectPage.GetComponentInChildren<PnlEditDeckCardDesc>().StartCraftEffect( manage_jsonData );
		}
		else if( this.editPhase == EDIT_DECK_PHASE.CARD_LIST_MODE )
		{
			this.cardListPage.GetComponentInChildren<PnlCraftCardDesc>().StartCraftEffect();
		}
	}


	//========================================================================
	/*! @brief カード破壊スタート処理
		@param	card_id	まだ持ってるカードのID
		@param	card_num	破壊するカード枚数
		@return なし
	*/
	public void DustStart( string card_id, int card_num )
	{
		// A new DustCardData is built on each call and consumed by DELETE_CARD, which sends "cid"
		// and "n".
		this.dustCardData = new DustCardData ();

		this.dustCardData.cardID	= card_id;
		this.dustCardData.cardNum	= card_num;

		StartCoroutine( "LoadDeleteCard" );
	}

	//========================================================================
	/*! @brief カード破壊処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadDeleteCard()
	{
		PnlLoadingShort.self.LoadStart();

		this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_DEL_CARD, Connect.ResultType.JSON, true, false, DELETE_CARD );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		string status = this.manage_jsonData["status"].ToString();

		if( status != "ok" )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		//ユーザーデータのリロード
		this.m_PageBaseMenuControl.LoadUserDataStart();

		while( this.m_PageBaseMenuControl.LoadUserDataEnd() )
		{
			yield return null;
		}

		this.userData = this.m_PageBaseMenuControl.GetUserData();


		// クラフトエフェクト再生
		PnlLoadingShort.self.LoadEnd();

		yield return new WaitForSeconds( 1.0f );

		if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
		{
			this.cardSelectPage.GetComponentInChildren<PnlEditDeckCardDesc>().StartDustEffect();
		}
		else if( this.editPhase == EDIT_DECK_PHASE.CARD_LIST_MODE )
		{
			this.cardListPage.GetComponentInChildren<PnlCraftCardDesc>().StartDustEffect();
		}
	}



	//========================================================================
	/*! @brief カードリスト取得処理
		@param	なし
		@return なし
	*/
	public void InitCardList()
	{
		// Started by name, so the coroutine's name must stay "LoadCardList".
		StartCoroutine( "LoadCardList" );
	}

	//========================================================================
	/*! @brief カードリスト取得処理
		@param	なし
		@return なし
	*/
	IEnumerator LoadCardList()
	{
		PnlLoadingShort.self.LoadStart();

		this.cardList_jsonData.Clear();
		this.cardList_jsonData = null;
		this.cardList_jsonData	= new List <JsonData> ();


		// The card list page is activated before the request, so it is visible while it loads.
		this.cardListPage.gameObject.SetActive( true );


		// ページが複数になることも想定して、 forで次のページがあるか確認して通信 とし

		int displimit	= 0;
		// With maxPageNum at 1 the loop makes a single pass, with offsetID = 0 * 0 = 0. The
		// "limit" read from the reply sets displimit, but it does not add passes.
		int maxPageNum	= 1;
		bool firstFlg	= true;

		for( int pageCnt=0; pageCnt < maxPageNum; pageCnt++ )
		{
			this.offsetID = pageCnt * displimit;

			if( firstFlg == true )
			{
				firstFlg = false;

				// Goes through GET_CARD_LIST; in CARD_LIST_MODE its INIT sends no "cid", only
				// "off", the filters if any, and "all".
				this.post = new WaitForPost( ConnectConfig.ApiType.CARD_LIST_GET_CARD, Connect.ResultType.JSON, true, false, GET_CARD_LIST );

				yield return this.post;

				if( post.con.errorType != ConnectErrorType.NONE )
				{
					ErrorSceneManager.GotoErrorScene();
					yield break;
				}

				// On the single pass pageCnt is 0, which matches the one element that
				// GET_CARD_LIST leaves in the list.
				int allCount = int.Parse( cardList_jsonData[ pageCnt ]["data"]["all_count"].ToString() );

				// A zero count empties the list and ends the loop, so the page is initialised with
				// no cards.
				if( allCount == 0 )
				{
					this.cardList_jsonData.Clear();
					break;
				}

				displimit	= int.Parse( cardList_jsonData[ pageCnt ]["data"]["limit"].ToString() );
			}
		}

		// The first load passes true as the second argument, while PageMove's reloads pass false.
		this.cardListPage.InitCraftCard( cardList_jsonData, true, false );
	}



	//========================================================================
	/*! @brief 全カードの情報を取得する処理
		@param	なし
		@return なし
	*/
	public void GetAllBreakData()
	{
		// Started by name, so the coroutine's name must stay "LoadGetAllBreakData".
		StartCoroutine( "LoadGetAllBreakData" );
	}

	IEnumerator LoadGetAllBreakData()
	{
		// The bulk-break data reaches manage_jsonData through DECK_MANAGE; only connection errors
		// are checked.
		this.post = new WaitForPost( ConnectConfig.ApiType.CARD_LIST_GET_DELETE_DATA, Connect.ResultType.JSON, true, false, DECK_MANAGE );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		// The dialog opens only after the user data reload reports it is done.
		this.m_PageBaseMenuControl.LoadUserDataStart();

		while( this.m_PageBaseMenuControl.LoadUserDataEnd() )
		{
			yield return null;
		}

		// The dialog is parented to the card list page, so that page must exist; its position is
		// zeroed and its scale set to one.
		GameObject allBreakDialogObj = Instantiate( Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/PnlAllBreakDialog") ) as GameObject;

		allBreakDialogObj.transform.parent = this.cardListPage.gameObject.transform;
		allBreakDialogObj.transform.localPosition = Vector3.zero;
		allBreakDialogObj.transform.localScale = Vector3.one;

		// The dialog receives this controller along with the manage data that was just fetched.
		allBreakDialogObj.GetComponent< PnlCraftAllBreakDialog >().OpenAllBreakDialog( this, manage_jsonData );

		yield return null;
	}

	// 一括破棄実行 API
	public void StartAllCardBreak()
	{
		// Started by name, so the coroutine's name must stay "LoadAllCardBreak".
		StartCoroutine( "LoadAllCardBreak" );
	}

	IEnumerator LoadAllCardBreak()
	{
		PnlLoadingShort.self.LoadStart();

		// The bulk break goes through DECK_MANAGE as well; only the connection result is checked.
		this.post = new WaitForPost( ConnectConfig.ApiType.CARD_LIST_DELETE, Connect.ResultType.JSON, true, false, DECK_MANAGE );

		yield return this.post;

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		//ユーザーデータのリロード
		this.m_PageBaseMenuControl.LoadUserDataStart();

		while( this.m_PageBaseMenuControl.LoadUserDataEnd() )
		{
			yield return null;
		}

		this.userData = this.m_PageBaseMenuControl.GetUserData();

		PnlLoadingShort.self.LoadEnd();

		// The effect is reached through the static PnlCraftAllBreakDialog.self instance.
		PnlCraftAllBreakDialog.self.StartAllBreakEffect();

		yield return null;
	}





	#endregion

	#region PAGE_FUNC

	//========================================================================
	/*! @brief フェーズの切り替え
		@param	index モード
		@return なし
	*/
	public void SetEditDeckMode( EDIT_DECK_PHASE mode )
	{
		// The phase is stored first, because the callbacks started below read editPhase in their
		// INIT branch.
		this.editPhase = mode;


		// Destroys the previous runtime page, whichever phase built it.
		if( this.pageObj )
		{
			GameObject.Destroy( this.pageObj );

			this.pageObj = null;
		}

		// The default state hides the deck page and shows the home button; the cases below adjust
		// this.
		this.deckSelectPage.gameObject.SetActive( false );

		this.m_PageBaseMenuControl.SetBtnHomeActive( true );

		switch( this.editPhase )
		{
			// デッキ選択
			case EDIT_DECK_PHASE.DECK_SELECT_MODE:

				// The request runs asynchronously: the page is shown at once and receives its data
				// when LoadGetDeckManage finishes.
				StartCoroutine( LoadGetDeckManage() );

				this.deckSelectPage.gameObject.SetActive( true );

				break;

			// 国選択
			case EDIT_DECK_PHASE.COUNTRY_SELECT_MODE:

				StartCoroutine( LoadSelectCountry() );

				break;

			// カード配置変更
			case EDIT_DECK_PHASE.SELECT_CARD_MODE:

				// The home button stays hidden during card placement, so leaving goes through
				// OnClickReturn and its unsaved-changes check.
				this.m_PageBaseMenuControl.SetBtnHomeActive( false );
				this.filterControl = null;

				// The full loader covers only building the prefab; the load started below shows
				// the short loader itself.
				PnlLoading.self.LoadStart();

				this.pageObj = (GameObject)Instantiate( Resources.Load("Prefabs/SceneMenu/EditDeck/EditDeck/PnlCardSelect") );

				this.pageObj.transform.parent		= this.gameObject.transform;
				this.pageObj.transform.localPosition	= Vector3.one;
				this.pageObj.transform.localScale	= Vector3.one;

				this.cardSelectPage = this.pageObj.GetComponent<PnlEditDeckCardSelect> ();

				// Both flags false means the deck is fetched first and the card select page gets a
				// full Init.
				this.InitEditDeckCard( false, false );

				PnlLoading.self.LoadEnd();

				break;


			// クラフトカードリスト
			case EDIT_DECK_PHASE.CARD_LIST_MODE:

				this.filterControl = null;

				PnlLoading.self.LoadStart();

				this.pageObj = (GameObject)Instantiate( Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/PnlCardList") );

				this.pageObj.transform.parent		= this.gameObject.transform;
				this.pageObj.transform.localPosition= Vector3.one;
				this.pageObj.transform.localScale	= Vector3.one;

				this.cardListPage = this.pageObj.GetComponent<PnlCardList> ();

				// The card list request starts here, and the full loader closes before its reply
				// arrives.
				this.InitCardList();

				// This sets the page's own view mode at once, before the list data arrives.
				this.cardListPage.SetViewMode( 0 );

				PnlLoading.self.LoadEnd();

				break;
		}
	}


	//========================================================================
	/*! @brief 戻るボタン処理
		@param	なし
		@return なし
	*/
	public void OnClickReturn()
	{
		// Presses are ignored when there is no button manager or when the buttons are locked.
		if( this.btnManager && ( this.btnManager.GetUsedBtn() == false ) )
		{
			SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);

			switch( this.editPhase )
			{
				// デッキ編集から
				case EDIT_DECK_PHASE.DECK_SELECT_MODE:
					// Removes the back handler pushed in Start before leaving the screen.
					AndroidBackButtonMgr.self.Pop();

					SoundManager.Instance.PlaySE( this.seClip, false, 1.0f );

					// Locks the buttons so that repeated presses are ignored while MyPage loads.
					this.btnManager.SetUsedBtn( true );

					// マイページに戻る
					PageManager.LoadPage( PageManager.Pages.MyPage );

					break;

				// 国選択から
				case EDIT_DECK_PHASE.COUNTRY_SELECT_MODE:
					SoundManager.Instance.PlaySE( this.seClip, false, 1.0f );

					this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );
					break;

				// カード編集から
				case EDIT_DECK_PHASE.SELECT_CARD_MODE:
					// Any unsaved placement change makes the player confirm before leaving.
					this.changeCardList = GetComponentInChildren<PnlEditDeckCardSelect> ().GetChangeCardList ();

					if( 0 < this.changeCardList.Count )
					{
						CommonDialogData dialog = new CommonDialogData();
						dialog.title = "確認";
						dialog.text = "デッキの内容が変更されています。\n保存せずに戻りますか？";
						dialog.buttonNumType	= CommonDialogData.BUTTON_NUM_TYPE.TWO;

						// CB_GotoDeckSelect runs only on OK; any other choice keeps the player in
						// card placement.
						dialog.okCallback = this.CB_GotoDeckSelect;

						GetCommonDialogManager().CreateCommonDialog( dialog, AppConfig.DIALOG_TYPE.COMMON );
					}
					else
					{
						SoundManager.Instance.PlaySE( this.seClip, false, 1.0f );

						// Clears the page's deck card list before the phase change destroys the
						// page.
						this.cardSelectPage.DeleteDeckCardList ();

						this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );
					}
					break;

				// スクロールリストから
				case EDIT_DECK_PHASE.CARD_LIST_MODE:

					SoundManager.Instance.PlaySE( this.seClip, false, 1.0f );

					this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );

					break;
			}
		}
	}

	/// <summary>
	/// The same exit as leaving with no changes, but without the return sound.
	/// </summary>
	private void CB_GotoDeckSelect()
	{
		this.cardSelectPage.DeleteDeckCardList ();

		this.SetEditDeckMode( EDIT_DECK_PHASE.DECK_SELECT_MODE );
	}


	//! TweenCallBack
	public void OnFinishedTweenDialog() { this.btnManager.SetUsedBtn( false ); }


	//========================================================================
	/*! @brief 国ID設定処理
		@param	id	国ID
		@return なし
	*/
	public void	SetSelectCountryID( int id )
	{
		// Read by SET_DECK_MANAGE, GET_DECK, GET_AUTO_DECK and, in card placement, GET_CARD_LIST.
		this.selectCountryID = id;
	}

	//========================================================================
	/*! @brief 国ID取得処理
		@param	なし
		@return 国ID
	*/
	public int GetSelectCountryID()
	{
		return this.selectCountryID;
	}

	//========================================================================
	/*! @brief デッキID設定処理
		@param	id	デッキID
		@return なし
	*/
	public void	SetSelectDeckID( int id )
	{
		// Call this before starting any request that sends "dno", since the value is read when the
		// body is built.
		this.selectDeckID = id;
	}

	//========================================================================
	/*! @brief デッキ削除ID設定処理
		@param	id	削除デッキID
		@return なし
	*/
	public void	SetDeleteDeckID( int id )
	{
		// Only the deck page's ResetDeck after a successful delete uses this ID.
		this.deleteDeckID = id;
	}

	//========================================================================
	/*! @brief 表示モード設定処理
		@param	id	モードID
		@return なし
	*/
	public void	SetViewMode( int id )
	{
		// Sent as "all" with the next card list request; LoadGetDeckManage resets it to 0.
		this.selectAllViewID = id;
	}

	//========================================================================
	/*! @brief 表示モード取得処理
		@param	なし
		@return モードID
	*/
	public int	GetViewMode()
	{
		return this.selectAllViewID;
	}

	//========================================================================
	/*! @brief デッキ作成フラグ取得処理
		@param	なし
		@return デッキ作成フラグ
	*/
	public bool	GetMakeBasic()
	{
		// True only for a deck created through CreateNewDeck with basic set, until
		// LoadGetDeckManage clears it.
		return this.makeBasicFlg;
	}

	//========================================================================
	/*! @brief ページ送り値設定処理
		@param	id	ページ送り値
		@return なし
	*/
	public void	SetOffsetID( int id )
	{
		// Calling this while a PageMove request is pending makes that request drop its reply.
		this.offsetID = id;
	}

	//========================================================================
	/*! @brief ページ数取得処理
		@param	pageSize	1ページのサイズ
		@return 現在のページ数
	*/
	public int GetOffsetPage( int pageSize )
	{
		// Integer division plus one: offsetID 45 with pageSize 20 gives 45 / 20 = 2, so page 3,
		// and offsetID 0 gives page 1. A pageSize of 0 throws DivideByZeroException.
		return this.offsetID / pageSize + 1;
	}

	//========================================================================
	/*! @brief フィルターページ設定処理
		@param	control	フィルターページのスクリプト
		@return なし
	*/
	public void SetFilterData( PnlEditDeckFilter control )
	{
		// Once set, the selections go out with every card list request until a phase change nulls
		// the reference.
		this.filterControl = control;
	}


	//========================================================================
	/*! @brief カードページ送り処理
		@param	なし
		@return なし
	*/
	public void GotoPageMove( bool cardLost )
	{
		// Reloads the current page of the list with the current offset, filters and view mode.
		StartCoroutine( this.PageMove( cardLost ) );
	}

	//========================================================================
	/*! @brief カードページ送り処理
		@param	なし
		@return なし
	*/
	IEnumerator PageMove( bool cardLost )
	{
		PnlLoadingShort.self.LoadStart();

		// The short loader's collision is switched off for the length of the page reload.
		PnlLoadingShort.SetCollision( false );

		this.post = null;

		this.cardList_jsonData.Clear();
		this.cardList_jsonData = null;
		this.cardList_jsonData	= new List <JsonData> ();

		if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
		{
			this.post = new WaitForPost( ConnectConfig.ApiType.EDIT_DECK_GET_CARD_LIST, Connect.ResultType.JSON, true, false, GET_CARD_LIST );
		}
		else if( this.editPhase == EDIT_DECK_PHASE.CARD_LIST_MODE )
		{
			this.post = new WaitForPost( ConnectConfig.ApiType.CARD_LIST_GET_CARD, Connect.ResultType.JSON, true, false, GET_CARD_LIST );
		}

		// The offset is captured before yielding. If SetOffsetID moves it from 20 to 40 during the
		// request, then 20 != 40, this reply is dropped, and the newer PageMove fills the page.
		int preOffset = offsetID;

		yield return this.post;

		if( preOffset != offsetID ) 	// ロード中にページ送りされてる
		{
			yield break;
		}

		if( post.con.errorType != ConnectErrorType.NONE )
		{
			ErrorSceneManager.GotoErrorScene();
			yield break;
		}

		// The reply goes to the held-card area in card placement, or to the craft list in list
		// mode, together with the cardLost flag.
		if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
		{
			this.cardSelectPage.InitHolderCard( cardList_jsonData, false, cardLost );
		}
		else if( this.editPhase == EDIT_DECK_PHASE.CARD_LIST_MODE )
		{
			this.cardListPage.InitCraftCard( cardList_jsonData, false, cardLost );
		}
	}

	#endregion

	#region CALLBACK

	//! デッキ管理データ要求
	private void DECK_MANAGE( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:	break;
			case ConnectStatus.VALIDATE:	break;
			case ConnectStatus.FINISH:

				// LitJson parses the reply text, and malformed text makes JsonMapper.ToObject
				// throw.
				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );

				break;
			case ConnectStatus.ERROR:	break;
		}
	}

	//! デッキ管理データ要求
	private void SET_DECK_MANAGE( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// Sends the deck and country IDs; the reply is not parsed, and the caller reads
				// only the connection result.
				container.post.Add( "dno", this.selectDeckID.ToString() );
				container.post.Add( "cid", this.selectCountryID.ToString() );
				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:	break;
			case ConnectStatus.ERROR:	break;
		}
	}

	//! デッキデータ要求
	private void GET_DECK( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				container.post.Add( "dno", this.selectDeckID.ToString() );
				container.post.Add( "cid", this.selectCountryID.ToString() );

				// "bs" is added only for a basic deck; otherwise the key is absent.
				if( this.makeBasicFlg == true )
				{
					container.post.Add( "bs", "1" );
				}

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				// The reply replaces deck_jsonData; both the read-deck view and the editor read
				// it.
				this.deck_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}

	//! デッキデータ送信
	private void SET_DECK( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:
				container.post.Add( "dno", this.selectDeckID.ToString() );

				string sendID = string.Empty;

				// Pairs are written as index then owned ID, all joined by commas: changes (3, 101)
				// and (5, 202) give "3,101,5,202".
				for( int i=0; i<changeCardList.Count; i++ )
				{
					sendID += changeCardList[ i ].index + ",";
					sendID += changeCardList[ i ].ownID;

					if( i != ( changeCardList.Count - 1 ) )
					{
						sendID += ",";
					}
				}

				Debug.Log( "<color=green>sendID:" + sendID + "</color>" );

				container.post.Add( "deck", sendID );

				// Cleared in INIT as soon as the body is built, before any reply, so the same
				// changes are never sent twice.
				changeCardList.Clear();
				break;

			case ConnectStatus.VALIDATE:	break;
			case ConnectStatus.FINISH:	break;
			case ConnectStatus.ERROR:	break;
		}
	}

	//! デッキ名設定
	private void SET_DECK_NAME( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// Sends selectDeckName, which LoadDeckName has already checked is not null or
				// empty.
				container.post.Add( "dno", this.selectDeckID.ToString() );
				container.post.Add( "name", this.selectDeckName );

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}


	//! デッキ削除
	private void DELETE_DECK( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// Sends selectDeckID rather than deleteDeckID as "dno".
				container.post.Add( "dno", this.selectDeckID.ToString() );

				Debug.Log( "DECK_ID:" + this.selectDeckID.ToString() );

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}


	//! ステータスに合ったカードの並びを取得
	private void GET_AUTO_DECK( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// The country is always sent; the deck key follows only when the deck holds cards.
				container.post.Add( "cid", selectCountryID.ToString() );

				string sendID = string.Empty;

				List<GameObject>	objList = this.cardSelectPage.GetDeckCardList ();

				// With an empty deck, no "deck" key is added.
				if( 0 < objList.Count )
				{
					for( int i=0; i<objList.Count; i++ )
					{
						EditDeckCardData	cardData = objList[ i ].GetComponent< WgtEditDeck_DeckCard >().cardData;

						for( int ownIDCnt=0; ownIDCnt<cardData.ownIDList.Count; ownIDCnt++ )
						{
							sendID += cardData.ownIDList[ ownIDCnt ];

							// Every owned ID of every deck card is joined with commas, with no
							// comma after the last ID of the last card: cards holding [10, 11] and
							// [12] give "10,11,12".
							if( ( i == ( objList.Count - 1 ) ) && ( ownIDCnt == ( cardData.ownIDList.Count - 1 ) ) )
							{
								break;
							}

							sendID += ",";
						}
					}

					Debug.Log( "<color=green>sendID:" + sendID + "</color>" );

					container.post.Add( "deck", sendID );
				}

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}



	//! カードリスト要求
	private void GET_CARD_LIST( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// "cid" goes only with card placement requests; list mode omits it.
				if( this.editPhase == EDIT_DECK_PHASE.SELECT_CARD_MODE )
				{
					container.post.Add( "cid", selectCountryID.ToString() );
				}

				// The current page offset goes with every list request.
				container.post.Add( "off", offsetID.ToString() );

				// With a filter set, each non-empty selection list adds its own key; empty lists
				// add nothing.
				if( filterControl != null )
				{
					// ------------費用---------------
					List <int> selectCostIDList	= filterControl.GetSelectCostIDList();

					// IDs are joined with "-": costs [1, 3, 5] are sent as "1-3-5". The same
					// pattern follows for every filter key.
					if( 0 < selectCostIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectCostIDList.Count; i++ )
						{
							sendID += selectCostIDList[ i ].ToString();

							if( i != ( selectCostIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "cost", sendID );
					}

					// ------------レア度--------------
					List <int> selectRareIDList = filterControl.GetSelectRareIDList();

					if( 0 < selectRareIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectRareIDList.Count; i++ )
						{
							sendID += selectRareIDList[ i ].ToString();

							if( i != ( selectRareIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "rare", sendID );
					}

					// -------------カードタイプ-----------
					List <int> selectCardTypeIDList = filterControl.GetSelectCardTypeIDList();

					if( 0 < selectCardTypeIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectCardTypeIDList.Count; i++ )
						{
							sendID += selectCardTypeIDList[ i ].ToString();

							if( i != ( selectCardTypeIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "type", sendID );
					}

					// -----------陣営-------------
					List <int> selectCountryIDList	= filterControl.GetSelectCountryIDList();

					if( 0 < selectCountryIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectCountryIDList.Count; i++ )
						{
							sendID += selectCountryIDList[ i ].ToString();

							if( i != ( selectCountryIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "country", sendID );
					}

					// --------------科目----------
					List <int> selectSubjectIDList = filterControl.GetSelectSubjectIDList();

					if( 0 < selectSubjectIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectSubjectIDList.Count; i++ )
						{
							sendID += selectSubjectIDList[ i ].ToString();

							if( i != ( selectSubjectIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "subject", sendID );
					}


					// ----------------種別----------------
					List <int> selectKindIDList	= filterControl.GetSelectKindIDList();

					if( 0 < selectKindIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectKindIDList.Count; i++ )
						{
							sendID += selectKindIDList[ i ].ToString();

							if( i != ( selectKindIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "kind", sendID );
					}

					// -------------アンダーサイド--------------
					List <int> selectUnderSideIDList = filterControl.GetSelectUnderSideIDList();

					if( 0 < selectUnderSideIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectUnderSideIDList.Count; i++ )
						{
							sendID += selectUnderSideIDList[ i ].ToString();

							if( i != ( selectUnderSideIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "us", sendID );
					}

					// -----------------バーション----------
					List <int> selectVerIDList	= filterControl.GetSelectVerIDList();

					if( 0 < selectVerIDList.Count )
					{
						string sendID = string.Empty;

						for( int i=0; i<selectVerIDList.Count; i++ )
						{
							sendID += selectVerIDList[ i ].ToString();

							if( i != ( selectVerIDList.Count - 1 ) )
							{
								sendID += "-";
							}
						}

						container.post.Add( "ver", sendID );
					}

					// "all" is sent after the filters. The filter panel is then switched off, but
					// filterControl stays set, so later paging requests send the same filters.
					container.post.Add( "all", selectAllViewID.ToString() );

					// ----------使ったから戻す-----

					filterControl.SetFilterActive( false );
				}
				else
				{
					// 全カード表示
					container.post.Add( "all", selectAllViewID.ToString() );
				}

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				JsonData jsonData = JsonMapper.ToObject( text_jsonData );

				// The list is replaced by the single parsed reply, so index 0 always holds the
				// latest page.
				this.cardList_jsonData.Clear();
				this.cardList_jsonData.Add( jsonData );

				break;

			case ConnectStatus.ERROR:	break;
		}
	}



	//! カード作成
	private void CREATE_CARD( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				// The card ID to create is sent as "cid".
				container.post.Add( "cid", this.createCardID );

				Debug.Log( "CREATE_ID:" + this.createCardID );

				// Nulled once it is in the body, so a repeated request needs another CreateCard
				// call.
				this.createCardID = null;

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}


	//! カード削除
	private void DELETE_CARD( ConnectStatus stat, ref ConnectContainer container )
	{
		switch( stat )
		{
			case ConnectStatus.INIT:

				Debug.Log( "DeleteCard_ID:"		+ this.dustCardData.cardID.ToString() );
				Debug.Log( "DeleteCard_NUM:"	+ this.dustCardData.cardNum.ToString() );

				// The card ID and the number of copies to break are sent as "cid" and "n".
				container.post.Add( "cid", this.dustCardData.cardID.ToString() );
				container.post.Add( "n", this.dustCardData.cardNum.ToString() );

				// Nulled once it is in the body; every DustStart builds a new one.
				this.dustCardData = null;

				break;

			case ConnectStatus.VALIDATE:	break;

			case ConnectStatus.FINISH:

				string text_jsonData = container.text;

				this.manage_jsonData = JsonMapper.ToObject( text_jsonData );
				break;

			case ConnectStatus.ERROR:	break;
		}
	}

	#endregion


	//! ソート用
	public static int SortByObjectName(Transform a, Transform b)
	{
		// A Comparison<Transform> for List.Sort that orders transforms by name using
		// string.Compare, which is culture-sensitive.
		return string.Compare(a.name, b.name);
	}

}
