/*
 * Drives the card-selection half of a deck editor: it builds a scrolling row of deck cards from a
 * deck JSON, a paged grid of eight reusable holder-card widgets from holder JSON responses, and a
 * nine-bucket cost graph, and keeps all three in step as copies move between holder and deck. Init
 * starts LoadCard, which builds the deck row, fills the cost graph and computes the page count,
 * then chains into LoadHolderData. LoadHolderData parses pages into the cardPageDic cache and
 * hands display to LoadSetDispHolderCard. Page turns reuse cached pages or ask the parent
 * PnlEditDeckControl to fetch by offset. A busy flag on BtnManager is set when an action begins
 * and cleared when its load or dialog finishes, so input is ignored meanwhile. GetChangeCardList
 * compares the final deck with the snapshot taken at load to build the list of changed slots.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WgtEditDeckCardSelect : MonoBehaviour
{
	/// <summary>
	/// Smallest denominator for cost bar heights: bars are scaled against the larger of 5 and the
	/// tallest bucket, so a bucket holding 5 copies fills its bar until some bucket exceeds 5.
	/// </summary>
	private const int COST_NUM_REFERENCE = 5;
	/// <summary>
	/// Number of holder widgets made in Start. LoadHolderData indexes holderCardList up to the
	/// server's page limit, so that limit must not exceed this count.
	/// </summary>
	private const int HOLDER_CARD_DISP_NUM = 8;
	/// <summary>
	/// Deck cards visible at once in the deck scroll view; past this many distinct cards, extra
	/// separator lines are shown and adding a card springs the view toward it.
	/// </summary>
	private const int DECK_CARD_DISP_NUM = 6;


	[SerializeField]
	private GameObject holderCard; // ホルダーカード
	[SerializeField]
	private GameObject deckCard; // デッキカード
	[SerializeField]
	private UIGrid selectCardGrid; // ホルダーカード並び

	[SerializeField]
	private UIScrollBar scrollDeckBar; // デッキカードスクロールバー
	[SerializeField]
	private UIScrollView scrollDeckCard; // デッキカードスクロールビュー
	[SerializeField]
	private UIGrid deckCardGrid; // デッキカード並び
	[SerializeField]
	private UILabel lblDeckName; // デッキ名表示用
	[SerializeField]
	private UILabel lblDeckCardNum; // デッキのカード数
	[SerializeField]
	private GameObject lblNotFoundCard; // Not Found用のラベル
	[SerializeField]
	private UISprite sprCountryName;

	[SerializeField]
	private UIButton btnNextPage; // カードの次ページに行くボタン
	[SerializeField]
	private UIButton btnPrevPage; // カードの前ページに行くボタン

	/// <summary>
	/// Total copies in the deck, not distinct cards; compared with 40 for the red label, the
	/// auto-edit button and the save check, and with 60 in RemoveHolderCard.
	/// </summary>
	private int deckCardNum;
	/// <summary>
	/// One widget per distinct card ID; further copies of that ID are stacked onto the same widget
	/// through InitAddSameDeckCardNum. Drag handling swaps entries through SetDeckCardList.
	/// </summary>
	private List<GameObject> deckCardList; // 編集するデッキのカードリスト
	/// <summary>
	/// Baseline of every (own ID, deck index) pair present at load, which GetChangeCardList diffs
	/// against; it is emptied when control.GetMakeBasic() is true, so every current copy then
	/// counts as changed.
	/// </summary>
	private List<ChangedCardData> oldDeckCardIDList; // 編集前のデッキのカードリスト

	private List<GameObject> holderCardList; //ホルダーカードリスト

	/// <summary>
	/// Deck slot indices in use; AddDeckIndex hands out the lowest free value in 0–59 and
	/// RemoveDeckIndex frees one.
	/// </summary>
	private List<int> deckIndexList; // デッキの現在の並び順リスト

	private int maxPageNum = 1; // カードのページ数
	/// <summary>
	/// Pages are 1-based, and both page-turn handlers wrap nowPageNum between 1 and maxPageNum.
	/// </summary>
	private int nowPageNum = 1; // 何ページ目か
	/// <summary>
	/// Parsed holder pages keyed by 1-based page number. The page-turn handlers evict one entry
	/// when four are cached before fetching a missing page.
	/// </summary>
	private Dictionary<int, EditDeckCardData[]> cardPageDic; // ページごとのカードを保存しておくためのデータ

	[SerializeField]
	private UIGrid deckCardLineGrid; // デッキラインのGrid
	/// <summary>
	/// Separator sprites under the deck row. Entries 0..despCardNum are shown when more than six
	/// distinct cards exist, otherwise entries 0..6.
	/// </summary>
	private UISprite[] deckLine; // デッキライン
	/// <summary>
	/// Count of deck widgets (distinct card IDs). It also doubles as the index of the last
	/// separator line that is turned on.
	/// </summary>
	private int despCardNum; // デッキにあるのカードの種類

	/// <summary>
	/// Nine bars for costs 0 to 8; cards costing more than 8 are counted in the last bar.
	/// </summary>
	[SerializeField]
	private TweenScale[] costBar = new TweenScale[9]; // コストバー
	[SerializeField]
	private UILabel[] lblCostCardNum = new UILabel[9]; // カードの枚数

	/// <summary>
	/// Copies per cost bucket, kept as float so the division in the bar height yields a fraction.
	/// </summary>
	private float[] costCardNum = new float[9]; // 何枚あるのか
	private float costCardNumMax = 0; // コストの山の中で一番多いコスト数(バーのメモリ数に使用)
	/// <summary>
	/// Current bar-height denominator. LoadCard sets it to the larger of 5 and the tallest bucket;
	/// CostGraphUpdate then moves it by one step per change. Example: 7 copies at cost 3 gives a
	/// reference of 7 and a full bar for cost 3.
	/// </summary>
	private float costCardNumReference = 5;     // コスト山の基準値

	[SerializeField]
	private UILabel lblPageNum;          // ページ数表示

	private int limit;
	private int allCount;
	/// <summary>
	/// Index of the first holder item on the current page, limit * (nowPageNum - 1); with limit 8
	/// on page 3 it is 16. It is passed to control when a page must be fetched.
	/// </summary>
	private int offsetID; // オフセットID

	[SerializeField]
	private PnlEditDeckCardDesc editCardDust; // カード説明ページ
	[SerializeField]
	private UIButton btnAutoDeck; // 自動でデッキを編集してくれるボタン
	private UILabel lblAutoDeck;
	private GameObject btnAutoDeck_bright;

	[SerializeField]
	private UISprite sprCostBg;

	[SerializeField]
	private GameObject pnlFilterDialog; // フィルターダイアログ
	[SerializeField]
	private GameObject btnViewHaveCard; // 手持ちボタン
	[SerializeField]
	private GameObject btnViewAllCard; // 全カードボタン
	private UISprite sprHaveCardBtn;
	private UISprite sprAllCardBtn;

	[SerializeField]
	private TweenScale tweenOptionDialog; // 自動編集ダイアログ

	private PnlEditDeckControl control;
	private CommonDialogManager dialogManager;
	private BtnManager btnManager;
	private SoundManager soundManager;
	private AudioClip seClip;
	private AssetBundleControl assetBundleControl;

	/// <summary>
	/// Assigned from outside and attached to every SpringPanel that AddDeckCard starts when
	/// scrolling the deck row to a card.
	/// </summary>
	public SpringPanel.OnFinished onFinished;


	// Use this for initialization
	private void Start()
	{
		// This widget must sit under a PnlEditDeckControl. Start must run before Init, because
		// Init and LoadCard use deckLine and the button sprites gathered here.
		control = GetComponentInParent<PnlEditDeckControl>();

		btnManager = control.GetBtnManager();
		soundManager = control.GetSoundManager();
		dialogManager = control.GetCommonDialogManager();

		lblAutoDeck = btnAutoDeck.GetComponentInChildren<UILabel>();
		// The glow is the child that carries a TweenAlpha; it is hidden whenever the auto-edit
		// button is greyed out.
		btnAutoDeck_bright = btnAutoDeck.GetComponentInChildren<TweenAlpha>().gameObject;


		// ホルダー(8枚)プレハブの作成
		holderCardList = new List<GameObject>();
		// The eight holder widgets are created once and reused for every page; only their data and
		// active state change afterwards.
		for (var i = 0; i < HOLDER_CARD_DISP_NUM; i++)
		{
			var childObject = Instantiate(holderCard);
			selectCardGrid.AddChild(childObject.transform);
			childObject.transform.localScale = Vector3.one;
			holderCardList.Add(childObject);
			childObject = null;
		}

		// デッキカードの区切り線を取得
		deckLine = deckCardLineGrid.GetComponentsInChildren<UISprite>();

		// ボタンの演出で使う画像を取得
		sprHaveCardBtn = btnViewHaveCard.GetComponent<UISprite>();
		sprAllCardBtn = btnViewAllCard.GetComponent<UISprite>();
	}

	/// <summary>
	/// 編集するデッキの情報をセットする
	/// </summary>
	/// <param name="deck_jsonData"></param>
	/// <param name="holder_jsonData"></param>
	public void Init( JsonData deck_jsonData, List<JsonData> holder_jsonData )
	{
		// リソースの設定
		sprCostBg.spriteName = "cost_frame_" + control.GetSelectCountryID().ToString( "D2" );
		// "D2" pads the country ID to two digits, so ID 3 selects "country_03" and
		// "cost_frame_03".
		sprCountryName.spriteName = "country_" + control.GetSelectCountryID().ToString( "D2" );

		// ボタンカラーの設定
		StartCoroutine( UpDeckChangeBtn( btnViewHaveCard, sprHaveCardBtn ) );
		// The have-card button is raised and the all-card button lowered on every Init, whatever
		// the view mode was before.
		StartCoroutine( DownDeckChangeBtn( btnViewAllCard, sprAllCardBtn ) );

		deckIndexList = new List<int>();
		oldDeckCardIDList = new List<ChangedCardData>();
		// Fresh per-deck state. The page cache and page position are reset so the first holder
		// response is stored as page 1.
		cardPageDic = new Dictionary<int, EditDeckCardData[]>();

		offsetID = 0;
		nowPageNum = 1;
		despCardNum = 0;

		for (var i = 0; i < costCardNum.Length; i++)
		{
			// Buckets are zeroed here and refilled copy by copy in LoadCard.
			costCardNum[i] = 0;
		}

		for (var i = 0; i < deckLine.Length; i++)
		{
			deckLine[i].gameObject.SetActive(false);
		}

		// Expects data.deck_name and an optional data.card_list array, where each element is one
		// copy; a missing or null card_list is treated as an empty deck.
		lblDeckName.text = deck_jsonData["data"]["deck_name"].ToString();
        if (deck_jsonData["data"].Contains("card_list") && deck_jsonData["data"]["card_list"] != null)
		{
			deckCardNum = deck_jsonData["data"]["card_list"].Count;
		}
		else
		{
			deckCardNum = 0;
		}
		// Over 40 copies, the count is wrapped in NGUI colour markup so it shows red; 42 copies
		// gives "[ff0000]42[-]/40".
		if (40 < deckCardNum)
		{
			lblDeckCardNum.text = "[ff0000]" + deckCardNum + "[-]/40";
		}
		else
		{
			lblDeckCardNum.text = deckCardNum + "/40";
		}

		PnlFirstTutorial.DispFirstTimeTutorial(
			gameObject, control.m_PageBaseMenuControl, PnlFirstTutorial.TUTORIAL_DISP_ID.DECK_2);


		// Count and label are set synchronously here; widgets, textures, the cost graph and the
		// first holder page follow in the coroutine.
		StartCoroutine( LoadCard( deck_jsonData, holder_jsonData ) );
	}

	private IEnumerator LoadCard( JsonData deck_jsonData, List<JsonData> holder_jsonDataList )
	{
		// Each card_list entry is one copy. A copy whose card ID already has a widget is stacked
		// onto it; otherwise its data is parsed, its small texture downloaded and a new widget
		// created. Every copy's index goes into deckIndexList and its (own ID, index) pair into
		// oldDeckCardIDList.
		deckCardList = new List<GameObject>();
        if (deck_jsonData["data"].Contains("card_list") && deck_jsonData["data"]["card_list"] != null)
		{
			for (var selectCardCnt = 0; selectCardCnt < deck_jsonData["data"]["card_list"].Count; selectCardCnt++)
			{
				var deckCardData = new EditDeckCardData();
				var deckCardIDData = new ChangedCardData();

				deckCardData.cardID = deck_jsonData["data"]["card_list"][selectCardCnt]["id"].ToString();

				// デッキにある同じカードの確認
				var sameFlg = false;
				// Matching is by card ID only, and the first widget with that ID takes the copy.
				for (var deckCardcnt = 0; deckCardcnt < deckCardList.Count; deckCardcnt++)
				{
					var cardID = deckCardList[deckCardcnt].GetComponent<WgtEditDeck_DeckCard>().cardData.cardID;

					if (deckCardData.cardID == cardID)
					{
						var ownID = deck_jsonData["data"]["card_list"][selectCardCnt]["own_id"].ToString();
						var indexID = deck_jsonData["data"]["card_list"][selectCardCnt]["deck_index"].ToString();
						var costNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["cost"].ToString());

						// Costs above 8 share the last bucket; a cost of 11 is counted in
						// costCardNum[8].
						if (8 < costNum)
						{
							costNum = 8;
						}

						sameFlg = true;
						costCardNum[costNum]++;

						// Moves one copy from holder to deck on the widget. holderInCardNum
						// started at haveCardNum − 1 when the widget was created, so after k
						// copies it is haveCardNum − k.
						deckCardList[deckCardcnt].GetComponent<WgtEditDeck_DeckCard>().cardData.deckInCardNum++;
						deckCardList[deckCardcnt].GetComponent<WgtEditDeck_DeckCard>().cardData.holderInCardNum--;
						deckCardList[deckCardcnt].GetComponent<WgtEditDeck_DeckCard>().InitAddSameDeckCardNum(
							ownID, indexID, false);

						deckIndexList.Add(int.Parse(indexID));

						deckCardIDData.ownID = ownID;
						deckCardIDData.index = indexID;
						oldDeckCardIDList.Add(deckCardIDData);

						break;
					}
				}

				// デッキに入っていない新規カードの場合、カードを出す処理とデータのセット
				if (!sameFlg)
				{
					// データのセット
					deckCardData.cardName = deck_jsonData["data"]["card_list"][selectCardCnt]["name"].ToString();
					deckCardData.rareNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["rare_id"].ToString());
					deckCardData.costNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["cost"].ToString());
					deckCardData.subject = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["subject_id"].ToString());
					deckCardData.ownIDList.Add(deck_jsonData["data"]["card_list"][selectCardCnt]["own_id"].ToString());
					deckCardData.indexList.Add(deck_jsonData["data"]["card_list"][selectCardCnt]["deck_index"].ToString());
					// This copy is the first one in the deck for this card ID; later copies of the
					// same ID increment the count in the branch above.
					deckCardData.deckInCardNum = 1;
					deckCardData.dustNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["dcard_num"].ToString());
					deckCardData.createBitNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["create_num"].ToString());
					deckCardData.dustBitNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["kona_num"].ToString());
					deckCardData.useOtherDeckCardNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["dcard_deck_num"].ToString());
                    if (deck_jsonData["data"]["card_list"][selectCardCnt].Contains("voice") && deck_jsonData["data"]["card_list"][selectCardCnt]["voice"] != null)
					{
						deckCardData.voiceName = deck_jsonData["data"]["card_list"][selectCardCnt]["voice"].ToString();
					}
                    if (deck_jsonData["data"]["card_list"][selectCardCnt].Contains("keyword_txt") && deck_jsonData["data"]["card_list"][selectCardCnt]["keyword_txt"] != null)
					{
						deckCardData.keywordText = deck_jsonData["data"]["card_list"][selectCardCnt]["keyword_txt"].ToString();
					}

					// 裏面のカード判定
					if (int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["under_side_flag"].ToString()) == 1)
					{
						deckCardData.underSideFlg = true;
					}
					else
					{
						deckCardData.underSideFlg = false;
					}

					deckCardData.usID = deck_jsonData["data"]["card_list"][selectCardCnt]["us_id"].ToString();

					// 効果なしカードのフラッグ
					if (int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["not_create"].ToString()) == 1)
					{
						deckCardData.notCrateFlg = true;
					}
					else
					{
						deckCardData.notCrateFlg = false;
					}

					deckCardData.haveCardNum = int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["card_num"].ToString());
					// The first copy is already in the deck, so one owned copy is subtracted;
					// owning 3 leaves 2 in the holder.
					deckCardData.holderInCardNum = deckCardData.haveCardNum - 1;
					deckCardData.cardType = EditDeckCardData.CARD_TYPE.DECK;

					deckCardIDData.ownID = deck_jsonData["data"]["card_list"][selectCardCnt]["own_id"].ToString();
					deckCardIDData.index = deck_jsonData["data"]["card_list"][selectCardCnt]["deck_index"].ToString();
					oldDeckCardIDList.Add(deckCardIDData);

					// テクスチャのセット
					var assetName = deckCardData.cardID;


					// The texture is queued, loading started, then polled once per frame; the
					// coroutine therefore performs one download round per distinct card, one after
					// another.
					DownLoadManager.self.SetResource( 
						assetName, 
						DownLoadManager.ASSETTYPE.CARD, 
						DownLoadManager.SIZE.S,
						DownLoadManager.PLACE.DECK,
						DownLoadManager.VOICE.MAX
					);
					DownLoadManager.self.LoadStart();
					// ロードが終わるまで待機
					while ( DownLoadManager.self.GetLoadEnd() == false )
					{
						yield return null;
					}
					Texture tex = DownLoadManager.self.GetTexture(
						assetName, 
						DownLoadManager.ASSETTYPE.CARD, 
						DownLoadManager.SIZE.S,
						DownLoadManager.PLACE.DECK,
						DownLoadManager.VOICE.MAX
					);

					deckCardData.texCard = tex;

					// デッキカード生成
					var obj = Instantiate(deckCard);
					deckCardGrid.AddChild(obj.transform);
					obj.transform.localScale = Vector3.one;
					obj.GetComponent<WgtEditDeck_DeckCard>().SetCardData(deckCardData);
					deckCardList.Add(obj);
					obj = null;

					// Index of a copy that created a new widget; stacked copies record theirs in
					// the branch above.
					deckIndexList.Add(int.Parse(deck_jsonData["data"]["card_list"][selectCardCnt]["deck_index"].ToString()));

					// コストカウント
					// 整合性のあるコストに変更
					if (8 < deckCardData.costNum)
					{
						costCardNum[8]++;
					}
					else
					{
						costCardNum[deckCardData.costNum]++;
					}
					// Counts widgets, not copies.
					despCardNum++;
				}
			}
		}

		if (control.GetMakeBasic())
		{
			// With an empty baseline, GetChangeCardList reports every current copy as a change.
			oldDeckCardIDList.Clear();
		}

		// デッキカードの静列
		deckCardGrid.Reposition();
		// The scroll view is reset after Reposition so the row starts at its first card.
		deckCardGrid.GetComponentInParent<UIScrollView>().ResetPosition();

		// デッキカードのスクロールバー表示
		scrollDeckBar.gameObject.SetActive(true);

		// デッキカードのラインの数をデッキカードの数に合わせる(デッキカードは6枚表示)
		if (DECK_CARD_DISP_NUM < despCardNum)
		{
			for (var i = 0; i < despCardNum + 1; i++)
			{
				deckLine[i].gameObject.SetActive(true);
			}
		}
		else
		{
			for (var i = 0; i <= DECK_CARD_DISP_NUM; i++)
			{
				deckLine[i].gameObject.SetActive(true);
			}
		}
		scrollDeckBar.value = 0;
		scrollDeckCard.ResetPosition();


		// コストバーの生成
		costCardNumMax = 0;
		for (var i = 0; i < 9; i++)
		{
			if (costCardNumMax < costCardNum[i])
			{
				costCardNumMax = costCardNum[i];
			}

			lblCostCardNum[i].text = costCardNum[i].ToString();
		}
		// Empty-body loop that raises the reference from 5 until it reaches the tallest bucket: a
		// tallest bucket of 3 leaves 5, one of 8 gives 8. With whole-number counts this equals the
		// larger of 5 and costCardNumMax.
		for (costCardNumReference = COST_NUM_REFERENCE;
			costCardNumReference < costCardNumMax;
			costCardNumReference++) ;

		for (var i = 0; i < costBar.Length; i++)
		{
			// Every bar starts at zero height so the tweens grow from there.
			costBar[i].transform.localScale = new Vector3(1, 0, 1);
		}

		// An empty deck leaves all bars flat and starts no tween.
		if (0 < costCardNumMax)
		{
			for (var i = 0; i < 9; i++)
			{
				costBar[i].from = costBar[i].transform.localScale;
				// Bar height as a fraction of the reference: 4 copies at cost 2 with reference 5
				// gives 0.8.
				costBar[i].to = new Vector3(1, costCardNum[i] / costCardNumReference, 1);
				costBar[i].enabled = true;
				costBar[i].ResetToBeginning();
			}
		}

		//ホルダーのカードの情報を取得
		limit = int.Parse(holder_jsonDataList[0]["data"]["limit"].ToString());
		allCount = int.Parse(holder_jsonDataList[0]["data"]["all_count"].ToString());

		// 最大ページ数の算出
		maxPageNum = allCount / limit;

		// 余りがある場合は1ページ追加
		if (allCount % limit != 0)
		{
			maxPageNum++;
		}
		lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;

		// カードが満タンの時はカードの自動編集ボタンを無効化
		if ( 40 <= deckCardNum )
		{
			btnAutoDeck.enabled = false;
			btnAutoDeck.GetComponent<UISprite>().color = Color.gray;
			btnAutoDeck_bright.SetActive(false);
			lblAutoDeck.color = Color.gray;
		}
		else
		{
			btnAutoDeck.enabled = true;
			btnAutoDeck.GetComponent<UISprite>().color = Color.white;
			btnAutoDeck_bright.SetActive(true);
			lblAutoDeck.color = Color.white;
		}

		// true stores the responses as consecutive pages starting at nowPageNum.
		StartCoroutine( LoadHolderData(holder_jsonDataList, true) );
	}



	/// <summary>
	/// ホルダーにあるカードの初期化
	/// </summary>
	/// <param name="holder_jsonDataList">取得したカードのjson</param>
	/// <param name="filterFlg">絞込みがあるかどうかで実行する関数変える</param>
	public void InitHolderCard( List<JsonData> holder_jsonDataList, bool filterFlg, bool dustCardLost )
	{
		//フィルターダイアログがオープンした時に絞込みでカードを取得してたらページとオフセットIDを元に戻す
		if ( filterFlg )
		{
			// With a new filter, paging restarts at page 1 and the cache is emptied, because
			// cached pages belong to the previous filter.
			offsetID = 0;
			nowPageNum = 1;

			// 前ページ分のデータ
			cardPageDic.Clear();
		}

		// ダストカードでカードが失われた場合キャッシュをクリアする
		if ( dustCardLost )
		{
			// After a dust-card loss the cache is emptied but the page position kept, so the
			// current page is rebuilt with fresh counts.
			cardPageDic.Clear();
		}

		if ( holder_jsonDataList.Count != 0 )
		{
			// In both reset cases, responses are stored as consecutive pages from nowPageNum;
			// otherwise the single response is stored under nowPageNum only.
			if ( filterFlg || dustCardLost )
			{
				StartCoroutine(
					LoadHolderData( holder_jsonDataList, true )
				);
			}
			else
			{
				StartCoroutine(
					LoadHolderData( holder_jsonDataList, false )
				);
			}
		}
		else
		{
			// An empty response list shows the not-found label, hides every holder widget, reports
			// one page, and releases the short loading panel and the button lock.
			lblNotFoundCard.SetActive(true);
			maxPageNum = 1;
			lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;
			for (var i = 0; i < holderCardList.Count; i++)
			{
				holderCardList[i].SetActive(false);
			}

			selectCardGrid.Reposition();
			PnlLoadingShort.self.LoadEnd();
			btnManager.SetUsedBtn(false);

		}
	}

	/// <summary>
	/// ホルダーのカードをロードする
	/// </summary>
	/// <param name="jsonDataList"></param>
	/// <param name="firstPageFlg"></param>
	/// <returns></returns>
	private IEnumerator LoadHolderData( List<JsonData> jsonDataList, bool firstPageFlg )
	{
		//補足：all_countはサーバからの最終個数。
		allCount = int.Parse(jsonDataList[0]["data"]["all_count"].ToString());

		// リストがない場合は現在ページのキャッシュを削除して前ページへ戻す
		if ( allCount != 0 && !( jsonDataList[0]["data"].Contains("list") ) )
		{
			// Reached when all_count is non-zero but the response has no list. The current page's
			// cache entry is dropped and the previous page is opened instead.
			if ( cardPageDic.ContainsKey( nowPageNum ) )
			{
				cardPageDic.Remove(nowPageNum);
			}
			// The lock must be cleared first, because OnClickPrevCardPage does nothing while the
			// button manager reports busy. It also does nothing when there is only one page.
			btnManager.SetUsedBtn(false);
			OnClickPrevCardPage();
			yield break;
		}

		if (0 < allCount)
		{
			lblNotFoundCard.SetActive( false );
			//RESTから許容カウント数を取得
			limit = int.Parse(jsonDataList[0]["data"]["limit"].ToString());

			// 最大ページ数の算出
			maxPageNum = allCount / limit;

			// 余りがある場合は1ページ追加
			if (allCount % limit != 0)
			{
				maxPageNum++;
			}

			// 最大ページ数が違う場合は条件に合わせて調整
			if ( maxPageNum < nowPageNum )
			{
				// If the result set shrank, for example to 2 pages while page 3 was showing, the
				// current page is clamped to the last page.
				nowPageNum = maxPageNum;
			}

			// ページ数が1の場合はボタンでページを別に開かないようにする
			if (maxPageNum == 1)
			{
				SetBtnPageActive( false );
			}
			else
			{
				SetBtnPageActive( true );
			}

			// Widgets past the first response's card count are hidden before any texture is
			// downloaded.
			var dispCardNum = jsonDataList[0]["data"]["list"].Count;
			for (var i = 0; i < limit; i++)
			{
				if (i >= dispCardNum)
				{
					holderCardList[i].SetActive(false);
				}
			}

			// 取得したページごとの処理
			var addPageID = nowPageNum;
			for ( var pageCnt = 0; pageCnt < jsonDataList.Count; pageCnt++ )
			{
				dispCardNum = jsonDataList[pageCnt]["data"]["list"].Count;

				//テクスチャの所得
				var texHolderCardArray = new Texture[dispCardNum];
				// Textures for the page are downloaded one card at a time, each with its own wait
				// loop, before any card data is built.
				for ( var cardCnt = 0; cardCnt < dispCardNum; cardCnt++ )
				{
					// テクスチャのセット
					var assetName = jsonDataList[pageCnt]["data"]["list"][cardCnt]["id"].ToString();

					DownLoadManager.self.SetResource( 
						assetName, 
						DownLoadManager.ASSETTYPE.CARD, 
						DownLoadManager.SIZE.S,
						DownLoadManager.PLACE.DECK,
						DownLoadManager.VOICE.MAX
					);
					DownLoadManager.self.LoadStart();
					// ロードが終わるまで実行
					while ( DownLoadManager.self.GetLoadEnd() == false )
					{
						yield return null;
					}

					texHolderCardArray[cardCnt] = DownLoadManager.self.GetTexture(
						assetName, 
						DownLoadManager.ASSETTYPE.CARD, 
						DownLoadManager.SIZE.S, 
						DownLoadManager.PLACE.DECK,
						DownLoadManager.VOICE.MAX
					);
				}

				// Sized to the real card count, so a short last page holds fewer than limit
				// entries. LoadSetDispHolderCard and CardPageMove hide widgets beyond its Length.
				var holderCardDataArray = new EditDeckCardData[dispCardNum];
				for (var i = 0; i < limit; i++)
				{
					int cardCnt;

					if (i < dispCardNum)
					{
						holderCardList[i].SetActive(true);

						// データのセット
						holderCardDataArray[i] = new EditDeckCardData();
						holderCardDataArray[i].cardID = jsonDataList[pageCnt]["data"]["list"][i]["id"].ToString();
						holderCardDataArray[i].cardName = jsonDataList[pageCnt]["data"]["list"][i]["name"].ToString();
						holderCardDataArray[i].cardType = EditDeckCardData.CARD_TYPE.HOLDER;
						holderCardDataArray[i].rareNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["rare_id"].ToString());
						holderCardDataArray[i].costNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["cost"].ToString());
						holderCardDataArray[i].subject = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["subject_id"].ToString());
						holderCardDataArray[i].haveCardNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["card_num"].ToString());
						holderCardDataArray[i].dustNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["dcard_num"].ToString());
						holderCardDataArray[i].createBitNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["create_num"].ToString());					
						holderCardDataArray[i].dustBitNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["kona_num"].ToString());
						holderCardDataArray[i].useOtherDeckCardNum = int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["dcard_deck_num"].ToString());

						if (jsonDataList[pageCnt]["data"]["list"][i].Contains("keyword_txt") && jsonDataList[pageCnt]["data"]["list"][i]["keyword_txt"] != null)
						{
							holderCardDataArray[i].keywordText = jsonDataList[pageCnt]["data"]["list"][i]["keyword_txt"].ToString();
						}

						// A null voice becomes "-". Unlike keyword_txt, the voice key's presence
						// is not checked first.
						if (jsonDataList[pageCnt]["data"]["list"][i]["voice"] == null)
						{
							holderCardDataArray[i].voiceName = "-";
						}
						else
						{
							holderCardDataArray[i].voiceName = jsonDataList[pageCnt]["data"]["list"][i]["voice"].ToString();
						}

						// テクスチャ挿入
						holderCardDataArray[i].texCard = texHolderCardArray[i];

						// 裏面のカード判定
						if (int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["under_side_flag"].ToString()) == 1)
						{
							holderCardDataArray[i].underSideFlg = true;
						}
						else
						{
							holderCardDataArray[i].underSideFlg = false;
						}

						// 効果なしカードのフラッグ
						if (int.Parse(jsonDataList[pageCnt]["data"]["list"][i]["not_create"].ToString()) == 1)
						{
							holderCardDataArray[i].notCrateFlg = true;
						}
						else
						{
							holderCardDataArray[i].notCrateFlg = false;
						}

						holderCardDataArray[i].usID = jsonDataList[pageCnt]["data"]["list"][i]["us_id"].ToString();

						// ホルダーにある枚数と所持カードIDのセット
						holderCardDataArray[i].holderInCardNum = holderCardDataArray[i].haveCardNum;
						// Every own ID of this card, in response order. AddDeckCard uses
						// ownIDList[deckInCardNum] as the next copy to place.
						for (cardCnt = 0; cardCnt < jsonDataList[pageCnt]["data"]["list"][i]["ids"].Count; cardCnt++)
						{
							holderCardDataArray[i].ownIDList.Add(jsonDataList[pageCnt]["data"]["list"][i]["ids"][cardCnt].ToString());
						}
					}
				}

				texHolderCardArray = null;

				// ページごとのホルダーカードリストを保存
				if (firstPageFlg)
				{
					// Dictionary.Add throws if the page is already cached. The reset paths clear
					// the cache first, and page turns fetch only pages that are missing.
					cardPageDic.Add(addPageID, holderCardDataArray);
					addPageID++;

					if (maxPageNum < addPageID)
					{
						addPageID = 1;
					}
				}
				else
				{
					// Without firstPageFlg every response lands on nowPageNum, so a single
					// response is expected.
					cardPageDic.Add(addPageID, holderCardDataArray);
				}
			}

			// true makes the cards flip face up one after another.
			SetDispHolderCard(true);
		}
		else
		{
			// A zero total hides every widget and sets limit to 0, so SetEditDeckOffsetID then
			// yields offset 0. Both loading panels and the lock are released.
			lblNotFoundCard.SetActive( true );
			for (var i = 0; i < HOLDER_CARD_DISP_NUM; i++)
			{
				holderCardList[i].SetActive(false);
			}

			limit = 0;
			maxPageNum = 1;
			btnManager.SetUsedBtn(false);
			PnlLoading.self.LoadEnd();
			PnlLoadingShort.self.LoadEnd();
		}
	}

	/// <summary>
	/// ホルダーデータのセット
	/// </summary>
	/// <param name="turn_flg"></param>
	private void SetDispHolderCard(bool turn_flg)
	{
		// Runs as a coroutine so the staggered flip can wait between cards.
		StartCoroutine( LoadSetDispHolderCard(turn_flg) );
	}

	private IEnumerator LoadSetDispHolderCard(bool turn_flg)
	{
		// nowPageNum must already be cached, or the dictionary lookup throws.
		var dispHolderCardDataArray = cardPageDic[nowPageNum];
		lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;

		for (var i = 0; i < HOLDER_CARD_DISP_NUM; i++)
		{
			if (i < dispHolderCardDataArray.Length)
			{
				// デッキにあるカードの枚数を更新
				dispHolderCardDataArray[i].deckInCardNum = 0;
				dispHolderCardDataArray[i].holderInCardNum = dispHolderCardDataArray[i].haveCardNum;

				if (deckCardList.Count != 0)
				{
					for (var j = 0; j < deckCardList.Count; j++)
					{
						var deck_card = deckCardList[j].GetComponent<WgtEditDeck_DeckCard>();
						if ( deck_card.gameObject.activeSelf && dispHolderCardDataArray[i].cardID == deck_card.cardData.cardID)
						{
							dispHolderCardDataArray[i].deckInCardNum = deck_card.cardData.deckInCardNum;
							dispHolderCardDataArray[i].holderInCardNum = dispHolderCardDataArray[i].haveCardNum - deck_card.cardData.deckInCardNum;
						}
					}
					holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
				}

				// With turn_flg each card flips face up 0.1 s after the previous one, about 0.8 s
				// for a full page; otherwise its rotation is reset at once.
				if (turn_flg)
				{
					holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetTurnCard(WgtEditDeck_HolderCard.TURN_TYPE.FLONT);
					yield return new WaitForSeconds(0.1f);
				}
				else
				{
					holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetResetRotationCard();
				}
				holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetCardData(dispHolderCardDataArray[i]);
				holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
				holderCardList[i].SetActive(true);
			}
			else
			{
				holderCardList[i].SetActive(false);
			}
		}
		selectCardGrid.Reposition();

		// カードの詳細画面が出ていた場合はカードの編集を行う
		if ( editCardDust.GetOpenDescFlg() )
		{
			editCardDust.SetCard();
		}
		else
		{
			// カード説明(ダスト画面)が閉じていた場合、編集画面のボタンを使用できないようにする判定を外す
			btnManager.SetUsedBtn(false);
			PnlLoadingShort.self.LoadEnd();
		}


		// 編集以外の画面から遷移してきた場合、Loadingを閉じないため編集以外の場合閉じる
		PnlLoading.self.LoadEnd();
	}

	/// <summary>
	/// デッキにカードを追加
	/// </summary>
	/// <param name="holder_cardData"></param>
	public void AddDeckCard(EditDeckCardData holder_cardData)
	{
		// Adds one copy of a holder card. The deck count, label, auto-edit button and cost graph
		// are updated first. The copy is then stacked onto a widget with the same ID that still
		// has own IDs, or a new widget is created. In either case, when more than six widgets
		// exist, the row springs toward the card.
		seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.CARD_TURN);
		soundManager.PlaySE(seClip, false, 1);

		deckCardNum++;
		if (40 < deckCardNum)
		{
			lblDeckCardNum.text = "[ff0000]" + deckCardNum + "[-]/40";
		}
		else
		{
			lblDeckCardNum.text = deckCardNum + "/40";
		}

		// カードが満タンの時はカードの自動編集ボタンを無効化
		if ( 40 <= deckCardNum )
		{
			btnAutoDeck.enabled = false;
			btnAutoDeck.GetComponent<UISprite>().color = Color.gray;
			btnAutoDeck_bright.SetActive(false);
			lblAutoDeck.color = Color.gray;
		}

		CostGraphUpdate( holder_cardData.costNum, 1f );

		// 同じカードが存在した場合、前のカードを削除し1枚追加に置き換え
		for (var i = 0; i < deckCardList.Count; i++)
		{
			var deck_card = deckCardList[i].GetComponent<WgtEditDeck_DeckCard>();
			if (deck_card.cardData.cardID == holder_cardData.cardID)
			{
				// A same-ID widget with an empty own ID list is passed over, and the search goes
				// on to create a new widget.
				if (0 < deck_card.cardData.ownIDList.Count)
				{
					// Reserves the lowest free slot in 0–59; the result is null once all 60 are
					// taken.
					var indexID = AddDeckIndex();
					// deckInCardNum doubles as a cursor into the owned IDs: with 2 copies placed,
					// ownIDList[2] is the third owned copy. The list must be longer than
					// deckInCardNum.
					var ownID = holder_cardData.ownIDList[holder_cardData.deckInCardNum];

					deck_card.cardData.holderInCardNum--;
					deck_card.cardData.deckInCardNum++;

					deck_card.InitAddSameDeckCardNum(
						ownID,
						indexID,
						true
					);

					holder_cardData.holderInCardNum--;
					holder_cardData.deckInCardNum++;

					deckCardGrid.Reposition();

					// The card position and the panel centre (midpoint of corners 0 and 2) are
					// both brought into the panel's local space. targetOffset is how far the card
					// sits from the centre.
					var t = scrollDeckCard.panel.cachedTransform;
					var localPos = t.InverseTransformPoint(deck_card.gameObject.transform.position);
					var worldCorners = scrollDeckCard.panel.worldCorners;
					var localCenter = worldCorners[2] + worldCorners[0];
					localCenter = t.InverseTransformPoint(localCenter);
					var targetOffset = localPos - localCenter;

					//表示枚数分以降でカード追加時の処理
					if (DECK_CARD_DISP_NUM < deckCardList.Count)
					{
						// When the card ranks past the first six, the panel springs to centre it,
						// shifted 100 units on x. Otherwise it springs to x 0 to show the start of
						// the row. y is kept, so only horizontal scrolling happens.
						if (DECK_CARD_DISP_NUM - 1 < GetDeckCardAlignmentID(deck_card.gameObject))
						{
							var springPos = t.localPosition - targetOffset;

							//カードの右半分のズレ対策
							springPos.x += 100;

							springPos.y = t.localPosition.y;
							springPos.z = 0f;
							SpringPanel.Begin(scrollDeckCard.panel.cachedGameObject, springPos, 8f).onFinished = onFinished;
						}
						else
						{
							var springPos = Vector3.zero;
							springPos.y = t.localPosition.y;
							springPos.z = 0f;
							SpringPanel.Begin(scrollDeckCard.panel.cachedGameObject, springPos, 8f).onFinished = onFinished;
						}
					}
					return;
				}
			}
		}

		// No stackable widget was found, so this copy starts a new widget.
		holder_cardData.deckInCardNum++;		
		holder_cardData.holderInCardNum--;

		var obj = Instantiate(deckCard);
		deckCardGrid.AddChild(obj.transform);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<WgtEditDeck_DeckCard>().CreateDeckCardData(holder_cardData, true);
		deckCardList.Add(obj);
		deckCardGrid.Reposition();

		despCardNum++;

		if (DECK_CARD_DISP_NUM < deckCardList.Count)
		{
			// The separator at the new despCardNum is shown only once the row is longer than six
			// widgets; the first seven lines are already on from LoadCard.
			deckLine[despCardNum].gameObject.SetActive(true);
		}

		//新規カード追加した場合、スクロールビュー内で表示枚数分以降の処理
		{
			// Same centring as the stacked case, using the new widget's position.
			var t = scrollDeckCard.panel.cachedTransform;
			var localPos = t.InverseTransformPoint(obj.transform.position);
			var worldCorners = scrollDeckCard.panel.worldCorners;
			var localCenter = worldCorners[2] + worldCorners[0];
			localCenter = t.InverseTransformPoint(localCenter);
			var targetOffset = localPos - localCenter;
			if (DECK_CARD_DISP_NUM < deckCardList.Count)
			{
				if (DECK_CARD_DISP_NUM - 1 < GetDeckCardAlignmentID(obj))
				{
					var springPos = t.localPosition - targetOffset;

					//カードの右半分のズレ対策
					springPos.x += 100;

					springPos.y = t.localPosition.y;
					springPos.z = 0f;
					SpringPanel.Begin(scrollDeckCard.panel.cachedGameObject, springPos, 8f).onFinished = onFinished;
				}
				else
				{
					var springPos = Vector3.zero;
					springPos.y = t.localPosition.y;
					springPos.z = 0f;
					SpringPanel.Begin(scrollDeckCard.panel.cachedGameObject, springPos, 8f).onFinished = onFinished;
				}
			}
		}
	}

	/// <summary>
	/// AddDeckCardのときのデッキカードの始ポジション
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	private int GetDeckCardAlignmentID(GameObject obj)
	{
		// Rank of obj among deck widgets by GameObject name: the count of widgets whose name sorts
		// before obj's under culture-sensitive string.Compare. For names A, C and B with obj C,
		// the rank is 2. AddDeckCard treats this rank as the card's slot in the row.
		var id = 0;
		for (var i = 0; i < deckCardList.Count; i++)
		{
			if (0 < string.Compare(obj.name, deckCardList[i].name))
			{
				id++;
			}
		}
		return id;
	}

	/// <summary>
	/// ホルダーにあるカードをデッキにあるカードへ同期させる
	/// </summary>
	/// <param name="deck_card_obj"></param>
	public void AddHolderCard(GameObject deck_card_obj)
	{
		//デッキ内枚数が1枚でもある時に処理を行う
		if (0 < deckCardNum)
		{
			var deckCard = deck_card_obj.GetComponent<WgtEditDeck_DeckCard>().cardData;

			// 同値の数にするためコスト数を更新
			CostGraphUpdate( deckCard.costNum, -1 );

			deckCard.deckInCardNum--;
			deckCard.holderInCardNum++;

			// デッキカードのデータを削除する
			deck_card_obj.GetComponent<WgtEditDeck_DeckCard>().RemoveDeckCardData();

			// ホルダーカードにあるカードを探して足して置く
			for (var i = 0; i < holderCardList.Count; i++)
			{
				var holder_card = holderCardList[i].GetComponent<WgtEditDeck_HolderCard>();
				// Only the eight holder widgets of the shown page are searched. Counts for other
				// pages are rebuilt from the deck in LoadSetDispHolderCard when those pages are
				// shown.
				if ( deckCard.cardID == holder_card.cardData.cardID)
				{
					holder_card.cardData.deckInCardNum--;
					holder_card.cardData.holderInCardNum++;
					break;
				}
			}

			// When the last copy leaves, one distinct card disappears: the highest separator line
			// is hidden if more than six existed, and despCardNum drops by one.
			if (deckCard.deckInCardNum == 0)
			{
				if( DECK_CARD_DISP_NUM < despCardNum )
				{
					deckLine[despCardNum].gameObject.SetActive( false );
				}
				despCardNum--;
			}
		}
	}

	/// <summary>
	/// デッキにあるカードを削除してホルダーにカードを反映
	/// </summary>
	/// <param name="card_obj"></param>
	public void RemoveDeckCard( GameObject card_obj )
	{
		seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.CANCEL);
		soundManager.PlaySE(seClip, false, 1);

		// Runs AddHolderCard, then refreshes all eight holder labels so the shown remaining counts
		// match.
		AddHolderCard(card_obj);

		// デッキにある枚数、デッキにない枚数を合わせるため
		for (var i = 0; i < holderCardList.Count; i++)
		{
			holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
		}
	}

	/// <summary>
	/// ホルダーにあるカードをデッキに追加する
	/// </summary>
	/// <param name="card_obj"></param>
	public void RemoveHolderCard(GameObject card_obj)
	{
		var holderCardData = card_obj.GetComponent<WgtEditDeck_HolderCard>().cardData;
		// Copies can be added up to 60 even though a full deck is 40; the label turns red above
		// 40. The limit matches the 60 slots AddDeckIndex can hand out.
		if (deckCardNum < 60)
		{
			// AddDeckCardを実行することでホルダーにあるカードをデッキに追加する
			AddDeckCard(holderCardData);

			for (var i = 0; i < holderCardList.Count; i++)
			{
				holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
			}
		}
	}

	/// <summary>
	/// デッキにあるカードがドラッグされた場合ドラッグに代わるObjをヒエラルキーから検出し配列に追加しておく
	/// </summary>
	/// <param name="dragObj"></param>
	/// <param name="cloneObj"></param>
	public void SetDeckCardList(GameObject dragObj, GameObject cloneObj)
	{
		// Drag handling swaps the original widget for its clone so later lookups find the object
		// now in the hierarchy. Every matching entry is replaced.
		for ( var idx = 0; idx < deckCardList.Count; idx ++ )
		{
			if (deckCardList[idx] == dragObj)
			{
				deckCardList[idx] = cloneObj;
			}
		}
	}

	/// <summary>
	/// デッキにあるカードのリストから削除する
	/// </summary>
	/// <param name="removeObj"></param>
	public void RemoveDeckCardList( GameObject removeObj )
	{
		// Only the list entry goes. Counts, slot indices and destruction are handled by
		// removeDeckCardNum, RemoveDeckIndex and the caller.
		deckCardList.Remove(removeObj);
	}

	/// <summary>
	/// デッキにあるカードを全て破棄する
	/// </summary>
	public void DeleteDeckCardList()
	{
		// Destroys every deck widget and sets deckCardList, deckIndexList and cardPageDic to null.
		// Members that use them throw until Init and LoadCard run again.
		for (var i = 0; i < deckCardList.Count; i++)
		{
			Destroy(deckCardList[i]);
		}

		deckCardList.Clear();
		deckCardList = null;
		deckIndexList.Clear();
		deckIndexList = null;
		cardPageDic.Clear();
		cardPageDic = null;
	}

	/// <summary>
	/// デッキにあるカードリストを取得する
	/// </summary>
	/// <returns></returns>
	public List<GameObject> GetDeckCardList()
	{
		// Returns the live list, so a caller's changes affect this widget directly.
		return deckCardList;
	}

	/// <summary>
	/// ホルダーカードリストをドラッグの反応を受けたものに設定する
	/// </summary>
	/// <param name="dragObj"></param>
	/// <param name="cloneObj"></param>
	public void SetHolderCardList( GameObject dragObj, GameObject cloneObj )
	{
		for ( var idx = 0; idx < holderCardList.Count; idx ++ )
		{
			if ( holderCardList[idx] == dragObj )
			{
				holderCardList[idx] = cloneObj;
			}
		}
	}

	/// <summary>
	/// ホルダーにあるカードを取得する
	/// </summary>
	/// <returns></returns>
	public List<GameObject> GetHolderCardList()
	{
		return holderCardList;
	}

	/// <summary>
	/// 外部ファイルからデッキカード数を調整する
	/// </summary>
	public void removeDeckCardNum()
	{
		// Counterpart to AddDeckCard for removals made outside this class. Dropping below 40
		// re-enables the auto-edit button.
		deckCardNum--;
		if (40 < deckCardNum)
		{
			lblDeckCardNum.text = "[ff0000]" + deckCardNum + "[-]/40";
		}
		else
		{
			lblDeckCardNum.text = deckCardNum + "/40";
		}

		//40枚を切っていたらカードの自動編集ボタンを有効化
		if (deckCardNum < 40)
		{
			btnAutoDeck.enabled = true;
			btnAutoDeck.GetComponent<UISprite>().color = Color.white;
			btnAutoDeck_bright.SetActive(true);
			lblAutoDeck.color = Color.white;
		}
	}

	/// <summary>
	/// 編集確認ダイアログを開く
	/// </summary>
	public void OnClickOpenEditOKDialog()
	{
		// Ignored while busy. Exactly 40 copies saves at once; any other count opens a two-button
		// dialog whose OK runs EndEditDeck.
		if (!btnManager.GetUsedBtn())
		{
			if (deckCardNum == 40)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}

				EndEditDeck();
			}
			else
			{
				var data = new CommonDialogData();
				if (deckCardNum < 40)
				{
					data.text = "カード枚数が足りていません\n" + "一旦保存しますか？";
				}
				else
				{
					data.text = "カード枚数が40枚を超えています\n" + "一旦保存しますか？";
				}
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
				data.okCallback = EndEditDeck;
				control.GetCommonDialogManager().CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			}
		}
	}

	/// <summary>
	/// デッキを終了させる
	/// </summary>
	private void EndEditDeck()
	{
		// Locks the buttons and shows the full loading panel before control.MakeEditDeck. Neither
		// is released here.
		btnManager.SetUsedBtn(true);
		PnlLoading.self.LoadStart();

		var control = GetComponentInParent<PnlEditDeckControl>();
		control.MakeEditDeck();
	}

	/// <summary>
	/// カードリストの次ページを開く
	/// </summary>
	public void OnClickNextCardPage()
	{
		// Ignored with a single page or while busy. Wraps from the last page to page 1, and
		// offsetID follows the new page.
		if (maxPageNum != 1 && !btnManager.GetUsedBtn())
		{
			seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
			if (seClip)
			{
				soundManager.PlaySE(seClip, false, 1);
			}

			btnManager.SetUsedBtn(true);

			nowPageNum++;
			if (maxPageNum < nowPageNum)
			{
				nowPageNum = 1;
			}
			offsetID = limit * (nowPageNum - 1);

			// カード移動演出
			ScreenInCard( PAGINATE_TYPE.NEXT );

			// データがないページは新規にリスト追加し、データががあるページはそのデータを使用（データの数は4ページ分）
			if ( cardPageDic.ContainsKey( nowPageNum ) == false )
			{
				// With four pages cached, the page four places back is evicted, wrapping around:
				// moving to page 2 of 10 evicts page 10 + (2 − 4) = 8.
				if (cardPageDic.Count == 4)
				{
					var addPageID = 0;
					if (0 < nowPageNum - 4)
					{
						addPageID = nowPageNum - 4;
					}
					else
					{
						addPageID = maxPageNum + (nowPageNum - 4);
					}
					cardPageDic.Remove(addPageID);
				}
				// A missing page is requested from control by offset, and the holder widgets are
				// turned face down while it loads.
				control.SetOffsetID(offsetID);
				control.GotoPageMove(false);
				SetCardSurface();
			}
			else
			{
				// A cached page is shown without a server round trip; the coroutine is started by
				// name.
				StartCoroutine("CardPageMove");
			}
		}
	}

	/// <summary>
	/// カードリストの前ページを開く
	/// </summary>
	public void OnClickPrevCardPage()
	{
		// Mirror of OnClickNextCardPage, wrapping from page 1 to the last page.
		if (maxPageNum != 1 && !btnManager.GetUsedBtn())
		{
			seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
			if (seClip)
			{
				soundManager.PlaySE(seClip, false, 1);
			}

			btnManager.SetUsedBtn(true);
			nowPageNum--;
			if (nowPageNum == 0)
			{
				nowPageNum = maxPageNum;
			}
			offsetID = limit * (nowPageNum - 1);

			// カード移動演出
			ScreenInCard(PAGINATE_TYPE.PREV);

			// データがないページは新規に取得し、データがあるページはそのデータを使用（データの数は4ページ分）
			if (cardPageDic.ContainsKey(nowPageNum) == false)
			{
				SetCardSurface();
				// With four pages cached: if the new page lies in the last four, page nowPageNum +
				// 4 − maxPageNum is evicted (page 8 of 10 evicts page 2). Otherwise the highest
				// cached page number is removed.
				if (cardPageDic.Count == 4)
				{
					var delAdd = 0;
					if (maxPageNum - 4 < nowPageNum)
					{
						delAdd = (nowPageNum + 4) - maxPageNum;
						cardPageDic.Remove(delAdd);
					}
					else
					{
						for (var i = maxPageNum; 0 < i; i--)
						{
							if (cardPageDic.ContainsKey(i))
							{
								cardPageDic.Remove(i);
								break;
							}
						}
					}
				}
				control.SetOffsetID(offsetID);
				control.GotoPageMove(false);
			}
			else
			{
				StartCoroutine("CardPageMove");
			}
		}
	}

	/// <summary>
	/// カード詳細があるページ全体を移動させる演出の設定
	/// </summary>
	/// <returns></returns>
	private IEnumerator CardPageMove()
	{
		// ページのカードデータを取得する
		var cardDataArray = cardPageDic[nowPageNum];

		for (var i = 0; i < HOLDER_CARD_DISP_NUM; i++)
		{
			if (i < cardDataArray.Length)
			{
				holderCardList[i].SetActive(true);
				holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetCardData(cardDataArray[i]);
			}
			else
			{
				holderCardList[i].SetActive(false);
			}
		}

		lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;

		if (maxPageNum == 1)
		{
			SetBtnPageActive(false);
		}
		else
		{
			SetBtnPageActive(true);
		}

		var tweenTime = selectCardGrid.GetComponent<TweenPosition>().duration;

		// 遅延
		yield return new WaitForSeconds( tweenTime );

		SetDispHolderCard(false);
	}

	/// <summary>
	/// カードのプレート全体を動かす演出
	/// </summary>
	/// <param name="type"></param>
	private void ScreenInCard(PAGINATE_TYPE type)
	{
		// The grid's current position becomes the end point and the start is offset 1140 units
		// sideways. Moving the grid to the start before enabling the tween keeps it from showing
		// at the old spot first.
		var tweenPos = selectCardGrid.GetComponent<TweenPosition>();
		tweenPos.to = selectCardGrid.transform.localPosition;

		// ページ移動の方向で動き合わせる
		var addX = 0f;
		if (type == PAGINATE_TYPE.NEXT)
		{
			addX = 1140;
		}
		else
		{
			addX = -1140;
		}
		tweenPos.from = new Vector3(tweenPos.to.x + addX, tweenPos.to.y, tweenPos.to.z);

		selectCardGrid.transform.localPosition = tweenPos.from;
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();
	}

	/// <summary>
	/// 押されたらフリック判定を始める
	/// </summary>
	public void OnPressCardBg()
	{
		if (!btnManager.GetUsedBtn())
		{
			// Hands both page-turn handlers to the flick detector, so a flick turns pages under
			// the same busy and single-page checks as the buttons.
			EditDeckFrick.self.StartFrick(OnClickNextCardPage, OnClickPrevCardPage);
		}
	}

	/// <summary>
	/// カードのべた塗の判定を抜けたらフリック判定を止める
	/// </summary>
	public void OnReleaseCardBg()
	{
		if (!btnManager.GetUsedBtn())
		{
			EditDeckFrick.self.StopFrick();
		}
	}

	/// <summary>
	/// カードのページ送りボタンの使用不可状態の表示
	/// </summary>
	/// <param name="active"></param>
	private void SetBtnPageActive(bool active)
	{
		// Only the colours change. The buttons still fire, and the handlers themselves ignore
		// single-page cases.
		if (active)
		{
			btnNextPage.defaultColor = Color.white;
			btnNextPage.hover = Color.white;
			btnPrevPage.defaultColor = Color.white;
			btnPrevPage.hover = Color.white;
		}
		else
		{
			btnNextPage.defaultColor = Color.gray;
			btnNextPage.hover = Color.gray;
			btnPrevPage.defaultColor = Color.gray;
			btnPrevPage.hover = Color.gray;
		}
	}

	/// <summary>
	/// 編集を行ったカードだけのリストを返す
	/// </summary>
	/// <returns></returns>
	public List<ChangedCardData> GetChangeCardList()
	{
		// 全対象カードのデータ
		var resultCardDataList = new List<ChangedCardData>();

		// 編集されたカードデータ
		var deckListConvert = new List<ChangedCardData>();

		// Flattens the deck into one entry per copy, pairing each own ID with the deck index at
		// the same position in the widget's indexList. Inactive widgets are included.
		for (var i = 0; i < deckCardList.Count; i++)
		{
			var deckCardScript = deckCardList[i].GetComponent<WgtEditDeck_DeckCard>();
			for (var j = 0; j < deckCardScript.cardData.ownIDList.Count; j++)
			{
				var deckCardData = new ChangedCardData();
				deckCardData.ownID = deckCardScript.cardData.ownIDList[j];
				deckCardData.index = deckCardScript.cardData.indexList[j];

				deckListConvert.Add(deckCardData);
			}
		}

		// A copy is reported when its own ID is not in the baseline or its index changed: own ID
		// "A" moved from index 3 to 5 gives ("A", "5").
		for (var i = 0; i < deckListConvert.Count; i++)
		{
			bool flg = true;

			for (var j = 0; j < oldDeckCardIDList.Count; j++)
			{
				if (deckListConvert[i].ownID == oldDeckCardIDList[j].ownID)
				{
					flg = false;
					if (deckListConvert[i].index != oldDeckCardIDList[j].index)
					{
						var deckCardData = new ChangedCardData();
						deckCardData.ownID = deckListConvert[i].ownID;
						deckCardData.index = deckListConvert[i].index;
						resultCardDataList.Add(deckCardData);
					}
					break;
				}
			}

			if (flg)
			{
				var deckCardData = new ChangedCardData();
				deckCardData.ownID = deckListConvert[i].ownID;
				deckCardData.index = deckListConvert[i].index;
				resultCardDataList.Add(deckCardData);
			}
		}

		// Each baseline index no longer used by any current copy is reported with own ID "0".
		// Baseline ("B", "7") with nothing now at 7 gives ("0", "7").
		for (var i = 0; i < oldDeckCardIDList.Count; i++)
		{
			bool flg = true;

			for (var j = 0; j < deckListConvert.Count; j++)
			{
				if (deckListConvert[j].index == oldDeckCardIDList[i].index)
				{
					flg = false;
					break;
				}
			}

			if (flg)
			{
				var deckCardData = new ChangedCardData();
				deckCardData.ownID = "0";
				deckCardData.index = oldDeckCardIDList[i].index;
				resultCardDataList.Add(deckCardData);
			}
		}

		// 非表示のデッキカードの所持IDを集める
		var hiddenOwnIDList = new List<string>();
		for (var i = 0; i < deckCardList.Count; i++)
		{
			var deckCardScript = deckCardList[i].GetComponent<WgtEditDeck_DeckCard>();
			if (!deckCardScript.gameObject.activeSelf)
			{
				hiddenOwnIDList.AddRange(deckCardScript.cardData.ownIDList);
			}
		}

		// 同じIDのカードがあればエラーを表示
		for (var i = 0; i < hiddenOwnIDList.Count; i++)
		{
			// Compares every pair among own IDs of inactive widgets. Starting j at i and skipping
			// i equal to j avoids self-matches, so one dialog is created per duplicate pair.
			for (var j = i; j < hiddenOwnIDList.Count; j++)
			{
				if (i != j && hiddenOwnIDList[i] == hiddenOwnIDList[j])
				{
					var data = new CommonDialogData();
					data.title = "エラーダイアログ";
					data.text = "同じIDを持ったカードがありました";
					dialogManager.CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
				}
			}
		}

		// ゲームチェンジャーの同じカードが2枚以上あればエラーを表示
		for (var i = 0; i < deckCardList.Count; i++)
		{
			var deckCardScript = deckCardList[i].GetComponent<WgtEditDeck_DeckCard>();
			// Applies to inactive widgets with rareNum 104 that hold more than one own ID. These
			// dialogs do not stop the method; the result is still returned.
			if (!deckCardScript.gameObject.activeSelf && deckCardScript.cardData.rareNum == 104 && 1 < deckCardScript.cardData.ownIDList.Count)
			{
				var data = new CommonDialogData();
				data.title = "エラーダイアログ";
				data.text = "ゲームチェンジャーの同じカードが二枚以上あります";
				dialogManager.CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
			}
		}

		return resultCardDataList;
	}

	/// <summary>
	/// デッキのインデックスの空きを探しインデックスを割り振る
	/// </summary>
	/// <returns></returns>
	public string AddDeckIndex()
	{
		// Linear scan for the lowest value in 0–59 not in deckIndexList; with {0, 1, 3} taken it
		// reserves and returns "2". Returns null when all 60 are taken.
		for (var i = 0; i < 60; i++)
		{
			var sendID = false;

			for (var j = 0; j < deckIndexList.Count; j++)
			{
				if (i == deckIndexList[j])
				{
					sendID = true;
					break;
				}
			}

			if (deckIndexList.Count == 0 || !sendID)
			{
				deckIndexList.Add(i);

				Debug.Log("<color=green>sendID:" + i + "</color>");

				return i.ToString();
			}
		}

		return null;
	}

	/// <summary>
	/// デッキのリストから削除した時に、呼び出しを行いデッキのIDを空いた状態にする
	/// </summary>
	/// <param name="list_id"></param>
	public void RemoveDeckIndex(int list_id)
	{
		// List.Remove drops only the first matching value.
		deckIndexList.Remove(list_id);
	}

	/// <summary>
	/// コストグラフの更新
	/// </summary>
	public void CostGraphUpdate( int costNum, float addNum )
	{
		// 同値を調べる用
		var costCardNumMaxOld = costCardNumMax;

		// 整合性のあるコストに変更
		if (8 < costNum)
		{
			// Costs above 8 share the last bucket. addNum is +1 for an added copy and −1 for a
			// removed one.
			costNum = 8;
		}

		// コストマイナス値調整
		costCardNum[costNum] += addNum;

		// 値が最大のコストをチェック
		costCardNumMax = 0;
		// The tallest bucket is recomputed from scratch and every count label refreshed.
		for (var i = 0; i < 9; i++)
		{
			if (costCardNumMax < costCardNum[i])
			{
				costCardNumMax = costCardNum[i];
			}

			lblCostCardNum[i].text = costCardNum[i].ToString();
		}


		// When the tallest bucket changed, the reference moves one step toward it, never below 5,
		// and all nine bars are retweened because their shared denominator may have changed. A max
		// rising from 5 to 6 makes the reference 6, and each bar becomes count / 6.
		if (costCardNumMax != costCardNumMaxOld)
		{
			// コストグラフを表示するメモリ数を変更
			if (costCardNumReference < costCardNumMax)
			{
				costCardNumReference++;
			}
			if (costCardNumMax < costCardNumReference)
			{
				costCardNumReference--;
				if (costCardNumReference < COST_NUM_REFERENCE)
				{
					costCardNumReference = COST_NUM_REFERENCE;
				}
			}

			for (var i = 0; i < 9; i++)
			{
				costBar[i].from = costBar[i].transform.localScale;
				if (costCardNumMax == 0)
				{
					// An empty graph tweens every bar down to zero.
					costBar[i].to = new Vector3(1, 0, 1);
				}
				else
				{
					costBar[i].to = new Vector3(1, costCardNum[i] / costCardNumReference, 1);
				}
				costBar[i].enabled = true;
				costBar[i].ResetToBeginning();
			}
		}
		else
		{
			// コストの最大値が変わらない時、変わったコストだけグラフを更新
			costBar[costNum].from = costBar[costNum].transform.localScale;
			if (costCardNumMax == 0)
			{
				costBar[costNum].to = new Vector3(1, 0, 1);
			}
			else
			{
				costBar[costNum].to = new Vector3(1, costCardNum[costNum] / costCardNumReference, 1);
			}
			costBar[costNum].enabled = true;
			costBar[costNum].ResetToBeginning();
		}
	}

	/// <summary>
	/// カード詳細を送る
	/// </summary>
	/// <returns></returns>
	public PnlEditDeckCardDesc GetCardDust()
	{
		// Returns the same description panel that LoadSetDispHolderCard refreshes when it is open.
		return editCardDust;
	}

	/// <summary>
	/// デッキ名の変更ダイアログを開く
	/// </summary>
	public void OnClickOpenDeckNameDialog()
	{
		// Managers are tested through UnityEngine.Object's bool conversion. The lock set below is
		// not released here, and SetDeckName only changes the label text.
		if (btnManager && !btnManager.GetUsedBtn())
		{
			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_OPEN);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			btnManager.SetUsedBtn(true);
			if (PnlIpnutDeckNameDialog.self)
			{
				PnlIpnutDeckNameDialog.self.SetOkBtn(SetDeckName);
				PnlIpnutDeckNameDialog.self.OpenUserNameChange(lblDeckName.text);
			}
		}
	}

	/// <summary>
	/// デッキ名の上書き
	/// </summary>
	/// <param name="name"></param>
	public void SetDeckName(string name)
	{
		if (lblDeckName.text != name)
		{
			lblDeckName.text = name;
		}
	}

	/// <summary>
	/// フィルターを初期化する
	/// </summary>
	public void ResetFilter_EditDeck()
	{
		// Resets the filter dialog's state through PnlEditDeckFilter.Init.
		pnlFilterDialog.GetComponent<PnlEditDeckFilter>().Init();
	}

	/// <summary>
	/// フィルターダイアログを開く
	/// </summary>
	public void OnClickOpenFilterDialog()
	{
		if (btnManager && !btnManager.GetUsedBtn())
		{
			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_OPEN);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			btnManager.SetUsedBtn(true);

			// The lock stays set while the filter dialog is open.
			pnlFilterDialog.GetComponent<PnlEditDeckFilter>().OpenFilterDialog();
		}
	}

	/// <summary>
	/// カードの閲覧モードを切り替える
	/// </summary>
	public void OnClickChangeViewMode()
	{
		if (btnManager && !btnManager.GetUsedBtn())
		{
			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			btnManager.SetUsedBtn(true);

			// 持ちカードか所持カードかの分岐
			if ( control.GetViewMode() == AppConfig.MODE_VIEW_CARD.HOLD ) 
			{
				StartCoroutine( UpDeckChangeBtn( btnViewAllCard, sprAllCardBtn ) );
				StartCoroutine( DownDeckChangeBtn( btnViewHaveCard, sprHaveCardBtn ) );


				control.SetViewMode( AppConfig.MODE_VIEW_CARD.HAVE );

			}
			else 
			{
				StartCoroutine( UpDeckChangeBtn( btnViewHaveCard, sprHaveCardBtn ) );
				StartCoroutine( DownDeckChangeBtn( btnViewAllCard, sprAllCardBtn ) );


				control.SetViewMode( AppConfig.MODE_VIEW_CARD.HOLD );

			}


			//カードの状態を変えるために&変えたときのページをリセットするために所持制を変更して中の検索を一旦オフにする
			SetCardSurface();
			control.InitEditDeckCard(true, false);
		}
	}

	/// <summary>
	/// 選択された閲覧モードボタンを前面に出す演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpDeckChangeBtn( GameObject obj, UISprite sprBtn )
	{
		var x = 0f;
		var vol = -30f;
		sprBtn.color = Color.white;

		// The angle runs from −30° to 150° in 20° steps, one step per frame, 10 frames in all. x =
		// 65·cos(angle) goes from about 56 through about 64 to about −56. Depth 7 is set while the
		// angle is at most 90°, putting this button in front.
		while ( vol < 160 )
		{
			if ( vol <= 90 )
			{
				sprBtn.depth = 7;
			}
			var radian = Mathf.Deg2Rad * vol;
			x = Mathf.Cos( radian ) * 65;
			vol += 20;
			obj.transform.localPosition = new Vector3(x, 0f, 0f);

			yield return null;
		}

	}

	/// <summary>
	/// 選択されていない閲覧モードボタンを背面に下げる演出
	/// </summary>
	/// <returns></returns>
	private IEnumerator DownDeckChangeBtn( GameObject obj, UISprite sprBtn )
	{
		var x = 0f;
		var vol = 150f;
		sprBtn.color = Color.gray;

		// The angle runs from 150° to 330° in 20° steps, so x goes from about −56 to about 56, the
		// opposite half of the circle. Depth 6 is set at 150° and 170°, putting this button behind
		// the raised one.
		while ( vol < 340 )
		{
			if ( vol <= 180 )
			{
				sprBtn.depth = 6;
			}
			var radian = Mathf.Deg2Rad * vol;
			x = Mathf.Cos( radian ) * 65;
			vol += 20;
			obj.transform.localPosition = new Vector3(x, 0f, 0f);

			yield return null;
		}

	}
	/// <summary>
	/// 自動選択のオプションダイアログを開く
	/// </summary>
	public void OnClickOpenOptionDialog()
	{
		if (btnManager && !btnManager.GetUsedBtn())
		{
			// The close handler is registered by method name, so the back button depends on
			// OnClickCloseOptionDialog keeping that name.
			AndroidBackButtonMgr.self.Push
			(
				this,
				"OnClickCloseOptionDialog"
			);

			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_OPEN);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			// OnClickCloseOptionDialog does nothing while this lock is set, so it must be cleared
			// once the dialog is open.
			btnManager.SetUsedBtn(true);

			tweenOptionDialog.gameObject.SetActive(true);
			tweenOptionDialog.enabled = true;
			tweenOptionDialog.ResetToBeginning();
		}
	}

	/// <summary>
	/// 自動選択のオプションダイアログを閉じる
	/// </summary>
	public void OnClickCloseOptionDialog()
	{
		if (btnManager && !btnManager.GetUsedBtn())
		{
			// Pops the entry pushed when the dialog opened. The dialog is hidden without a closing
			// tween.
			AndroidBackButtonMgr.self.Pop();

			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_CLOSE);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			tweenOptionDialog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 自動でデッキを編集する
	/// </summary>
	public void OnClickCreateAutoDeck()
	{
		if (btnManager && !btnManager.GetUsedBtn())
		{
			if (soundManager)
			{
				seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
				if (seClip)
				{
					soundManager.PlaySE(seClip, false, 1);
				}
			}

			btnManager.SetUsedBtn(true);

			// The lock stays set while the confirmation dialog is up. With 40 or more copies a
			// one-button notice is shown; otherwise OK calls control.MakeAutoDeck.
			var data = new CommonDialogData();
			data.title = "自動編集";
			data.colorType = CommonDialogData.COLOR_TYPE.BLUE;

			// 40枚入っている時は空き枠がない旨を表示する
			if (deckCardNum >= 40)
			{
				data.text = "カードの空き枠がありません。";
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			}
			else
			{
				data.text = "デッキの空き枠を\n";
				data.text += "自動で編集します。";
				data.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
				data.okCallback = control.MakeAutoDeck;
			}

			dialogManager.CreateCommonDialog(data, AppConfig.DIALOG_TYPE.COMMON);
		}
	}

	/// <summary>
	/// 自動編集の初期化を行う
	/// </summary>
	/// <param name="holder_jsonData"></param>
	public void InitAutoDeck(JsonData holder_jsonData)
	{
		StartCoroutine(LoadAutoDeck(holder_jsonData));
	}

	/// <summary>
	/// 自動編集で編集したカードを読み込む
	/// </summary>
	/// <param name="holder_jsonData"></param>
	/// <returns></returns>
	private IEnumerator LoadAutoDeck(JsonData holder_jsonData)
	{
		// Each element of data is one chosen copy. The counts go up per copy. A copy whose ID
		// already has a widget is stacked onto it with a new slot index; otherwise a new widget is
		// created. Textures for new widgets are downloaded only after every widget exists, so they
		// appear briefly without art. The lock and short loading panel are released at the end.
		var autoCardList = new List<WgtEditDeck_DeckCard>();

		for (var i = 0; i < holder_jsonData["data"].Count; i++)
		{
			var autoCardData = new EditDeckCardData();

			// データのセット
			autoCardData.cardID = holder_jsonData["data"][i]["id"].ToString();
			deckCardNum++;
			if (40 < deckCardNum)
			{
				lblDeckCardNum.text = "[ff0000]" + deckCardNum + "[-]/40";
			}
			else
			{
				lblDeckCardNum.text = deckCardNum + "/40";
			}

			// カードが満タンの時はカードの自動編集ボタンを無効化
			if ( 40 <= deckCardNum )
			{
				btnAutoDeck.enabled = false;
				btnAutoDeck.GetComponent<UISprite>().color = Color.gray;
				btnAutoDeck_bright.SetActive(false);
				lblAutoDeck.color = Color.gray;
			}

			var sameFlg = false;
			for (var j = 0; j < deckCardList.Count; j++)
			{
				var deckCardData = deckCardList[j].GetComponent<WgtEditDeck_DeckCard>().cardData;

				// デッキにある同じカードの確認
				if (autoCardData.cardID == deckCardData.cardID)
				{
					sameFlg = true;

					var ownID = holder_jsonData["data"][i]["own_id"].ToString();
					var index = AddDeckIndex();

					// The deck widget's counts move one copy, and any shown holder widget with the
					// same ID is updated to match.
					deckCardData.holderInCardNum--;
					deckCardData.deckInCardNum++;
					deckCardList[j].GetComponent<WgtEditDeck_DeckCard>().InitAddSameDeckCardNum(
						ownID, index, false
					);
					CostGraphUpdate(deckCardData.costNum, 1);

					for (var k = 0; k < holderCardList.Count; k++)
					{
						var holder_card = holderCardList[k].GetComponent<WgtEditDeck_HolderCard>();
						if (holder_card.cardData.cardID == autoCardData.cardID)
						{
							holder_card.cardData.deckInCardNum++;
							holder_card.cardData.holderInCardNum--;

							holderCardList[k].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
						}
					}
					break;
				}
			}

			// デッキに入っていないカードの処理
			if (!sameFlg)
			{
				// The shown holder widget for this ID moves one copy into the deck before the new
				// deck widget is built.
				for (var k = 0; k < holderCardList.Count; k++)
				{
					var holder_card = holderCardList[k].GetComponent<WgtEditDeck_HolderCard>();
					if (holder_card.cardData.cardID == autoCardData.cardID)
					{
						holder_card.cardData.deckInCardNum++;
						holder_card.cardData.holderInCardNum--;

						holderCardList[k].GetComponent<WgtEditDeck_HolderCard>().CardNumTextUpdate();
					}
				}

				// データのセット
				autoCardData.cardName = holder_jsonData["data"][i]["name"].ToString();
				autoCardData.rareNum = int.Parse(holder_jsonData["data"][i]["rare_id"].ToString());
				autoCardData.costNum = int.Parse(holder_jsonData["data"][i]["cost"].ToString());
				autoCardData.subject = int.Parse(holder_jsonData["data"][i]["subject_id"].ToString());
				autoCardData.ownIDList.Add(holder_jsonData["data"][i]["own_id"].ToString());
				autoCardData.deckInCardNum = 1;
				autoCardData.dustNum = int.Parse(holder_jsonData["data"][i]["dcard_num"].ToString());
				autoCardData.createBitNum = int.Parse(holder_jsonData["data"][i]["create_num"].ToString());
				autoCardData.dustBitNum = int.Parse(holder_jsonData["data"][i]["kona_num"].ToString());
				autoCardData.useOtherDeckCardNum = int.Parse(holder_jsonData["data"][i]["dcard_deck_num"].ToString());
				if (holder_jsonData["data"][i]["voice"] == null)
				{
					autoCardData.voiceName = "-";
				}
				else
				{
					autoCardData.voiceName = holder_jsonData["data"][i]["voice"].ToString();
				}
                if (holder_jsonData["data"][i].Contains("keyword_txt") && holder_jsonData["data"][i]["keyword_txt"] != null)
				{
					autoCardData.keywordText = holder_jsonData["data"][i]["keyword_txt"].ToString();
				}

				// 裏面のカード判定
				if (int.Parse(holder_jsonData["data"][i]["under_side_flag"].ToString()) == 1)
				{
					autoCardData.underSideFlg = true;
				}
				else
				{
					autoCardData.underSideFlg = false;
				}

				autoCardData.usID = holder_jsonData["data"][i]["us_id"].ToString();

				// 効果なしカードのフラッグ
				if (int.Parse(holder_jsonData["data"][i]["not_create"].ToString()) == 1)
				{
					autoCardData.notCrateFlg = true;
				}
				else
				{
					autoCardData.notCrateFlg = false;
				}

				autoCardData.haveCardNum = int.Parse(holder_jsonData["data"][i]["card_num"].ToString());
				autoCardData.holderInCardNum = autoCardData.haveCardNum;
				autoCardData.cardType = EditDeckCardData.CARD_TYPE.HOLDER;

				// The cost graph is updated per copy, the same as for stacked copies.
				CostGraphUpdate(autoCardData.costNum, 1);

				var obj = Instantiate(deckCard);
				deckCardGrid.AddChild(obj.transform);
				obj.transform.localScale = Vector3.one;
				obj.GetComponent<WgtEditDeck_DeckCard>().CreateDeckCardData(autoCardData, false);
				deckCardList.Add(obj);
				autoCardList.Add(obj.GetComponent<WgtEditDeck_DeckCard>());
				
				deckCardGrid.Reposition();

				despCardNum++;
				// The separator at the new count is shown once the row is longer than six widgets.
				if (DECK_CARD_DISP_NUM < despCardNum)
				{
					deckLine[despCardNum].gameObject.SetActive(true);
				}

			}
		}

		// テクスチャのセット
		var texCardList = new List<Texture>();

		// Downloads run one after another, one per new widget, each waiting until DownLoadManager
		// reports done.
		for ( var addDeckCard = 0; addDeckCard < autoCardList.Count; addDeckCard ++ )
		{
			var cardData = autoCardList[addDeckCard].cardData;

			// テクスチャのセット
			var assetName = cardData.cardID;


			DownLoadManager.self.SetResource( 
				assetName, 
				DownLoadManager.ASSETTYPE.CARD, 
				DownLoadManager.SIZE.S,
				DownLoadManager.PLACE.DECK,
				DownLoadManager.VOICE.MAX
			);
			DownLoadManager.self.LoadStart();
			// ロードが終わるまで待機
			while ( DownLoadManager.self.GetLoadEnd() == false )
			{
				yield return null;
			}
			Texture tex = DownLoadManager.self.GetTexture(
				assetName, 
				DownLoadManager.ASSETTYPE.CARD, 
				DownLoadManager.SIZE.S,
				DownLoadManager.PLACE.DECK,
				DownLoadManager.VOICE.MAX	
			);

			texCardList.Add( tex );
		}

		for ( var addDeckCard = 0; addDeckCard < autoCardList.Count; addDeckCard ++ )
		{
			// texCardList and autoCardList are built in the same order, so equal indices match a
			// texture to its widget.
			autoCardList[addDeckCard].SetEditDeckCardTex( texCardList[addDeckCard] );
		}
		texCardList.Clear();
		texCardList = null;


		// ボタンの使用止めを解除
		btnManager.SetUsedBtn(false);
		PnlLoadingShort.self.LoadEnd();
	}

	/// <summary>
	/// カードの表裏を編集
	/// </summary>
	public void SetCardSurface()
	{
		// Placeholder state while a page loads: all eight widgets are made active and turned face
		// down. LoadSetDispHolderCard later hides unused ones and flips the rest face up.
		lblNotFoundCard.SetActive(false);
		for (var i = 0; i < holderCardList.Count; i++)
		{
			holderCardList[i].SetActive(true);
			holderCardList[i].GetComponent<WgtEditDeck_HolderCard>().SetTurnCard(WgtEditDeck_HolderCard.TURN_TYPE.REVERSE);
		}
	}

	/// <summary>
	/// 選択したカード情報からオフセットIDを算出する
	/// </summary>
	public void SetEditDeckOffsetID()
	{
		// Page 3 with a limit of 8 gives offset 16; after an empty result limit is 0, so the
		// offset is 0.
		offsetID = limit * (nowPageNum - 1);
		control.SetOffsetID(offsetID);
	}

	/// <summary>
	/// ページの最大数を返す
	/// </summary>
	/// <returns></returns>
	public int GetMaxPageNum()
	{
		return maxPageNum;
	}

	/// <summary>
	/// ページ送りの方向
	/// </summary>
	private enum PAGINATE_TYPE
	{
		/// <summary>
		/// NEXT slides the incoming page from 1140 units to the right, PREV from 1140 units to the
		/// left.
		/// </summary>
		NEXT,
		PREV
	}
}
