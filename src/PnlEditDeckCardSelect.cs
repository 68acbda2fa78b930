/*
 * Runs the right-hand bottom area of a deck editor. It builds eight reusable holder-card slots,
 * fills a deck-card grid from deck JSON, pages through holder cards fetched by the parent
 * PnlEditDeckControl, and keeps the deck counter, a nine-bucket cost graph and a pool of deck
 * index slots in step as cards move. Start must run before Init. Init resets per-deck state and
 * starts LoadCard, which starts LoadHolderData; that caches each page's card data in cardPageDic
 * by page number and hands off to LoadSetDispHolderCard for display. GetChangeCardList diffs the
 * current own IDs and indexes against the snapshot taken at load. Most handlers return early while
 * btnManager's used flag is set, so that flag works as a shared input lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// List rightside bottom panel
/// </summary>
public class PnlEditDeckCardSelect : MonoBehaviour
{
	/* COST NUM GRAPH 基準*/
	private const int COST_NUM_REFERENCE = 5;
	/* HOLDER CARD */
	private const int HOLDER_CARD_DISP_NUM = 8;

	/// <summary>
	/// Number of distinct deck cards shown before scrolling matters. It is also the base of the
	/// index pool: AddDeckIndex hands out indexes 0 to DECK_CARD_DISP_NUM * 10 - 1, that is 60
	/// slots.
	/// </summary>
	private const int DECK_CARD_DISP_NUM = 6;

	/* 保持カード */
	[SerializeField] private GameObject holderCard;
	/* デッキカード */
	[SerializeField] private GameObject deckCard;

	/// <summary>
	/// Grid that holds the eight holder slots. Its resting position is recorded in Start and
	/// becomes the target of the page slide tween in ScreenInCard.
	/// </summary>
	[SerializeField] private UIGrid selectCardGrid;

	/* デッキカードスクロールバー */
	[SerializeField] private UIScrollBar scrollDeckBar;
	/* デッキカードスクロールビュー */
	[SerializeField] private UIScrollView scrollDeckCard;
	/* デッキカードグリッド */
	[SerializeField] private UIGrid deckCardGrid;

	/* デッキ名LABEL */
	[SerializeField] private UILabel lblDeckName;
	/* デッキのカード枚数 */
	[SerializeField] private UILabel lblDeckCardNum;
	/* ホルダーカードが見つかりません */
	[SerializeField] private GameObject lblNotFoundCard;

	/* 国アイコン */
	[SerializeField] private UISprite sprCountryName;

	/* 次のページ */
	[SerializeField] private UIButton btnNextPage;
	/* 前のページ */
	[SerializeField] private UIButton btnPrevPage;

	/* PANEL DEF POS X */
	private Vector3 selectCardGridDefPos;

	/* デッキのカード総数 */
	private int deckCardNum;

	/* デッキに追加したカードリスト */
	private List<GameObject> deckCardList;
	/* 指定するID(API DATA) */
	private List<ChangedCardData> oldDeckCardIDList;

	/* 保持カードリスト */
	private List<GameObject> holderCardList;

	/* デッキ上限60枚 管理 */
	private List<int> deckIndexList;

	/* カードデータ辞書型 */
	private Dictionary<int, EditDeckCardData[]> cardPageDic;

	/* DESP */
	[SerializeField] private UIGrid deckCardLineGrid;

	/// <summary>
	/// Separator sprites under the deck grid, found in Start. Init hides them all, and entry n is
	/// switched on once the deck shows n distinct card objects (entries 0 to 6 are always on after
	/// LoadCard).
	/// </summary>
	private UISprite[] deckLine;
	/// <summary>
	/// Count of deck card objects, one per card ID, not of physical cards. It indexes deckLine, so
	/// it must stay in step with deckCardList additions and removals.
	/// </summary>
	private int despCardNum;

	/* ページ番 */
	[SerializeField] private UILabel lblPageNum;

	/* API 表示枚数 */
	private int limit;
	/// <summary>
	/// Ceiling of allCount / limit; for example 17 cards with limit 8 gives 3 pages.
	/// </summary>
	private int maxPageNum = 1;
	/// <summary>
	/// One-based current page; also the key used to read cardPageDic.
	/// </summary>
	private int nowPageNum = 1;
	/// <summary>
	/// Total holder card count reported by the latest holder response.
	/// </summary>
	private int allCount;
	/// <summary>
	/// Zero-based card offset of the current page, limit * (nowPageNum - 1); page 3 with limit 8
	/// gives 16.
	/// </summary>
	private int offsetID;

	/* 自動編集ボタン */
	[SerializeField] private UIButton btnAutoDeck;
	/// <summary>
	/// Label of the auto edit button, found in Start and greyed with the button once the deck
	/// reaches 40 cards.
	/// </summary>
	private UILabel lblAutoDeck;
	/// <summary>
	/// Child object carrying the button's TweenAlpha glow; it is deactivated while auto edit is
	/// unavailable.
	/// </summary>
	GameObject btnAutoDeck_bright;

	/* COST カードグラフ */
	[SerializeField] private TweenScale[] costBar = new TweenScale[9];
	/// <summary>
	/// One label per cost bucket 0 to 8; costs above 8 are counted in bucket 8.
	/// </summary>
	[SerializeField] private UILabel[] lblCostCardNum = new UILabel[9];
	/// <summary>
	/// Card count per cost bucket. It is a float because it is divided by costCardNumReference to
	/// give the bar height.
	/// </summary>
	private float[] costCardNum = new float[9];

	/// <summary>
	/// Cost graph background whose sprite name is built from the selected country ID in Init.
	/// </summary>
	[SerializeField] private UISprite sprCostBg;

	/// <summary>
	/// Largest bucket count, recomputed after each change.
	/// </summary>
	private float costCardNumMax;
	/// <summary>
	/// Denominator for bar heights, never below COST_NUM_REFERENCE; a bucket of 3 cards with
	/// reference 5 gives a bar scale of 0.6.
	/// </summary>
	private float costCardNumReference = COST_NUM_REFERENCE;

	/* フィルター */
	[SerializeField] private GameObject pnlFilterDialog;

	/* 表示状態変更 */
	[SerializeField] private GameObject btnViewHaveCard;
	/// <summary>
	/// Button for the all-card view; it swaps places with btnViewHaveCard when the view mode
	/// changes.
	/// </summary>
	[SerializeField] private GameObject btnViewAllCard;
	/// <summary>
	/// Sprites of the two view buttons, whose color and depth the swap coroutines change.
	/// </summary>
	private UISprite sprHaveCardBtn;
	private UISprite sprAllCardBtn;

	/* オプション */
	[SerializeField] private TweenScale tweenOptionDialog;



	/// <summary>
	/// Parent controller found in Start. It supplies the button manager, dialog manager, country
	/// ID, view mode and page offsets, and it performs the save, auto edit and page fetch requests.
	/// </summary>
	private PnlEditDeckControl control;
	/// <summary>
	/// Dialog manager cached in Start; used for the error dialogs in GetChangeCardList and the auto
	/// edit dialog.
	/// </summary>
	private CommonDialogManager dialogManager;
	/// <summary>
	/// Holds the shared input lock. Handlers test GetUsedBtn and return while it is set, and loads
	/// release it with SetUsedBtn(false).
	/// </summary>
	private BtnManager btnManager;
	private AudioClip seClip;

	private AssetBundleControl assetBundleControl;

	/// <summary>
	/// Everything assigned here (control, btnManager, slots, deckLine) is used by Init and later
	/// calls, so Start must have run before Init is called.
	/// </summary>
	void Start()
	{
		// Saved so that page slides always end at the original grid position, whatever tween is in
		// progress.
		selectCardGridDefPos = selectCardGrid.transform.localPosition;

		// PnlEditDeckControlのコンポーネントを取得
		control = GetComponentInParent<PnlEditDeckControl>();

		// These lookups depend on the parent controller, so GetComponentInParent must succeed
		// first.
		btnManager = control.GetBtnManager();
		dialogManager = control.GetCommonDialogManager();
		// Label and glow object are taken from the button's children once and reused whenever the
		// button is enabled or greyed out.
		lblAutoDeck = btnAutoDeck.GetComponentInChildren<UILabel>();
		btnAutoDeck_bright = btnAutoDeck.GetComponentInChildren<TweenAlpha>().gameObject;

		// 保持カードリストの初期化
		holderCardList = new List<GameObject>();

		// gridに8枚作成
		for (int i = 0; i < HOLDER_CARD_DISP_NUM; i++) {
			// Holder slots are created once here and reused for every page; later code only
			// changes their data and active state.
			GameObject holderObj = Instantiate (holderCard) as GameObject;
			selectCardGrid.AddChild (holderObj.transform);
			holderObj.transform.localScale = Vector3.one;
			holderCardList.Add (holderObj);
			holderObj = null;
		}

		// デッキカードのline.配列に格納
		deckLine = deckCardLineGrid.GetComponentsInChildren<UISprite> ();

		// These sprites are passed to the swap coroutines, which set their color and depth.
		sprHaveCardBtn = btnViewHaveCard.GetComponent<UISprite> ();
		sprAllCardBtn = btnViewAllCard.GetComponent<UISprite> ();

	}

	/// <summary>
	/// デッキデータの初期化
	/// </summary>
	/// <param name="deck_jsonData">Deck_json data.</param>
	/// <param name="holder_jsonData">Holder_json data.</param>
	public void Init (JsonData deck_jsonData, List<JsonData> holder_jsonData)
	{
		// 国ごとのコストカラーを設定
		sprCostBg.spriteName = "cost_frame_" + control.GetSelectCountryID ().ToString ("D2");
		// 国ごとのアイコンを設定
		sprCountryName.spriteName = "country_" + control.GetSelectCountryID ().ToString ("D2");

		// 表示状態ボタンの設定
		StartCoroutine (ChangeAllCardViewBtn (btnViewHaveCard, sprHaveCardBtn));
		// Runs the same pair of swings that OnClickChangeViewMode uses for view mode 0: the
		// have-card button ends white at depth 7 and the all-card button ends gray at depth 6.
		StartCoroutine (ChangeHaveCardViewBtn (btnViewAllCard, sprAllCardBtn));

		// Per-deck state is rebuilt here, so Init can be called again for another deck without
		// earlier indexes or snapshots leaking through.
		deckIndexList = new List<int> ();
		// Filled by LoadCard with every own ID and index in the loaded deck; GetChangeCardList
		// compares against it.
		oldDeckCardIDList = new List<ChangedCardData> ();

		// Page cache is emptied, so holder pages of the previous deck are never shown.
		cardPageDic = new Dictionary<int, EditDeckCardData[]> ();

		// Paging restarts at page 1 with offset 0.
		offsetID = 0;

		nowPageNum = 1;

		// The distinct-card count and cost buckets start from zero before LoadCard counts the deck
		// again.
		despCardNum = 0;
		for (int num = 0; num < costCardNum.Length; num++) {
			costCardNum [num] = 0;
		}

		// All separators are hidden here; LoadCard turns on the ones the new deck needs.
		for (int lineCnt = 0; lineCnt < deckLine.Length; lineCnt++) {
			deckLine [lineCnt].gameObject.SetActive (false);
		}

		// デッキの表示
		lblDeckName.text = deck_jsonData ["data"] ["deck_name"].ToString ();

		// デッキのカード総数
		if (deck_jsonData ["data"].Contains ("card_list") && deck_jsonData ["data"] ["card_list"] != null) {
			// Counts every entry of card_list, duplicates included, so this is the number of
			// physical cards rather than distinct cards.
			deckCardNum = deck_jsonData ["data"] ["card_list"].Count;
		} else {
			deckCardNum = 0;
		}
		// Totals above 40 are wrapped in NGUI color markup, so 41 shows as "[ff0000]41[-]/40" in
		// red; exactly 40 is shown plainly.
		if (40 < deckCardNum) {
			lblDeckCardNum.text = "[ff0000]" + deckCardNum.ToString () + "[-]/40";
		} else {
			lblDeckCardNum.text = deckCardNum.ToString () + "/40";
		}

		//チュートリアル誘導させるためのもの
		PnlFirstTutorial.DispFirstTimeTutorial (this.gameObject, PnlFirstTutorial.TUTORIAL_DISP_ID.DECK_2);

		// デッキカードの生成
		StartCoroutine (LoadCard (deck_jsonData, holder_jsonData));

	}


	/// <summary>
	/// デッキデータ表示(初期化)
	/// </summary>
	private IEnumerator LoadCard (JsonData deck_jsonData, List<JsonData> holder_jsonDataList)
	{

		// デッキカードリストの初期化
		deckCardList = new List<GameObject> ();

		// デッキのカードを設定
		if (deck_jsonData ["data"].Contains ("card_list") && deck_jsonData ["data"] ["card_list"] != null) {

			// データ分生成
			for (int deckCardCnt = 0; deckCardCnt < deck_jsonData ["data"] ["card_list"].Count; deckCardCnt++) {
				// Each card_list entry is one physical card. Entries with the same id are merged
				// into a single deck object that stores several own IDs and indexes.
				EditDeckCardData deckCardData = new EditDeckCardData ();
				ChangedCardData deckCardIDData = new ChangedCardData ();

				// The id is read first because it is the key of the duplicate search below.
				deckCardData.cardID = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["id"].ToString ();

				// 同じカードかどうか
				bool sameFlg = false;
				// Linear search over deck objects already created in this loop for the same card
				// ID.
				for (int childCnt = 0; childCnt < deckCardList.Count; childCnt++) {
					WgtEditDeck_DeckCard deckCard = deckCardList [childCnt].GetComponent<WgtEditDeck_DeckCard> ();

					string cardID = deckCard.cardData.cardID; 

					if (deckCardData.cardID == cardID) {												
						string ownID = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["own_id"].ToString ();
						string indexID = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["deck_index"].ToString ();

						// The cost is only needed here to fill the graph bucket, so it is clamped
						// to 8 to stay within the nine buckets.
						int costNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["cost"].ToString ());

						if (8 < costNum) {
							costNum = 8;
						}

						sameFlg = true;
						costCardNum [costNum]++;

						// The extra copy moves from the holder count to the deck count, and
						// InitAddSameDeckCardNum records its own ID and index on the existing
						// object.
						deckCard.cardData.deckInCardNum++;
						deckCard.cardData.holderInCardNum--;
						deckCard.InitAddSameDeckCardNum (ownID, indexID, false);

						// Every index read from the deck is reserved, so AddDeckIndex never hands
						// out one that is already in use.
						deckIndexList.Add (int.Parse (indexID));

						// 編集があるかどうか
						deckCardIDData.ownID = ownID;
						// Merged copies also enter the snapshot; a copy that is missing from it
						// would later count as newly added.
						deckCardIDData.index = indexID;
						oldDeckCardIDList.Add (deckCardIDData);
						break;
					}
				}
				// データ追加
				if (!sameFlg) {
					// First appearance of this card ID: the full card data is parsed from the
					// entry.
					deckCardData.cardName = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["name"].ToString ();
					deckCardData.rareNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["rare_id"].ToString ());
					deckCardData.costNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["cost"].ToString ());
					deckCardData.subject = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["subject_id"].ToString ());
					deckCardData.ownIDList.Add (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["own_id"].ToString ());
					deckCardData.indexList.Add (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["deck_index"].ToString ());
					deckCardData.deckInCardNum = 1;

					deckCardData.dustNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["dcard_num"].ToString ());
					deckCardData.createBitNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["create_num"].ToString ());
					deckCardData.dustBitNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["kona_num"].ToString ());
					deckCardData.useOtherDeckCardNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["dcard_deck_num"].ToString ());
					deckCardData.ver = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["ver"].ToString ();

					if (deck_jsonData ["data"] ["card_list"] [deckCardCnt].Contains ("voice") && deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["voice"] != null) {
						deckCardData.voiceName = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["voice"].ToString ();
					}

					if (deck_jsonData ["data"] ["card_list"] [deckCardCnt].Contains ("keyword_txt") && deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["keyword_txt"] != null) {
						deckCardData.keywordText = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["keyword_txt"].ToString ();
					}


					if (int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["under_side_flag"].ToString ()) == 1) {
						deckCardData.underSideFlg = true;
					} else {
						deckCardData.underSideFlg = false;
					}

					deckCardData.usID = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["us_id"].ToString ();

					if (int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["not_create"].ToString ()) == 1) {
						deckCardData.notCrateFlg = true;
					} else {
						deckCardData.notCrateFlg = false;
					}

					deckCardData.haveCardNum = int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["card_num"].ToString ());
					// One copy is already in the deck, so the holder count starts one lower;
					// owning 3 copies leaves 2 in the holder.
					deckCardData.holderInCardNum = deckCardData.haveCardNum - 1;

					deckCardData.cardType = EditDeckCardData.CARD_TYPE.DECK;

					deckCardIDData.ownID = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["own_id"].ToString ();
					deckCardIDData.index = deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["deck_index"].ToString ();
					oldDeckCardIDList.Add (deckCardIDData);

					//カード画像を、インターネットから取得
					string assetName = deckCardData.cardID;
					// Each texture load is awaited before the object is created, so deck objects
					// appear one by one in card_list order. The callback stores the loaded texture
					// on the card data.
					yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
						AssetBundleNameConverter.GetAssetName(
							assetName, 
							AssetBundleNameConverter.ASSETTYPE.CARD,
							AssetBundleNameConverter.SIZE.S,   
							AssetBundleNameConverter.PLACE.DECK),
						(Texture texture) =>
						{
							//Done. It returns a downloaded texture.
							deckCardData.texCard = texture;
						}
					);

					// gridに生成
					GameObject obj = Instantiate (deckCard) as GameObject;
					// AddChild parents the object under the grid; its scale is then set to one.
					deckCardGrid.AddChild (obj.transform);

					obj.transform.localScale = Vector3.one;
					// SetCardData passes the parsed data, texture included, to the deck card
					// widget.
					obj.GetComponent<WgtEditDeck_DeckCard> ().SetCardData (deckCardData);
					deckCardList.Add (obj);
					obj = null;

					// デッキインデックスリストに格納
					deckIndexList.Add (int.Parse (deck_jsonData ["data"] ["card_list"] [deckCardCnt] ["deck_index"].ToString ()));

					// Same clamping as in the merge branch: any cost above 8 counts in bucket 8.
					if (8 < deckCardData.costNum) {
						costCardNum [8]++;
					} else {
						costCardNum [deckCardData.costNum]++;
					}

					// Only new objects raise despCardNum; merged copies do not.
					despCardNum++;
				}

			}
		}

		// マイデッキ作成ならリストを削除
		if (control.GetMakeBasic ()) {
			// When the controller reports GetMakeBasic, the snapshot is emptied, so
			// GetChangeCardList reports every current card as added.
			oldDeckCardIDList.Clear ();
		}

		// 表示ソート
		deckCardGrid.Reposition ();

		// スクロールビューのpositionを初期化する
		deckCardGrid.GetComponentInParent<UIScrollView> ().ResetPosition ();

		// スクロールバー
		scrollDeckBar.gameObject.SetActive (true);

		if (DECK_CARD_DISP_NUM < despCardNum) {
			for (int lineCnt = 0; lineCnt < despCardNum + 1; lineCnt++) {
				deckLine [lineCnt].gameObject.SetActive (true);
			}

		} else {
			for (int lineCnt = 0; lineCnt <= DECK_CARD_DISP_NUM; lineCnt++) {
				deckLine [lineCnt].gameObject.SetActive (true);
			}

		}


		// Both the bar and the scroll view return to the start, so a reload always shows the
		// beginning of the deck.
		scrollDeckBar.value = 0;
		scrollDeckCard.ResetPosition ();

		// COSTカードグラフ
		costCardNumMax = 0f;
		// Finds the largest bucket and writes every bucket label in one pass.
		for (int costCnt = 0; costCnt < 9; costCnt++) {

			if (costCardNumMax < costCardNum [costCnt]) {
				costCardNumMax = costCardNum [costCnt];
			}

			lblCostCardNum [costCnt].text = costCardNum [costCnt].ToString ();
		}

		// Raises the reference one step at a time until it reaches the largest bucket, so it ends
		// as the larger of 5 and that count; a maximum of 7 gives 7.
		costCardNumReference = COST_NUM_REFERENCE;
		while (costCardNumReference < costCardNumMax) {
			costCardNumReference++;
		}

		// Bars are flattened first, so the tweens below grow from zero height.
		for (int l = 0; l < costBar.Length; l++) {
			// Vector初期化
			costBar [l].transform.localScale = new Vector3 (1f, 0f, 1f);
		}

		// With an empty deck no tween starts and every bar stays flat.
		if (0 < costCardNumMax) {
			for (int bar = 0; bar < 9; bar++) {
				costBar [bar].from = costBar [bar].transform.localScale;
				costBar [bar].to = new Vector3 (1f, costCardNum [bar] / costCardNumReference, 1f);
				costBar [bar].enabled = true;
				costBar [bar].ResetToBeginning ();
			}
		}

		// 保持カード
		limit = int.Parse (holder_jsonDataList [0] ["data"] ["limit"].ToString ());
		allCount = int.Parse (holder_jsonDataList [0] ["data"] ["all_count"].ToString ());
		// ページMax
		maxPageNum = allCount / limit;
		if (allCount % limit != 0) {
			maxPageNum = maxPageNum + 1;
		}
		lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();

		// At 40 or more cards the auto edit button is disabled, greyed and its glow hidden; below
		// 40 it is fully restored, because Init may follow a state where it was greyed.
		if (40 <= deckCardNum) {
			// 自動編集ボタンの機能を解除
			btnAutoDeck.enabled = false;
			// ボタン画像をグレー
			btnAutoDeck.GetComponent<UISprite> ().color = Color.gray;
			// ボタン光をさせない
			btnAutoDeck_bright.SetActive (false);
			// ボタンのラベル色
			lblAutoDeck.color = Color.gray;
		} else {
			// 自動編集ボタンの機能を有効化
			btnAutoDeck.enabled = true;
			// ボタン画像を白
			btnAutoDeck.GetComponent<UISprite> ().color = Color.white;
			// ボタンを光らせる
			btnAutoDeck_bright.SetActive (true);
			// ボタンのラベル色
			lblAutoDeck.color = Color.white;
		}

		// 保持カードの生成
		StartCoroutine (LoadHolderData (holder_jsonDataList, true));

	}

	/// <summary>
	/// 保持カードデータ
	/// </summary>
	/// <param name="holder_jsonDataList">Holder_json data list.</param>
	public void InitHolderCard (List<JsonData> holder_jsonDataList, bool filterFlg, bool dustCardLost)
	{

		// Always true; it only feeds the flag expression passed to LoadHolderData.
		bool firstPageFlg = true;

		// A filter change restarts paging at page 1 and drops every cached page, since the cached
		// pages belong to the old filter.
		if (filterFlg) {
			offsetID = 0;
			nowPageNum = 1;

			// ディクショナリクリア
			cardPageDic.Clear ();
		}

		// This path empties the cache but keeps the current page number.
		if (dustCardLost) {
			// ディクショナリクリア
			cardPageDic.Clear ();
		}

		// Because == binds tighter than || and firstPageFlg is true, the flag passed on is
		// filterFlg || dustCardLost. An empty response list skips loading and shows the not-found
		// state instead.
		if (holder_jsonDataList.Count != 0) {
			// 保持カードの生成
			StartCoroutine (LoadHolderData (holder_jsonDataList, filterFlg || dustCardLost == firstPageFlg));
		} else {
			// No data at all: a single page, every slot hidden, the loading overlay closed and the
			// input lock released.
			lblNotFoundCard.SetActive (true);
			maxPageNum = 1;
			lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();

			for (int holderCnt = 0; holderCnt < holderCardList.Count; holderCnt++) {
				holderCardList [holderCnt].SetActive (false);
			}
			// 表示ソート
			selectCardGrid.Reposition ();

			PnlLoadingShort.self.LoadEnd ();
			PnlLoadingShort.SetCollision (true);


			// Releases the lock that the caller's request left set.
			btnManager.SetUsedBtn (false);

		}


	}

	/// <summary>
	/// 保持カードデータ表示
	/// </summary>
	private IEnumerator LoadHolderData (List<JsonData> jsonDataList, bool firstPageFlg)
	{
		// The count comes from the first response in the list; the card data itself is taken from
		// the last.
		allCount = int.Parse (jsonDataList [0] ["data"] ["all_count"].ToString ());

		// A nonzero total without a list releases the lock and steps back one page through
		// OnClickPrevCardPage, which decrements nowPageNum (wrapping 0 to maxPageNum) and then
		// fetches that page or shows it from the cache.
		if (allCount != 0 && !jsonDataList [0] ["data"].Contains ("list")) {
			btnManager.SetUsedBtn (false);
			OnClickPrevCardPage ();
			yield break;
		}

		// Some cards exist, so the not-found label is hidden and paging is recomputed from this
		// response's limit.
		if (0 < allCount) {
			lblNotFoundCard.SetActive (false);
			limit = int.Parse (jsonDataList [0] ["data"] ["limit"].ToString ());
			// ページMax
			maxPageNum = allCount / limit;
			if (allCount % limit != 0) {
				maxPageNum = maxPageNum + 1;
			}
			// 現在のページが最大ページ見越した場合
			if (maxPageNum < nowPageNum) {
				nowPageNum = maxPageNum;
			}

			// Only the button colors change here; OnClickNextCardPage and OnClickPrevCardPage
			// check maxPageNum themselves.
			if (maxPageNum == 1) {
				// ページ番切り替えボタンの作動をオフ
				SetBtnPageActive (false);
			} else {
				// ページ番切り替えボタンの作動をオン
				SetBtnPageActive (true);
			}

			// 今期のAPIの枚数
			int dispCardNum = jsonDataList [0] ["data"] ["list"].Count;

			// Slots at and beyond the number of cards in the first response are hidden.
			for (int cardCnt = 0; cardCnt < limit; cardCnt++) {

				// 足りなかった分の枚数
				if (cardCnt >= dispCardNum) {
					holderCardList [cardCnt].SetActive (false);
				}

			}

			// 想定ページを算出する(加算)
			int addPageID = control.GetOffsetPage (limit);

			// ページ番切り替え時
			int pageCnt = jsonDataList.Count - 1;
			// The page shown is always the last response in the list; its own card count sizes the
			// texture and data arrays.
			dispCardNum = jsonDataList [pageCnt] ["data"] ["list"].Count;
			// Textures are loaded before any card data is built, so each data entry can take its
			// texture by position.
			Texture[] texHolderCardArray = new Texture[dispCardNum];

			for (int cardCnt = 0; cardCnt < dispCardNum; cardCnt++) {

				//カード画像を、インターネットから取得
				string assetName = jsonDataList [pageCnt] ["data"] ["list"] [cardCnt] ["id"].ToString ();
				// Loads are awaited one by one, so texture i is stored in slot i before the next
				// load starts.
				yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
					AssetBundleNameConverter.GetAssetName(
						assetName, 
						AssetBundleNameConverter.ASSETTYPE.CARD,
						AssetBundleNameConverter.SIZE.S,   
						AssetBundleNameConverter.PLACE.DECK),
					(Texture texture) => {
						//Done. It returns a downloaded texture.
						texHolderCardArray [cardCnt] = texture;
					}
				);
			}

			// The array is sized to the real card count; its Length later decides how many slots
			// LoadSetDispHolderCard shows.
			EditDeckCardData[] holderCardDataArray = new EditDeckCardData[dispCardNum];
			for (int holderCardCnt = 0; holderCardCnt < limit; holderCardCnt++) {

				if (holderCardCnt < dispCardNum) {
					// Slot is reactivated in case an earlier page with fewer cards had hidden it.
					holderCardList [holderCardCnt].SetActive (true);
					holderCardDataArray [holderCardCnt] = new EditDeckCardData ();

					holderCardDataArray [holderCardCnt].cardID = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["id"].ToString ();
					holderCardDataArray [holderCardCnt].cardName = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["name"].ToString ();
					holderCardDataArray [holderCardCnt].cardType = EditDeckCardData.CARD_TYPE.HOLDER;

					holderCardDataArray [holderCardCnt].rareNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["rare_id"].ToString ());
					holderCardDataArray [holderCardCnt].costNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["cost"].ToString ());
					holderCardDataArray [holderCardCnt].subject = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["subject_id"].ToString ());
					holderCardDataArray [holderCardCnt].haveCardNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["card_num"].ToString ());

					holderCardDataArray [holderCardCnt].dustNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["dcard_num"].ToString ());
					holderCardDataArray [holderCardCnt].createBitNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["create_num"].ToString ());
					holderCardDataArray [holderCardCnt].dustBitNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["kona_num"].ToString ());
					holderCardDataArray [holderCardCnt].useOtherDeckCardNum = int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["dcard_deck_num"].ToString ());
					holderCardDataArray [holderCardCnt].ver = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["ver"].ToString ();



					if (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt].Contains ("keyword_txt") && jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["keyword_txt"] != null) {
						holderCardDataArray [holderCardCnt].keywordText = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["keyword_txt"].ToString ();
					}

					// A null voice becomes "-" instead of staying unset.
					if (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["voice"] == null) {
						holderCardDataArray [holderCardCnt].voiceName = "-";
					} else {
						holderCardDataArray [holderCardCnt].voiceName = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["voice"].ToString ();
					}

					holderCardDataArray [holderCardCnt].texCard = texHolderCardArray [holderCardCnt];

					if (int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["under_side_flag"].ToString ()) == 1) {
						holderCardDataArray [holderCardCnt].underSideFlg = true;
					} else {
						holderCardDataArray [holderCardCnt].underSideFlg = false;
					}

					if (int.Parse (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["not_create"].ToString ()) == 1) {
						holderCardDataArray [holderCardCnt].notCrateFlg = true;
					} else {
						holderCardDataArray [holderCardCnt].notCrateFlg = false;
					}

					holderCardDataArray[holderCardCnt].usID = jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["us_id"].ToString ();

					// Starts equal to the owned count; LoadSetDispHolderCard later subtracts the
					// copies that are in the deck.
					holderCardDataArray [holderCardCnt].holderInCardNum = holderCardDataArray [holderCardCnt].haveCardNum;

					// 所持カードが一枚以上の場合、所持しているIDをForで追加していく
					for (int i = 0; i < jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["ids"].Count; i++) {
						// Every owned copy's ID is kept; AddDeckCard picks
						// ownIDList[deckInCardNum] as the next copy to place.
						holderCardDataArray [holderCardCnt].ownIDList.Add (jsonDataList [pageCnt] ["data"] ["list"] [holderCardCnt] ["ids"] [i].ToString ());
					}
				}
			}
			texHolderCardArray = null;

			// Both branches store the page under the ID from control.GetOffsetPage(limit).
			// LoadSetDispHolderCard reads cardPageDic[nowPageNum], so the two must agree, and
			// Dictionary.Add throws if that page is already cached.
			if (firstPageFlg) {
				// 渡された時点の想定ページID
				cardPageDic.Add (addPageID, holderCardDataArray);

				// 画面切り替え時にページを+1にしておく
				addPageID = addPageID + 1;
				if (maxPageNum < addPageID) {
					addPageID = 1;
				}
			} else {
				cardPageDic.Add (addPageID, holderCardDataArray);
			}

			// True makes the slots play the flip-to-front animation.
			SetDispHolderCard (true);

		} else {
			// Zero total: every slot is hidden, paging collapses to one page with limit 0, and
			// both loading overlays close.
			lblNotFoundCard.SetActive (true);
			for (int holderCnt = 0; holderCnt < HOLDER_CARD_DISP_NUM; holderCnt++) {
				holderCardList [holderCnt].SetActive (false);
			}
			limit = 0;
			maxPageNum = 1;

			btnManager.SetUsedBtn (false);
			PnlLoading.self.LoadEnd ();
			PnlLoadingShort.self.LoadEnd ();

		}
	}


	/// <summary>
	/// 保持カードコンポーネントに格納
	/// </summary>
	/// <param name="turn_flg">Turn flag.</param>
	private void SetDispHolderCard (bool turn_flg)
	{
		// Thin wrapper that runs the display as a coroutine.
		StartCoroutine (LoadSetDispHolderCard (turn_flg));
	}

	private IEnumerator LoadSetDispHolderCard (bool turn_flg)
	{
		// ページに保存してあるデータを選択
		EditDeckCardData[] dispHolderCardDataArray = cardPageDic [nowPageNum];

		// ページ番表示切替
		lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();

		// Walks all eight slots: slots covered by the page data are filled and shown, the rest are
		// hidden.
		for (int holderCnt = 0; holderCnt < HOLDER_CARD_DISP_NUM; holderCnt++) {

			WgtEditDeck_HolderCard cardHolder = holderCardList [holderCnt].GetComponent<WgtEditDeck_HolderCard> ();

			if (holderCnt < dispHolderCardDataArray.Length) {


				// データ初期化
				dispHolderCardDataArray [holderCnt].deckInCardNum = 0;
				dispHolderCardDataArray [holderCnt].holderInCardNum = dispHolderCardDataArray [holderCnt].haveCardNum;

				/* 
					表示済みのカードを比較して、
					 1) デッキのカード,  2) ホルダーカードの順番で比較していいると思う。
				*/

				if (deckCardList.Count != 0) {

					// For each active deck object with the same card ID, the holder takes the
					// deck's owned count and deck count; owning 3 with 2 in the deck leaves
					// holderInCardNum 1. Inactive deck objects are skipped.
					for (int deckCnt = 0; deckCnt < deckCardList.Count; deckCnt++) {
						// デッキカードのコンポーネントを取得
						WgtEditDeck_DeckCard deck_card = deckCardList [deckCnt].GetComponent<WgtEditDeck_DeckCard> ();

						// 同じカードIDの場合
						if (deck_card.gameObject.activeSelf && (dispHolderCardDataArray [holderCnt].cardID == deck_card.cardData.cardID)) {

							// デッキインカードにあるカードの枚数を取得(API持ち枚数 - 使ってるカード枚数)
							dispHolderCardDataArray [holderCnt].haveCardNum = deck_card.cardData.haveCardNum;
							// デッキに追加したカードの所持枚数を保持する
							dispHolderCardDataArray [holderCnt].deckInCardNum = deck_card.cardData.deckInCardNum;
							// 持ってる枚数 - デッキに追加したカードの枚数
							dispHolderCardDataArray [holderCnt].holderInCardNum = dispHolderCardDataArray [holderCnt].haveCardNum - deck_card.cardData.deckInCardNum;
						}
					}
					// ホルダーカードテキストのアップテート
					cardHolder.CardNumTextUpdate ();
				} 

				// ページめくり
				// 表示枚数分カードアタッチ
				if (turn_flg) {
					// Fresh pages flip to the front; cached pages shown through CardPageMove only
					// have their rotation reset.
					cardHolder.SetTurnCard (WgtEditDeck_HolderCard.TURN_TYPE.FLONT);
				} else {
					cardHolder.SetResetRotationCard ();
				}
				// Data is assigned after the turn is set, and the count text is refreshed again
				// afterward.
				cardHolder.SetCardData (dispHolderCardDataArray [holderCnt]);
				cardHolder.CardNumTextUpdate ();
				holderCardList [holderCnt].SetActive (true);

			} else {
				holderCardList [holderCnt].SetActive (false);
			}
		}

		// 表示ソート
		selectCardGrid.Reposition ();

		//デッキのオーバーレイエフェクトを確認・更新
		PnlEditDeckCardDesc editCardDust = GetComponentInChildren<PnlEditDeckCardDesc>();

		// When a PnlEditDeckCardDesc child exists, its SetCard runs; otherwise the lock and the
		// short loading overlay are released here.
		if (editCardDust != null) {
			editCardDust.SetCard();
		} else {
			btnManager.SetUsedBtn (false);
			PnlLoadingShort.self.LoadEnd ();
		}

		// The full-screen loading overlay is closed in either case.
		PnlLoading.self.LoadEnd ();


		// One frame yield; all the work above runs in the first frame.
		yield return null;
	}

	/// <summary>
	/// デッキに追加
	/// </summary>
	/// <param name="holder_cardData"></param>
	public void AddDeckCard (EditDeckCardData holder_cardData)
	{

		// Every add raises the counter and label and updates the cost graph before deciding
		// between merging and creating a deck object.
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CARD_TURN);

		// Counter and label use the same red-above-40 rule as Init.
		deckCardNum++;
		if (40 < deckCardNum) {
			lblDeckCardNum.text = "[ff0000]" + deckCardNum.ToString () + "[-]/40";
		} else {
			lblDeckCardNum.text = deckCardNum.ToString () + "/40";
		}

		// 自動編集ボタン
		if (40 <= deckCardNum) {
			// 自動編集ボタンの機能を解除
			btnAutoDeck.enabled = false;
			// ボタン画像をグレー
			btnAutoDeck.GetComponent<UISprite> ().color = Color.gray;
			// ボタン光をさせない
			btnAutoDeck_bright.SetActive (false);
			// ボタンのラベル色
			lblAutoDeck.color = Color.gray;
		}

		// Costグラフ表示
		CostGraphUpdate (holder_cardData.costNum, 1);

		// If a deck object with the same card ID and at least one own ID exists, the copy is
		// merged into it and no new object is created.
		for (int cnt = 0; cnt < deckCardList.Count; cnt++) {
			WgtEditDeck_DeckCard drag_deckCard = deckCardList [cnt].GetComponent<WgtEditDeck_DeckCard> ();

			// 同じ種類のカードの場合
			if (drag_deckCard.cardData.cardID == holder_cardData.cardID && drag_deckCard.cardData.ownIDList.Count != 0) {

				// Reserves the smallest free index slot for this copy.
				string deckIndex = AddDeckIndex ();
				// The next unused copy is chosen by how many are already in the deck: with 0 in
				// the deck ownIDList[0] is taken, then ownIDList[1], and the increments below keep
				// this in step.
				string ownID = holder_cardData.ownIDList [holder_cardData.deckInCardNum];

				// Both the deck object's data and the holder slot's data are updated, since they
				// are separate objects.
				drag_deckCard.cardData.holderInCardNum--;
				drag_deckCard.cardData.deckInCardNum++;
				drag_deckCard.InitAddSameDeckCardNum (ownID, deckIndex, true);

				holder_cardData.holderInCardNum--;
				holder_cardData.deckInCardNum++;


				//新規追加したカードを選択場所に表示させるための実装
				//その１．グリッドを更新して、位置を定める
				deckCardGrid.Reposition ();
				// The card position is converted into the panel's local space and offset by the
				// local point of corners[2] + corners[0], giving the shift used to scroll to the
				// card.
				Transform panelTransform = scrollDeckCard.panel.cachedTransform;
				Vector3 dragExist = panelTransform.InverseTransformPoint (drag_deckCard.gameObject.transform.position);
				Vector3[] corners = scrollDeckCard.panel.worldCorners;					
				Vector3 center = corners [2] + corners [0];
				Vector3 panelCenter = panelTransform.InverseTransformPoint (center);
				Vector3 newPosCardData = dragExist - panelCenter;

				/* 6枚以上の場合はアライメントする.	*/
				if (deckCardList.Count > 6) {
					/* Positionをスクロール位置して、SpringPanelでスムーズ移動 */
					if (GetDeckCardAlignmentID (drag_deckCard.gameObject) > (6 - 1)) {
						// If the card ranks after the sixth object by name, the panel springs so
						// the card comes into view, shifted 100 units in x with y unchanged;
						// otherwise it springs back to x 0. This only applies with more than 6
						// deck objects.
						Vector3 newPos = panelTransform.localPosition - newPosCardData;
						newPos.x += 100f;
						newPos.y = panelTransform.localPosition.y;
						newPos.z = 0f;
	
						// SpringPanel moves the scroll panel smoothly to newPos with strength 8.
						SpringPanel.Begin (scrollDeckCard.panel.cachedGameObject, newPos, 8f);
					} else {
						Vector3 newPos = Vector3.zero;
						newPos.y = panelTransform.localPosition.y;
						newPos.z = 0f;
						SpringPanel.Begin (scrollDeckCard.panel.cachedGameObject, newPos, 8f);
					}
				}

				// Merged copies stop here, so no separator is added and SetDespDeckCard is not
				// called.
				return;
			}
		}

		// Counts change on the holder data before CreateDeckCardData builds the new deck object
		// from it.
		holder_cardData.deckInCardNum++; 
		holder_cardData.holderInCardNum--;

		// デッキのGrideにInstantiate

		GameObject obj = Instantiate (deckCard) as GameObject;
		// New object is parented under the grid with unit scale, then initialised from the holder
		// data.
		deckCardGrid.AddChild (obj.transform);
		obj.transform.localScale = Vector3.one;
		// CreateDeckCardData is given the holder data with its counts already moved.
		obj.GetComponent<WgtEditDeck_DeckCard> ().CreateDeckCardData (holder_cardData, true);
		deckCardList.Add (obj);

		//新規追加したカードを選択場所に表示させるための実装
		//その１．グリッドを更新して、位置を定める
		deckCardGrid.Reposition ();
		// Same scroll calculation as the merge branch, applied to the new object.
		Transform panelTransform_new = scrollDeckCard.panel.cachedTransform;
			Vector3 dragExist_new = panelTransform_new.InverseTransformPoint (obj.transform.position);
			Vector3[] corners_new = scrollDeckCard.panel.worldCorners;					
			Vector3 center_new = corners_new [2] + corners_new [0];
			Vector3 panelCenter_new = panelTransform_new.InverseTransformPoint (center_new);
			Vector3 newPosCardData_new = dragExist_new - panelCenter_new;

		/* 6枚以上の場合はアライメントする.	*/
		if (deckCardList.Count > 6) {
			/* Positionをスクロール位置して、SpringPanelでスムーズ移動 */
			if (GetDeckCardAlignmentID (obj) > (6 - 1)) {
				// Card ranks after the sixth object: the panel is shifted so it comes into view.
				Vector3 newPos = panelTransform_new.localPosition - newPosCardData_new;
					newPos.x += 100f;
					newPos.y = panelTransform_new.localPosition.y;
					newPos.z = 0f;

				SpringPanel.Begin (scrollDeckCard.panel.cachedGameObject, newPos, 8f);
			} else {
				// Card ranks in the first six: the panel springs back to x 0.
				Vector3 newPos = Vector3.zero;
				newPos.y = panelTransform_new.localPosition.y;
				newPos.z = 0f;
				SpringPanel.Begin (scrollDeckCard.panel.cachedGameObject, newPos, 8f);
			}
		}

		// デッキカードDespを２枚ずつ出す
		SetDespDeckCard (1);
	}


	/// <summary>
	/// デッキカードのアライメント位置を取得する
	/// </summary>
	/// <returns>The deck card alignment I.</returns>
	/// <param name="obj">Object.</param>
	private int GetDeckCardAlignmentID (GameObject obj)
	{
		// Returns how many deck objects have a name that string.Compare ranks before obj's name,
		// that is obj's position in name order; three smaller names give 3.
		int alignmentID = 0;

		for (int alignmentCnt = 0; alignmentCnt < deckCardList.Count; alignmentCnt++) {
			int alignmentName = string.Compare (obj.name, deckCardList [alignmentCnt].name);
			if (0 < alignmentName) {
				alignmentID++;
			}
		}
		return alignmentID;
	}

	/// <summary>
	/// Returns one copy from the deck to the holder: the cost graph drops, the deck object's counts
	/// move back, and RemoveDeckCardData runs on the widget. deckCardNum itself is left to
	/// removeDeckCardNum.
	/// </summary>
	public void AddHolderCard (GameObject deck_card_obj)
	{
		// Sound plays even when the deck is empty and nothing changes.
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.CANCEL);

		// デッキインビューカードリストから消去
		EditDeckCardData drag_deckCardData = deck_card_obj.GetComponent<WgtEditDeck_DeckCard> ().cardData;
		// デッキにカードが存在している場合
		if (0 < deckCardNum) {
			// Costグラフ表示
			CostGraphUpdate (drag_deckCardData.costNum, -1);
			// Counts on the deck object's data move one copy back to the holder.
			drag_deckCardData.deckInCardNum--;
			drag_deckCardData.holderInCardNum++;
			deck_card_obj.GetComponent<WgtEditDeck_DeckCard> ().RemoveDeckCardData ();
			// Only the first visible slot with the same card ID is adjusted; if that card is on
			// another page, only the slot texts are refreshed.
			for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
				WgtEditDeck_HolderCard holder_card = holderCardList [holderCardCnt].GetComponent<WgtEditDeck_HolderCard> ();
				if (drag_deckCardData.cardID == holder_card.cardData.cardID) {
					holder_card.cardData.deckInCardNum--;
					holder_card.cardData.holderInCardNum++;
					break;
				}
			}

		}
		// All slot texts are refreshed, since the counts of any slot may have changed.
		for (int updateCnt = 0; updateCnt < holderCardList.Count; updateCnt++) {
			holderCardList [updateCnt].GetComponent<WgtEditDeck_HolderCard> ().CardNumTextUpdate ();
		}
	}

	public void SetDespDeckCard (int num)
	{
		if (0 > num) {
			if (6 < despCardNum) {
				deckLine [despCardNum].gameObject.SetActive (false);
			}
			despCardNum = despCardNum + num;
		} else {
			despCardNum = despCardNum + num;
			if (7 <= despCardNum) {
				deckLine [despCardNum].gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// 保持カードを消去
	/// </summary>
	/// <param name="card_obj"></param>
	public void RemoveHolderCard (GameObject card_obj)
	{
		// Cards are added only while the deck holds fewer than 60, the size of the index pool
		// AddDeckIndex draws from.
		EditDeckCardData drag_cardData = card_obj.GetComponent<WgtEditDeck_HolderCard> ().cardData;
		if (deckCardNum < 60) {
			AddDeckCard (drag_cardData);

			// ホルダーカードのコンポーネントを見て,残り枚数をRefleshする.
			for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
				// Every slot text is refreshed after the add, since the counts of the dragged card
				// changed.
				holderCardList [holderCardCnt].GetComponent<WgtEditDeck_HolderCard> ().CardNumTextUpdate ();
			}
		}
	}


	/// <summary>
	/// Replaces every reference to the dragged object with its clone, so later lookups find the
	/// object that is actually in the grid.
	/// </summary>
	public void SetDeckCardList (GameObject dragObj, GameObject cloneObj)
	{
		for (int deckCardCnt = 0; deckCardCnt < deckCardList.Count; deckCardCnt++) {
			if (deckCardList [deckCardCnt] == dragObj) {
				deckCardList [deckCardCnt] = cloneObj;
			}
		}
	}

	/// <summary>
	/// Removes only the first matching entry.
	/// </summary>
	public void RemoveDeckCardList (GameObject removeObj)
	{
		deckCardList.Remove (removeObj);
	}

	/// <summary>
	/// Destroys every deck object and nulls the lists and cache. Afterwards Init must run again
	/// before paging or adding, since Init recreates deckIndexList and cardPageDic and LoadCard
	/// recreates deckCardList.
	/// </summary>
	public void DeleteDeckCardList ()
	{
		for (int deckCardCnt = 0; deckCardCnt < deckCardList.Count; deckCardCnt++) {
			Destroy (deckCardList [deckCardCnt]);
		}
		deckCardList.Clear ();
		deckCardList = null;

		deckIndexList.Clear ();
		deckIndexList = null;

		cardPageDic.Clear ();
		cardPageDic = null;

	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<GameObject> GetDeckCardList ()
	{
		return deckCardList;
	}

	/// <summary>
	/// Same replacement as SetDeckCardList, applied to the holder slots.
	/// </summary>
	public void SetHolderCardList (GameObject dragObj, GameObject cloneObj)
	{
		for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
			if (holderCardList [holderCardCnt] == dragObj) {			
				holderCardList [holderCardCnt] = cloneObj;
			}
		}
	}

	/// <summary>
	/// Returns the live slot list.
	/// </summary>
	public List<GameObject> GetHolderCardList ()
	{
		return holderCardList;
	}

	/// <summary>
	/// Only the counter, the label and the auto edit button change here; the cost graph and index
	/// pool are handled by AddHolderCard and RemoveDeckIndex.
	/// </summary>
	public void removeDeckCardNum ()
	{
		deckCardNum--;
		if (40 < deckCardNum) {
			lblDeckCardNum.text = "[ff0000]" + deckCardNum.ToString () + "[-]/40";
		} else {
			lblDeckCardNum.text = deckCardNum.ToString () + "/40";
		}

		// 自動編集ボタン
		if (deckCardNum < 40) {
			// 自動編集ボタンの機能を有効化
			btnAutoDeck.enabled = true;
			// ボタン画像を白
			btnAutoDeck.GetComponent<UISprite> ().color = Color.white;
			// ボタンを光らせる
			btnAutoDeck_bright.SetActive (true);
			// ボタンのラベル色
			lblAutoDeck.color = Color.white;	
		}
	}

	#region ボタンアクション
	/// <summary>
	/// 編集終了ダイアログ
	/// </summary>
	public void OnClickOpenEditOKDialog ()
	{
		// Ignored while another action holds the input lock.
		if (btnManager.GetUsedBtn ()) {
			return;
		}

		// デッキが40枚でない場合警告ダイアログを表示
		if (deckCardNum == 40) {
			// Exactly 40 cards saves at once; fewer or more opens a two-button dialog whose OK
			// also calls EndEditDeck.
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);
			EndEditDeck ();
		} else {
			CommonDialogData dialogData = new CommonDialogData ();
			if (deckCardNum < 40) {
				dialogData.text = "カード枚数が足りていません\n一旦保存しますか？";
			} else {
				dialogData.text = "カード枚数が40枚を超えています\n一旦保存しますか？";
			}
			dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
			dialogData.okCallback = EndEditDeck;

			control.GetCommonDialogManager ().CreateCommonDialog (dialogData);

			// Only the local reference is cleared; the dialog manager was handed the data above.
			dialogData = null;

		}
	}

	private void EndEditDeck ()
	{
		// Input is locked and the loading overlay shown before the save request, so no edit can
		// happen mid-save.
		btnManager.SetUsedBtn (true);

		PnlLoading.self.LoadStart ();

		// Looks up the parent controller again into a local variable that shadows the field.
		PnlEditDeckControl control = GetComponentInParent<PnlEditDeckControl> ();
		control.MakeEditDeck ();
	}

	/// <summary>
	/// 次のページ
	/// </summary>
	public void OnClickNextCardPage ()
	{
		// Does nothing when there is only one page.
		if (maxPageNum != 1) {
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);

			// BTN　ページ切替(推測)
			nowPageNum++;
			// Paging wraps from the last page back to page 1.
			if (maxPageNum < nowPageNum) {
				nowPageNum = 1;
			}

			// 想定ページを算出する(加算)
			offsetID = limit * (nowPageNum - 1);

			// The slide starts first; uncached pages are then requested from the controller with
			// their offset and shown face down until the data arrives, while cached pages are
			// shown at once through CardPageMove.
			ScreenInCard (PAGINATE_TYPE.NEXT);
			if (!cardPageDic.ContainsKey (nowPageNum)) {
				// ページ切り替え
				control.SetOffsetID (offsetID);
				control.GotoPageMove (false);

				// ページ表示切替
				SetCardSurface ();

				// ページ番表示切替
				lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();

			} else {
				StartCoroutine (CardPageMove ());
			}
		}
	}

	/// <summary>
	/// 前のページ
	/// </summary>
	public void OnClickPrevCardPage ()
	{
		// Same one-page guard as the next-page handler.
		if (maxPageNum != 1) {
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);

			// BTN　ページ切替(推測)
			nowPageNum--;
			// Paging wraps from page 1 to the last page.
			if (nowPageNum == 0) {
				nowPageNum = maxPageNum;
			}

			// 想定ページを算出する(減算)
			offsetID = limit * (nowPageNum - 1);

			// Slides in from the left; here the slots are turned face down before the request is
			// sent.
			ScreenInCard (PAGINATE_TYPE.PREV);
			if (!cardPageDic.ContainsKey (nowPageNum)) {

				// ページ表示切替
				SetCardSurface ();
				// ページ切り替え
				control.SetOffsetID (offsetID);
				control.GotoPageMove (false);

				// ページ番表示切替
				lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();
			} else {
				StartCoroutine (CardPageMove ());
			}
		}
	}

	/// <summary>
	/// ページスライド
	/// </summary>
	private IEnumerator CardPageMove ()
	{
		// Fills the slots straight from the cache, then calls SetDispHolderCard(false) to
		// recompute counts against the current deck without a flip.
		EditDeckCardData[] cardDataArray = cardPageDic [nowPageNum];
		for (int cardCnt = 0; cardCnt < HOLDER_CARD_DISP_NUM; cardCnt++) {
			if (cardCnt < cardDataArray.Length) {
				holderCardList [cardCnt].SetActive (true);
				holderCardList [cardCnt].GetComponent<WgtEditDeck_HolderCard> ().SetCardData (cardDataArray [cardCnt]);
			} else {
				holderCardList [cardCnt].SetActive (false);
			}
		}
		// ページ番表示切替
		lblPageNum.text = "Page " + nowPageNum.ToString () + "/" + maxPageNum.ToString ();

		// Button colors follow the page count, as in LoadHolderData.
		if (maxPageNum == 1) {
			// ページ番切り替えボタンの作動をオフ
			SetBtnPageActive (false);
		} else {
			// ページ番切り替えボタンの作動をオン
			SetBtnPageActive (true);
		}

		// Second pass over the same page updates the remaining counts.
		SetDispHolderCard (false);

		yield return null;

	}

	/// <summary>
	/// Direction of a page slide, which sets the side the grid slides in from.
	/// </summary>
	private enum PAGINATE_TYPE
	{
		NEXT,
		PREV
	}


	/// <summary>
	/// Sets the tween to end at the saved grid position and to start 1140 units to the right for
	/// NEXT or left for PREV. The grid is placed at the start before the tween restarts, so no
	/// frame shows it at rest.
	/// </summary>
	private void ScreenInCard (PAGINATE_TYPE type)
	{
		TweenPosition tweenPosSelectCardGrid = selectCardGrid.GetComponent<TweenPosition> ();

		tweenPosSelectCardGrid.to = selectCardGridDefPos;

		float screenX = 0;
		// 表示がWIDTH分出す
		if (type == PAGINATE_TYPE.NEXT) {
			screenX = 1140;
		} else {
			screenX = -1140;
		}
		tweenPosSelectCardGrid.from = new Vector3 (tweenPosSelectCardGrid.to.x + screenX, tweenPosSelectCardGrid.to.y, tweenPosSelectCardGrid.to.z);
		selectCardGrid.transform.localPosition = tweenPosSelectCardGrid.from;

		tweenPosSelectCardGrid.enabled = true;
		tweenPosSelectCardGrid.ResetToBeginning ();

	}

	/// <summary>
	/// 下書き用
	/// カードパネルを押したとき
	/// </summary>
	public void OnPressCardBg ()
	{
		// Swipe detection starts only while input is unlocked; its callbacks are the page
		// handlers.
		if (btnManager.GetUsedBtn ()) {
			return;
		}

		EditDeckFrick.self.StartFrick (OnClickNextCardPage, OnClickPrevCardPage);
	}


	/// <summary>
	/// 下書き用
	/// カードパネルを離したとき
	/// </summary>
	public void OnReleaseCardBg ()
	{
		// Swipe detection stops on release.
		if (btnManager.GetUsedBtn ()) {
			return;
		}

		EditDeckFrick.self.StopFrick ();
	}

	/// <summary>
	/// ページ番切り替えボタンの作動
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	private void SetBtnPageActive (bool active)
	{
		// Only default and hover colors change; the buttons stay clickable.
		if (active) {
			btnNextPage.defaultColor = Color.white;
			btnNextPage.hover = Color.white;
			btnPrevPage.defaultColor = Color.white;
			btnPrevPage.hover = Color.white;
		} else {
			btnNextPage.defaultColor = Color.gray;
			btnNextPage.hover = Color.gray;
			btnPrevPage.defaultColor = Color.gray;
			btnPrevPage.hover = Color.gray;
		}
	}

	#region 編集カードの抽出更新関数
	/// <summary>
	/// Builds the (ownID, index) changes to save. Old {A:1, B:2} and current {A:3, C:2} give (A,3)
	/// because A moved, (C,2) because C is new, and ("0",1) because index 1 is no longer used; B's
	/// index 2 is reused, so no entry is made for it.
	/// </summary>
	public List<ChangedCardData> GetChangeCardList ()
	{
		// 編集があったカードを保持するList
		List<ChangedCardData> changedCardList = new List<ChangedCardData> ();

		// newカードの所持IDを格納するリスト
		bool pushFlag;
		// Flattens every deck object's parallel ownIDList and indexList into one list of current
		// copies.
		List<ChangedCardData> newIndexList = new List<ChangedCardData> ();
		// 新しく入れ替えて保存できるようにする
		for (int cntdeckCardList = 0; cntdeckCardList < deckCardList.Count; cntdeckCardList++) {
			WgtEditDeck_DeckCard drag_deckCard = deckCardList [cntdeckCardList].GetComponent<WgtEditDeck_DeckCard> ();
			for (int newCnt = 0; newCnt < drag_deckCard.cardData.ownIDList.Count; newCnt++) {
				ChangedCardData card = new ChangedCardData ();
				card.ownID = drag_deckCard.cardData.ownIDList [newCnt];
				card.index = drag_deckCard.cardData.indexList [newCnt];
				newIndexList.Add (card);
			}
		}


		// OLDカードとNEWカードを新カードを比較して差分を獲得
		for (int cnt = 0; cnt < newIndexList.Count; cnt++) {
			// A copy counts as added until an old entry with the same own ID is found; a match is
			// reported only if its index differs.
			pushFlag = true;
			for (int oldCnt = 0; oldCnt < oldDeckCardIDList.Count; oldCnt++) {
				if (newIndexList [cnt].ownID == oldDeckCardIDList [oldCnt].ownID) {
					// 存在する
					pushFlag = false;

					if (newIndexList [cnt].index != oldDeckCardIDList [oldCnt].index) {

						ChangedCardData changedCard = new ChangedCardData ();
						changedCard.ownID = newIndexList [cnt].ownID;
						changedCard.index = newIndexList [cnt].index;

						changedCardList.Add (changedCard);
					}
					break;
				}
			}
			// ownIDの中に存在しない場合リストに格納する
			if (pushFlag) { 
				ChangedCardData changedCard = new ChangedCardData ();
				changedCard.ownID = newIndexList [cnt].ownID;
				changedCard.index = newIndexList [cnt].index;

				changedCardList.Add (changedCard);
			}
		}


		// 入れ替えたカードを空で保存できるようにする
		// OLDカードを探索(ID::index) Newになかったら保存
		for (int oldCnt = 0; oldCnt < oldDeckCardIDList.Count; oldCnt++) {
			// Old entries are matched by index, not own ID, so a freed index yields an entry with
			// own ID "0".
			pushFlag = true;
			for (int newCnt = 0; newCnt < newIndexList.Count; newCnt++) {
				if (newIndexList [newCnt].index == oldDeckCardIDList [oldCnt].index) {
					pushFlag = false;
					break;
				}
			}
			// ownIDの中に存在しない場合リストに格納する
			if (pushFlag) { 
				ChangedCardData changedCard = new ChangedCardData ();
				changedCard.ownID = "0";
				changedCard.index = oldDeckCardIDList [oldCnt].index;

				changedCardList.Add (changedCard);
			}
		}

		// Collects own IDs from inactive deck objects only; an error dialog opens for each
		// duplicate pair, but the list is still returned.
		List<string> allDelCard = new List<string> ();
		// 全てのカードを数える。
		for (int deckCardCnt = 0; deckCardCnt < deckCardList.Count; deckCardCnt++) {
			WgtEditDeck_DeckCard drag_deckCard = deckCardList [deckCardCnt].GetComponent<WgtEditDeck_DeckCard> ();
			// 邪魔なカードを除去した場合
			if (!drag_deckCard.gameObject.activeSelf) {
				allDelCard.AddRange (drag_deckCard.cardData.ownIDList);
			}

		}
		// Pairwise check; the inner loop starts at ownCnt and skips the identical position.
		for (int ownCnt = 0; ownCnt < allDelCard.Count; ownCnt++) {
			for (int otherCnt = ownCnt; otherCnt < allDelCard.Count; otherCnt++) {
				if (ownCnt != otherCnt) {
					if (allDelCard [ownCnt] == allDelCard [otherCnt]) {
						CommonDialogData commonDialogData = new CommonDialogData ();

						commonDialogData.title = "エラーダイアログ";
						commonDialogData.text = "同じIDを持ったカードがありました";

						dialogManager.CreateCommonDialog (commonDialogData);
					}
				}
			}
		}

		// Inactive deck objects with rareNum 104 and more than one own ID also raise an error
		// dialog.
		for (int checkCnt = 0; checkCnt < deckCardList.Count; checkCnt++) {
			// デッキカードのコンポーネントを見て,残り枚数をRefleshする.
			WgtEditDeck_DeckCard drag_deckCard = deckCardList [checkCnt].GetComponent<WgtEditDeck_DeckCard> ();

			// アクティブではなく、ゲームチェンジャーで二枚以上あるものはエラーを出す
			if (!drag_deckCard.gameObject.activeSelf 
			    && drag_deckCard.cardData.rareNum == 104
			    && drag_deckCard.cardData.ownIDList.Count > 1) {
				CommonDialogData commonDialogData = new CommonDialogData ();

				commonDialogData.title = "エラーダイアログ";
				commonDialogData.text = "ゲームチェンジャーの同じカードが二枚以上あります";

				dialogManager.CreateCommonDialog (commonDialogData);
			}

		}

		// Return value may be empty; OnClickHome treats empty as unchanged.
		return changedCardList;		
	}

	/// <summary>
	/// デッキインデックス追加
	/// </summary>
	public string AddDeckIndex ()
	{
		// Scans for the smallest index from 0 to 59 not in deckIndexList, reserves it and returns
		// it as a string; with {0, 1, 3} taken it returns "2". It returns null once all 60 are
		// taken.
		for (int cnt = 0; cnt < DECK_CARD_DISP_NUM * 10; cnt++) {
			bool otherFlag = false;

			for (int childCnt = 0; childCnt < deckIndexList.Count; childCnt++) {
				if (cnt == deckIndexList [childCnt]) {
					otherFlag = true;
					break;
				}
			}

			// A free index is claimed at once, so two calls in a row never return the same value.
			if (deckIndexList.Count == 0 || !otherFlag) {
				deckIndexList.Add (cnt);

				// Logs each index handed out.
				Debug.Log ("<color=green>sendID:" + cnt + "</color>");

				return cnt.ToString ();
			}
		}
		return null;
	}

	/// <summary>
	/// デッキインデックス場所除去
	/// </summary>
	/// <param name="list_id">Deck index.</param>
	public void RemoveDeckIndex (int list_id)
	{
		// Frees one reserved index so AddDeckIndex can hand it out again; only the first
		// occurrence is removed.
		deckIndexList.Remove (list_id);
	}

	/// <summary>
	/// addNum is +1 or -1 per copy. The cost is clamped to bucket 8, then every label and the
	/// maximum are recomputed.
	/// </summary>
	public void CostGraphUpdate (int costNum, float addNum)
	{
		// The old maximum decides below whether all bars or only this bucket's bar must be
		// retweened.
		float costBefore = costCardNumMax;

		if (8 < costNum) {
			costNum = 8;
		}
		costCardNum [costNum] = costCardNum [costNum] + addNum;


		costCardNumMax = 0f;
		for (int costCnt = 0; costCnt < 9; costCnt++) {

			if (costCardNumMax < costCardNum [costCnt]) {
				costCardNumMax = costCardNum [costCnt];
			}

			lblCostCardNum [costCnt].text = costCardNum [costCnt].ToString ();
		}

		// When the maximum changes, the reference moves one step toward it, never below 5, and
		// every bar retweens from its current height. Since counts change by one per call this
		// keeps it at the larger of 5 and the maximum; a maximum going from 7 to 8 makes it 8 and
		// every bar is rescaled by count / 8.
		if (costCardNumMax != costBefore) {
			// グラフ算出
			if (costCardNumReference < costCardNumMax) {
				costCardNumReference++;
			} 

			if (costCardNumMax < costCardNumReference) {
				costCardNumReference--;
				if (costCardNumReference < COST_NUM_REFERENCE) {
					costCardNumReference = COST_NUM_REFERENCE;
				}
			}

			// Vector初期化
			for (int barCnt = 0; barCnt < 9; barCnt++) {
				costBar [barCnt].from = costBar [barCnt].transform.localScale;
				// An empty deck flattens every bar.
				if (costCardNumMax == 0) {
					costBar [barCnt].to = new Vector3 (1f, 0f, 1f);
				} else {
					costBar [barCnt].to = new Vector3 (1f, costCardNum [barCnt] / costCardNumReference, 1f);
				}

				costBar [barCnt].enabled = true;
				costBar [barCnt].ResetToBeginning ();
			}
		} else {
			// Same maximum: only the touched bucket's bar retweens, against the unchanged
			// reference.
			costBar [costNum].from = costBar [costNum].transform.localScale;
			if (costCardNumMax == 0) {
				costBar [costNum].to = new Vector3 (1f, 0f, 1f);
			} else {
				costBar [costNum].to = new Vector3 (1f, costCardNum [costNum] / costCardNumReference, 1f);
			}

			costBar [costNum].enabled = true;
			costBar [costNum].ResetToBeginning ();

		}


	}
	#endregion

	#region デッキ名編集ダイアログ
	public void OnClickOpenDeckNameDialog ()
	{
		// Unity's bool operator makes !btnManager true when the manager is missing or destroyed.
		if (!btnManager || btnManager.GetUsedBtn ()) {
			return;
		}

		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN);
		// The lock stays set while the name dialog is open; SetDeckName is registered as its OK
		// callback.
		btnManager.SetUsedBtn (true);

		if (PnlIpnutDeckNameDialog.self) {
			PnlIpnutDeckNameDialog.self.SetOkBtn (SetDeckName);
			PnlIpnutDeckNameDialog.self.OpenUserNameChange (lblDeckName.text);
		}


	}

	/// <summary>
	/// デッキ名を設定する
	/// </summary>
	public void SetDeckName (string name)
	{
		// The label is replaced only when the name differs.
		if (lblDeckName.text != name) {
			lblDeckName.text = name;
		}
	}
		
	#endregion

	#region スリーブ作成ボタンを押したとき
	public void OnClickOpenSleeveDialog ()
	{
		if (!btnManager || btnManager.GetUsedBtn ()) {
			return;
		}
		// Only a sound plays after the lock check.
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.NOT_PUSH);

		
	}
	#endregion

	#region フィルターダイアログ
	public void OnClickOpenFilterDialog ()
	{
		if (!btnManager || btnManager.GetUsedBtn ()) {
			return;
		}
		// The lock is set before the filter dialog opens.
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN);
		btnManager.SetUsedBtn (true);
		pnlFilterDialog.GetComponent<PnlEditDeckFilter> ().OpenFilterDialog ();
	}
	#endregion

	#region 表示状態変更
	public void OnClickChangeViewMode ()
	{
		if (!btnManager || btnManager.GetUsedBtn ()) {
			return;
		}
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);

		btnManager.SetUsedBtn (true);

		// Mode 0 switches to 1 and the other way round, swapping which button is in front. The
		// slots are then turned face down and the controller reloads the holder cards.
		if (control.GetViewMode () == 0) {

			StartCoroutine (ChangeAllCardViewBtn (btnViewAllCard, sprAllCardBtn));
			StartCoroutine (ChangeHaveCardViewBtn (btnViewHaveCard, sprHaveCardBtn));

			control.SetViewMode (1);
		} else {

			StartCoroutine (ChangeAllCardViewBtn (btnViewHaveCard, sprHaveCardBtn));
			StartCoroutine (ChangeHaveCardViewBtn (btnViewAllCard, sprAllCardBtn));

			control.SetViewMode (0);
		}

		SetCardSurface ();
		control.InitEditDeckCard (true, false);

	}

	/// <summary>
	/// Moves obj along x = 65 * cos(angle), starting at -30 degrees and adding 20 per frame while
	/// below 160: 10 frames ending near x = -56. y stays 0; the sprite turns white and sits at
	/// depth 7.
	/// </summary>
	private IEnumerator ChangeAllCardViewBtn (GameObject obj, UISprite sprBtn)
	{
		float circularX = 0;

		float circularVol = -30f;
		float posX = 0f;

		sprBtn.color = Color.white;

		while (circularVol < 160f) {
			if (circularVol <= 90f) {
				sprBtn.depth = 7;
			}

			float radian = Mathf.PI / 180 * circularVol;
			posX = Mathf.Cos (radian) * 65;

			circularVol = circularVol + 20f;

			obj.transform.localPosition = new Vector3 (posX, circularX, 0f);
			yield return null;
		}
	}

	/// <summary>
	/// Same motion from 150 to 330 degrees, also 10 frames, ending near x = +56, with the sprite
	/// gray at depth 6, so the pair of buttons swaps sides.
	/// </summary>
	private IEnumerator ChangeHaveCardViewBtn (GameObject obj, UISprite sprBtn)
	{
		float circularX = 0;

		float circularVol = 150f;
		float posX = 0f;

		sprBtn.color = Color.gray;

		while (circularVol < 340f) {
			if (circularVol <= 180f) {
				sprBtn.depth = 6;
			}

			float radian = Mathf.PI / 180 * circularVol;
			posX = Mathf.Cos (radian) * 65;

			circularVol = circularVol + 20f;

			obj.transform.localPosition = new Vector3 (posX, circularX, 0f);
			yield return null;
		}
	}
		
	#endregion


	#region ボタン再表示
	/// <summary>
	/// Tween-finished callback that releases the input lock.
	/// </summary>
	public void OnFinishedTweenDialog ()
	{
		// ボタン再表示
		btnManager.SetUsedBtn (false);
	}
	#endregion


	#region オプションダイアログ
	public void OnClickOpenOptionDialog ()
	{
		// Registers OnClickCloseOptionDialog by name for the back button, then locks input and
		// plays the open tween.
		if (btnManager) {

			if (btnManager.GetUsedBtn ()) {
				return;
			}
			// バックボタン処理
			AndroidBackButtonMgr.self.Push (this, "OnClickCloseOptionDialog");
			
			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_OPEN);
			btnManager.SetUsedBtn (true);

			tweenOptionDialog.gameObject.SetActive (true);

			tweenOptionDialog.enabled = true;
			tweenOptionDialog.ResetToBeginning ();


		}
	}

	public void OnClickCloseOptionDialog ()
	{
		// Close proceeds only once the lock has been released, for example by
		// OnFinishedTweenDialog; it pops the back-button entry first.
		if (btnManager) {

			if (btnManager.GetUsedBtn ()) {
				return;
			}

			AndroidBackButtonMgr.self.Pop ();

			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.WINDOW_CLOSE);

			tweenOptionDialog.gameObject.SetActive (false);
		}
	}
	#endregion



	#region 自動編集
	/// <summary>
	/// 自動編集
	/// </summary>
	public void OnClickCreateAutoDeck ()
	{
		// Locks input and opens an auto edit dialog. At 40 or more cards it is a one-button
		// notice; otherwise OK calls control.MakeAutoDeck.
		if (btnManager) {
			if (btnManager.GetUsedBtn ()) {
				return;
			}

			SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);

			btnManager.SetUsedBtn (true);

			CommonDialogData commonData = new CommonDialogData ();

			commonData.title = "自動編集";
			commonData.colorType = CommonDialogData.COLOR_TYPE.BLUE;

			// デッキのカードが40枚以上	
			if (40 <= deckCardNum) {
				commonData.text = "カードの空き枠がありません。";

				commonData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
			} else {
				commonData.text = "デッキの空き枠を\n";
				commonData.text += "自動で編集します。";

				commonData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
				commonData.okCallback = control.MakeAutoDeck;
			}

			// Canvasに生成
			dialogManager.CreateCommonDialog (commonData);
		}
	}

	/// <summary>
	/// 自動編集データ表示
	/// </summary>
	public void InitAutoDeck (JsonData holder_jsonData)
	{
		// Starts the coroutine that places the cards chosen by the auto edit.
		StartCoroutine (LoadAutoDeck (holder_jsonData));
	}

	/// <summary>
	/// Each entry of data is one card. It raises the counter, then either merges into a deck object
	/// with the same card ID or creates a new one. Textures for new objects load only after every
	/// object exists; then the lock and the short loading overlay are released.
	/// </summary>
	private IEnumerator LoadAutoDeck (JsonData holder_jsonData)
	{
		List<WgtEditDeck_DeckCard> autoCardList = new List<WgtEditDeck_DeckCard> ();

		for (int cnt = 0; cnt < holder_jsonData ["data"].Count; cnt++) {
			EditDeckCardData autoCardData = new EditDeckCardData ();
			autoCardData.cardID = holder_jsonData ["data"] [cnt] ["id"].ToString ();

			// デッキのカード総数
			deckCardNum++;
			// Same red-above-40 label and greying rule as AddDeckCard, applied per card.
			if (40 < deckCardNum) {
				lblDeckCardNum.text = "[ff0000]" + deckCardNum.ToString () + "[-]/40";
			} else {
				lblDeckCardNum.text = deckCardNum.ToString () + "/40";
			}
			// 自動編集ボタン
			if (40 <= deckCardNum) {
				// 自動編集ボタンの機能を解除
				btnAutoDeck.enabled = false;
				// ボタン画像をグレー
				btnAutoDeck.GetComponent<UISprite> ().color = Color.gray;
				// ボタン光をさせない
				btnAutoDeck_bright.SetActive (false);
				// ボタンのラベル色
				lblAutoDeck.color = Color.gray;
			}

			// 同じカードかどうか
			bool sameFlg = false;
			for (int deckCardCnt = 0; deckCardCnt < deckCardList.Count; deckCardCnt++) {
				WgtEditDeck_DeckCard cardData = deckCardList [deckCardCnt].GetComponent<WgtEditDeck_DeckCard> ();
				EditDeckCardData deckCardData = cardData.cardData;
				if (autoCardData.cardID == deckCardData.cardID) {
					sameFlg = true;

					string ownID = holder_jsonData ["data"] [cnt] ["own_id"].ToString ();
					// Each merged copy reserves its own index slot.
					string index = AddDeckIndex ();

					deckCardData.holderInCardNum--;
					deckCardData.deckInCardNum++;
					cardData.InitAddSameDeckCardNum (ownID, index, false);

					// Cost グラフUpdate
					CostGraphUpdate (deckCardData.costNum, 1);

					// ホルダーカードのコンポーネントを見て,残り枚数をRefleshする.
					for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
						// Visible holder slots with the same card ID lose one copy from their
						// remaining count.
						WgtEditDeck_HolderCard holder_card = holderCardList [holderCardCnt].GetComponent<WgtEditDeck_HolderCard> ();
						if (holder_card.cardData.cardID == autoCardData.cardID) {
							holder_card.cardData.deckInCardNum++;
							holder_card.cardData.holderInCardNum--;
							holder_card.CardNumTextUpdate ();
						}
					}

					break;
				}
			}

			// データ追加
			if (!sameFlg) {

				// ホルダーカードのコンポーネントを見て,残り枚数をRefleshする.
				for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
					// Holder slots are adjusted in this branch too, before the new deck object is
					// built.
					WgtEditDeck_HolderCard holder_card = holderCardList [holderCardCnt].GetComponent<WgtEditDeck_HolderCard> ();
					if (holder_card.cardData.cardID == autoCardData.cardID) {
						holder_card.cardData.deckInCardNum++;
						holder_card.cardData.holderInCardNum--;
						holder_card.CardNumTextUpdate ();
					}
				}


				autoCardData.cardName = holder_jsonData ["data"] [cnt] ["name"].ToString ();
				autoCardData.rareNum = int.Parse (holder_jsonData ["data"] [cnt] ["rare_id"].ToString ());
				autoCardData.costNum = int.Parse (holder_jsonData ["data"] [cnt] ["cost"].ToString ());
				autoCardData.subject = int.Parse (holder_jsonData ["data"] [cnt] ["subject_id"].ToString ());
				autoCardData.ownIDList.Add (holder_jsonData ["data"] [cnt] ["own_id"].ToString ());
				autoCardData.deckInCardNum = 1;

				autoCardData.dustNum = int.Parse (holder_jsonData ["data"] [cnt] ["dcard_num"].ToString ());
				autoCardData.createBitNum = int.Parse (holder_jsonData ["data"] [cnt] ["create_num"].ToString ());
				autoCardData.dustBitNum = int.Parse (holder_jsonData ["data"] [cnt] ["kona_num"].ToString ());
				autoCardData.useOtherDeckCardNum = int.Parse (holder_jsonData ["data"] [cnt] ["dcard_deck_num"].ToString ());
				if (holder_jsonData ["data"] [cnt] ["voice"] == null) {
					autoCardData.voiceName = "-";
				} else {
					autoCardData.voiceName = holder_jsonData ["data"] [cnt] ["voice"].ToString ();
				}
				autoCardData.ver = holder_jsonData ["data"] [cnt] ["ver"].ToString ();

				if (holder_jsonData ["data"] [cnt].Contains ("keyword_txt") && holder_jsonData ["data"] [cnt] ["keyword_txt"] != null) {
					autoCardData.keywordText = holder_jsonData ["data"] [cnt] ["keyword_txt"].ToString ();
				}

				if (int.Parse (holder_jsonData ["data"] [cnt] ["under_side_flag"].ToString ()) == 1) {
					autoCardData.underSideFlg = true;
				} else {
					autoCardData.underSideFlg = false;
				}

				autoCardData.usID = holder_jsonData ["data"] [cnt] ["us_id"].ToString ();

				if (int.Parse (holder_jsonData ["data"] [cnt] ["not_create"].ToString ()) == 1) {
					autoCardData.notCrateFlg = true;
				} else {
					autoCardData.notCrateFlg = false;
				}

				autoCardData.haveCardNum = int.Parse (holder_jsonData ["data"] [cnt] ["card_num"].ToString ());
				autoCardData.holderInCardNum = autoCardData.haveCardNum;

				autoCardData.cardType = EditDeckCardData.CARD_TYPE.HOLDER;

				// Cost グラフUpdate
				CostGraphUpdate (autoCardData.costNum, 1);

				// New deck object is created without a texture and remembered in autoCardList for
				// the texture pass.
				GameObject obj = Instantiate (deckCard) as GameObject;
				deckCardGrid.AddChild (obj.transform);
				obj.transform.localScale = Vector3.one;
				obj.GetComponent<WgtEditDeck_DeckCard> ().CreateDeckCardData (autoCardData, false);
				deckCardList.Add (obj);

				autoCardList.Add (obj.GetComponent<WgtEditDeck_DeckCard> ());

				deckCardGrid.Reposition ();

				// Same separator rule as SetDespDeckCard(1), inlined.
				despCardNum++;
				if (7 <= despCardNum) {
					deckLine [despCardNum].gameObject.SetActive (true);
				}
			}
		}

		// Each load is awaited in turn, so texture i in this list belongs to autoCardList[i].
		List<Texture> texCardList = new List<Texture> ();

		for (int addDeckCard = 0; addDeckCard < autoCardList.Count; addDeckCard++) {
			EditDeckCardData cardData = autoCardList [addDeckCard].cardData;

			//カード画像を、インターネットから取得
			string assetName = cardData.cardID;
			yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
				AssetBundleNameConverter.GetAssetName(
					assetName, 
					AssetBundleNameConverter.ASSETTYPE.CARD,
					AssetBundleNameConverter.SIZE.S,   
					AssetBundleNameConverter.PLACE.DECK),
				(Texture texture) => {
					//Done. It returns a downloaded texture.
					texCardList.Add (texture);
				}
			);
		}

		// Textures are applied in the same order they were loaded.
		for (int addDeckCard = 0; addDeckCard < autoCardList.Count; addDeckCard++) {
			autoCardList [addDeckCard].SetEditDeckCardTex (texCardList [addDeckCard]);
		}

		texCardList.Clear ();
		texCardList = null;

		// Releases the lock taken in OnClickCreateAutoDeck.
		btnManager.SetUsedBtn (false);

		PnlLoadingShort.self.LoadEnd ();
	}
	#endregion

	#region ホームに戻る
	public void OnClickHome ()
	{
		if (!btnManager || btnManager.GetUsedBtn ()) {
			return;
		}
		SoundManager.Instance.PlaySE (SoundConfig.SE_Type.OK);

		// GetChangeCardList can also open error dialogs. Any change asks for confirmation before
		// returning to MyPage; without changes it leaves at once with 0.2 passed to LoadPage.
		if (0 < GetChangeCardList ().Count) {
			CommonDialogData commonData = new CommonDialogData ();
			commonData.title = "確認";
			commonData.text = "デッキの内容が変更されています。\nデッキ選択に戻りますか？";
			commonData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.TWO;
			commonData.okCallback = CB_GotoMypage;
			control.GetCommonDialogManager ().CreateCommonDialog (commonData);

			commonData = null;
		} else {
			PageManager.LoadPage (PageManager.Pages.MyPage, 0.2f);
		}
	}
	// メニューへ戻る用のコールバック
	private void CB_GotoMypage ()
	{
		// OK callback of the confirmation dialog.
		PageManager.LoadPage (PageManager.Pages.MyPage, 0.2f);
	}
	#endregion

	#endregion

	#region 表示追加処理

	/// <summary>
	/// Cards.
	/// スリーブを考慮して裏面に設定
	/// </summary>
	public void SetCardSurface ()
	{
		// Shows all eight slots face down and hides the not-found label while a page is being
		// fetched.
		lblNotFoundCard.SetActive (false);
		for (int holderCardCnt = 0; holderCardCnt < holderCardList.Count; holderCardCnt++) {
			holderCardList [holderCardCnt].SetActive (true);
			holderCardList [holderCardCnt].GetComponent<WgtEditDeck_HolderCard> ().SetTurnCard (WgtEditDeck_HolderCard.TURN_TYPE.REVERSE);
		}
	}

	/// <summary>
	/// 現在ページのオフセットIDを設定する
	/// </summary>
	public void SetEditDeckOffsetID ()
	{
		// Sends the current page's offset to the controller; page 2 with limit 8 sends 8.
		offsetID = limit * (nowPageNum - 1);
		control.SetOffsetID (offsetID);
	}
	#endregion

	#region カードデータ更新

	/// <summary>
	/// カードデータ更新
	/// </summary>
	public void DragCardUpdate (GameObject drag_obj)
	{
		// Starts polling for the release of a dragged card.
		StartCoroutine (Cor_DragCardUpdate (drag_obj));
	}

	/// <summary>
	/// カードデータ更新
	/// </summary>
	private IEnumerator Cor_DragCardUpdate (GameObject drag_obj)
	{
		// Checks every frame; when mouse button 0 is up, OnRelaseCard runs on whichever card
		// widget the object has. The coroutine also ends once the object is destroyed, which Unity
		// reports as null.
		while (true) {
			if (Input.GetMouseButton (0) == false) {
				if (drag_obj != null) {
					if (drag_obj.GetComponent<WgtEditDeck_HolderCard> ()) {
						drag_obj.GetComponent<WgtEditDeck_HolderCard> ().OnRelaseCard ();
					}

					if (drag_obj.GetComponent<WgtEditDeck_DeckCard> ()) {
						drag_obj.GetComponent<WgtEditDeck_DeckCard> ().OnRelaseCard ();
					}
				}
				yield break;
			}
			if (drag_obj == null) {
				yield break;
			}
			yield return null;
		}
	}
	#endregion


	/// <summary>
	/// Current page count as computed from the latest holder response.
	/// </summary>
	public int GetMaxPageNum ()
	{
		return this.maxPageNum;
	}
}
