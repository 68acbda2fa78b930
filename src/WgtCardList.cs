/*
 * Shows a paged grid of craft cards in the deck editor. Awake clones sixteen card widgets into the
 * grid. InitCraftCard takes JSON pages from the parent control, and LoadCraftCardData parses them,
 * downloads one texture per card in turn, caches each page's CraftCardData array in cardPageDic
 * keyed by page number, and reveals the current page. The next and previous handlers wrap the page
 * number and slide the grid in. They then either replay a cached page through CardPageMove, or
 * flip the cards face down, evict a page when four are cached and ask the control to fetch by
 * offset. The btnManager lock blocks input while a load or animation runs, and each path releases
 * it at its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class WgtCardList : MonoBehaviour
{
	//	画面移動のタイプ
	enum PAGINATE_TYPE
	{
		/// <summary>
		/// Picks the side ScreenInCard slides the grid in from: NEXT starts it at +x, PREV at -x.
		/// </summary>
		NEXT,	//	次のページに進む
		PREV,	//	前のページに戻る
	};

	//	Object設定
	[SerializeField]
	GameObject craftCard;						//	クラフトカード
	[SerializeField]
	UIGrid craftCardGrid;						//	クラフトカードの管理Grid
	[SerializeField]
	PnlCraftCardDesc craftCardDesc;				//	クラフトカードの詳細ダイアログ
	[SerializeField]
	GameObject pnlFilterDialog;					//	フィルターダイアログ
	[SerializeField]
	UIButton btnNextPage;						//	次のページボタン
	[SerializeField]
	UIButton btnPrevPage;						//	前のページボタン
	[SerializeField]
	UILabel lblPageNum;							//	現在のページ数を表示ラベル
	[SerializeField]
	GameObject lblNotFoundCard;					//	カードが見つからない旨表示ラベル
	[SerializeField]
	GameObject btnViewHaveCard;					//	所持カードを表示ボタン
	[SerializeField]
	GameObject btnViewAllCard;					//	全カードを表示ボタン
	/// <summary>
	/// Taken from the two view-mode buttons in Awake. The toggle coroutines recolour these sprites
	/// and change their depth.
	/// </summary>
	UISprite sprHaveCardBtn;					//	所持カードを表示ボタンのスプライト
	UISprite sprAllCardBtn;						//	全カードを表示ボタンのスプライト

	PnlEditDeckControl control;					//	EditDeckのイベント管理
	BtnManager btnManager;						//	ボタンを管理するスクリプト
	SoundManager soundManager;					//	サウンドを管理するスクリプト
	/// <summary>
	/// Holds the most recently fetched sound effect clip and is reused by every handler that plays
	/// one.
	/// </summary>
	AudioClip seClip;

	//	データ
	const int DECK_SET_LIMIT = 16;				//	1ページに表示するカード枠の数
	/// <summary>
	/// Runs from 1 to maxPageNum once a load has happened. The next and previous handlers wrap it
	/// around at both ends.
	/// </summary>
	int nowPageNum = 0;							//	現在表示しているカードページ
	int maxPageNum = 0;							//	カードページの最大数
	/// <summary>
	/// Overwritten for each page parsed, so after a load it holds the list size of the last entry
	/// in dataList. GetDispCardNum reports this value.
	/// </summary>
	int dispNum = 0;							//	使用しているカードの枚数
	/// <summary>
	/// Cards per page. It comes from the server's limit when present and otherwise falls back to
	/// 16. It drives the page count and the offset sent to the control.
	/// </summary>
	int displimit = 0;							//	1ページ当たりの最大カード表示数
	int allCount = 0;							//	カードの総数
	/// <summary>
	/// Index of the current page's first card in the server list, equal to displimit * (page - 1).
	/// For example, limit 16 on page 3 gives 32.
	/// </summary>
	int offsetID = 0;							//	通信で取得した一覧の始まり

	List<GameObject> craftCardObjList = new List<GameObject>();					//	制作するカードの一覧
	/// <summary>
	/// Cache of parsed pages, capped at four by the eviction in the next and previous handlers.
	/// Adding a page that is already cached throws, so stale pages are cleared on first-page and
	/// lost-card loads.
	/// </summary>
	Dictionary<int, CraftCardData[]> cardPageDic = new Dictionary<int, CraftCardData[]>();		//	キーページ数/各ページごとの表示しているカード



	private void Awake()
	{
		// Creates sixteen widgets, which is DECK_SET_LIMIT. The loops elsewhere that use a literal
		// 16 index this list and rely on that count.
		for (int i = 0; i < 16; i++)
		{
			GameObject obj = GameObject.Instantiate(craftCard);
			craftCardGrid.AddChild(obj.transform);
			obj.transform.localScale = Vector3.one;
			craftCardObjList.Add(obj);
			obj = null;
		}

		// PnlEditDeckControl must sit in a parent. The sound and button managers come from it, so
		// Awake cannot finish without it.
		control = GetComponentInParent<PnlEditDeckControl>();
		soundManager = control.GetSoundManager();
		btnManager = control.GetBtnManager();
		sprHaveCardBtn = btnViewHaveCard.GetComponent<UISprite>();
		sprAllCardBtn = btnViewAllCard.GetComponent<UISprite>();
	}
	void Start()
	{

	}
	void OnDestroy()
	{

		control = null;
		soundManager = null;
		btnManager = null;
		seClip = null;
	}
	/*カードリストを表示するための処理*/
	public void InitCraftCard(List<JsonData> dataList, bool firstPageFlg, bool lostCardFlg)
	{
		// A first-page load restarts at page 1 with offset 0 and an empty cache. A lost-card load
		// only empties the cache and keeps the current page.
		if (firstPageFlg)
		{
			offsetID = 0;
			nowPageNum = 1;
			cardPageDic.Clear();
		}

		if (lostCardFlg)
		{
			cardPageDic.Clear();
		}

		// An empty list shows the not-found label, hides every widget, forces one page and unlocks
		// input. With maxPageNum 1, the next and previous handlers then do nothing.
		if (dataList.Count != 0)
		{
			StartCoroutine(LoadCraftCardData(dataList, firstPageFlg));
		}

		else
		{
			lblNotFoundCard.SetActive(true);
			maxPageNum = 1;
			lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();
			for (int i = 0; i < 16; i++)
			{
				craftCardObjList[i].SetActive(false);
			}
			//	ボタン操作を可能にする
			btnManager.SetUsedBtn(false);
			PnlLoadingShort.self.LoadEnd();
		}
	}
	//	カードリストを作成する処理
	private IEnumerator LoadCraftCardData(List<JsonData> dataList, bool firstPageFlg)
	{
		// Only the first entry's data supplies all_count and the list check. A missing all_count
		// counts as zero cards.
		DownLoadManager.ResetDic();

        if (((IDictionary)dataList[0]["data"]).Contains("all_count"))
        {
            allCount = int.Parse(dataList[0]["data"]["all_count"].ToString());
        }
        else
        {
            allCount = 0;
        }

        // A nonzero total with no list means the current page has no cards. Its cache entry is
        // dropped and the lock is released first, because OnClickPrevPage acts only when unlocked
        // and more than one page exists.
        if (allCount != 0 && !((IDictionary)dataList[0]["data"]).Contains("list"))
        {
            if (cardPageDic.ContainsKey(nowPageNum))
            {
                cardPageDic.Remove(nowPageNum);
            }
            //  ボタン操作を可能にする
            btnManager.SetUsedBtn(false);
            OnClickPrevPage();
            yield break;
        }

        if (allCount != 0)
        {
            // The server limit replaces the per-page count only when it is present; otherwise the
            // value from the previous load is kept, or the slot count if none was loaded yet.
            if (((IDictionary)dataList[0]["data"]).Contains("limit"))
            {
                displimit = int.Parse(dataList[0]["data"]["limit"].ToString());
            }
            else if (displimit == 0)
            {
                displimit = DECK_SET_LIMIT;
            }
        }
        else
        {
            // With no cards, the page size falls back to the slot count.
            displimit = DECK_SET_LIMIT;
        }

        if (allCount == 0)
        {
            lblNotFoundCard.SetActive(true);
            maxPageNum = 1;
            int i = 0;
            while (i < DECK_SET_LIMIT)
            {
                craftCardObjList[i].SetActive(false);
                i++;
            }
        }
        else
        {
            lblNotFoundCard.SetActive(false);
            // Rounds up: 35 cards at limit 16 gives 35 / 16 = 2, plus 1 for the remainder 3, so 3
            // pages. Five cards gives 0 + 1 = 1 page.
            maxPageNum = allCount / displimit;
            if (allCount % displimit != 0)
            {
                maxPageNum++;
                if (maxPageNum == 0)
                {
                    maxPageNum = 1;
                }
            }
            lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();
            // Only greys or whitens the buttons. The page handlers themselves refuse to move when
            // maxPageNum is 1.
            if (maxPageNum == 1)
            {
                SetBtnPageActive(false);
            }
            else
            {
                SetBtnPageActive(true);
            }
            {
                //  画面に出ているカードの表示を消す
                int cardCnt = 0;
                // Hides slots beyond the first entry's card count. dispNum is re-read from that
                // list on every pass.
                while (cardCnt < DECK_SET_LIMIT)
                {
                    dispNum = dataList[0]["data"]["list"].Count;
                    if (cardCnt >= dispNum)
                    {
                        craftCardObjList[cardCnt].SetActive(false);
                    }
                    cardCnt++;
                }
            }
            //  ページ数を指定して保存
            int addPageID = nowPageNum;
            // Without firstPageFlg, each entry is stored under nowPageNum. With it, entries go to
            // consecutive pages wrapping after maxPageNum: with max 5 and page 5, two entries land
            // on pages 5 and 1.
            int i = 0;
            while (i < dataList.Count)
            {
                //  通信で取得した数
                dispNum = dataList[i]["data"]["list"].Count;
                List<Texture> texList = new List<Texture>();
                //  読み込み最大数分読み込む
                int j = 0;
                // Downloads run one at a time, and each waits a frame at a time until the
                // DownLoadManager reports the end. The textures are appended in order, so
                // texList[k] belongs to card k. The card id is used as the asset name.
                while (j < displimit)
                {
                    if (j < dispNum)
                    {
                        string cardID = dataList[i]["data"]["list"][j]["id"].ToString();
                        string assetName = cardID.ToString();
                        DownLoadManager.self.SetResource(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
                        DownLoadManager.self.LoadStart();
                        while (!DownLoadManager.self.GetLoadEnd())
                        {
                            yield return null;
                        }
                        Texture tex = DownLoadManager.self.GetTexture(assetName, DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.S, DownLoadManager.PLACE.DECK, DownLoadManager.VOICE.MAX);
						texList.Add(tex);
						tex = null;
                    }
                    j++;
                }
                //  カードデータ
                CraftCardData[] cardDataArray = new CraftCardData[dispNum];

                for (int k = 0; k < displimit; k++)
                {
                    if (k < dispNum)
                    {
                        craftCardObjList[k].SetActive(true);
                        cardDataArray[k] = new CraftCardData();
                        cardDataArray[k].cardID = dataList[i]["data"]["list"][k]["id"].ToString();    //　カードID
                        cardDataArray[k].cardName = dataList[i]["data"]["list"][k]["name"].ToString();    //　名前
                        // These fields are read without a Contains check, so every card must carry
                        // them as integers. Otherwise parsing throws and the coroutine stops,
                        // leaving input locked.
                        cardDataArray[k].rareNum = int.Parse(dataList[i]["data"]["list"][k]["rare_id"].ToString());    //	レアリティ:コモン、レア、エピック、レジェンド
                        cardDataArray[k].costNum = int.Parse(dataList[i]["data"]["list"][k]["cost"].ToString());    //	コスト
                        cardDataArray[k].countryType = (CraftCardData.COUNTRY_TYPE)(int.Parse(dataList[i]["data"]["list"][k]["country_id"].ToString()));    //　国
                        cardDataArray[k].cardNum = int.Parse(dataList[i]["data"]["list"][k]["card_num"].ToString());    //　カードの所持枚数
                        cardDataArray[k].dustNum = int.Parse(dataList[i]["data"]["list"][k]["dcard_num"].ToString());    //　魔素カードの所持枚数
                        cardDataArray[k].createBitNum = int.Parse(dataList[i]["data"]["list"][k]["create_num"].ToString());    //	制作に必要なビット数
                        cardDataArray[k].dustBitNum = int.Parse(dataList[i]["data"]["list"][k]["kona_num"].ToString());    //　分解によって得られるビット数
                        cardDataArray[k].useDeckCardNum = int.Parse(dataList[i]["data"]["list"][k]["dcard_deck_num"].ToString());    //　魔素カードを使用しているデッキ
                        cardDataArray[k].usID = int.Parse(dataList[i]["data"]["list"][k]["us_id"].ToString());//	利用可能なカードか
                        cardDataArray[k].bgmName = dataList[i]["data"]["list"][k]["bgm"]["name"].ToString();//	BGMの名前
                        // The BGM asset names arrive as a JSON array and are copied element by
                        // element.
                        int bgmNum = dataList[i]["data"]["list"][k]["bgm"]["asset_name"].Count;
                        cardDataArray[k].bgmAssetName = new string[bgmNum];//	BGMのアセット名
                        for (int bgmCnt = 0; bgmCnt < bgmNum; bgmCnt++)
                        {
                            cardDataArray[k].bgmAssetName[bgmCnt] = dataList[i]["data"]["list"][k]["bgm"]["asset_name"][bgmCnt].ToString();
                        }

                        // The keyword and flavor texts are left unset when missing or null. Voice
                        // and graphic names fall back to "-" instead.
                        if (((IDictionary)dataList[i]["data"]["list"][k]).Contains("keyword_txt") && dataList[i]["data"]["list"][k]["keyword_txt"] != null)     //　キーワード
                        {
                            cardDataArray[k].keywordText = dataList[i]["data"]["list"][k]["keyword_txt"].ToString();
                        }
                        if (((IDictionary)dataList[i]["data"]["list"][k]).Contains("flavor_txt") && dataList[i]["data"]["list"][k]["flavor_txt"] != null)     //　フレーバーテキスト
                        {
                            cardDataArray[k].flavorText = dataList[i]["data"]["list"][k]["flavor_txt"].ToString();
                        }
                        if (((IDictionary)dataList[i]["data"]["list"][k]).Contains("voice") && dataList[i]["data"]["list"][k]["voice"] != null)     //　ボイスの名前
                        {
                            cardDataArray[k].voiceName = dataList[i]["data"]["list"][k]["voice"].ToString();
                        }
                        else
                        {
                            cardDataArray[k].voiceName = "-";
                        }

                        if (((IDictionary)dataList[i]["data"]["list"][k]).Contains("graphic") && dataList[i]["data"]["list"][k]["graphic"] != null)     //　グラフィックの名前
                        {
                            cardDataArray[k].graphicName = dataList[i]["data"]["list"][k]["graphic"].ToString();
                        }
                        else
                        {
                            cardDataArray[k].graphicName = "-";
                        }

                        // Only the value 1 sets the flag. Any other number clears it.
                        if (int.Parse(dataList[i]["data"]["list"][k]["under_side_flag"].ToString()) == 1)    //　下部フレーム有無フラグ
                        {
                            cardDataArray[k].underSideFlg = true;
                        }
                        else
                        {
                            cardDataArray[k].underSideFlg = false;
                        }
                        if (int.Parse(dataList[i]["data"]["list"][k]["not_create"].ToString()) == 1)        //　'0'は制作可 : '1'は制作不可
                        {
                            cardDataArray[k].notCrateFlg = true;
                        }
                        else
                        {
                            cardDataArray[k].notCrateFlg = false;
                        }

                        cardDataArray[k].texCard = texList[k];
                    }
                }
                // Each page is added to the cache exactly once per load.
                if (firstPageFlg)
                {
                    cardPageDic.Add(addPageID, cardDataArray);
                    addPageID += 1;
                    if (maxPageNum < addPageID)
                    {
                        addPageID = 1;
                    }
                }
                else
                {
                    cardPageDic.Add(addPageID, cardDataArray);
                }
                cardDataArray = null;
                texList.Clear();
                texList = null;
                i++;
            }

            // The loop above stored this page, because addPageID starts at nowPageNum.
            CraftCardData[] dispCardDataArray = cardPageDic[nowPageNum];
            {
                int cardCnt = 0;
                // Turns the cards face up one at a time, 0.1 seconds apart, so a full page of
                // sixteen takes about 1.6 seconds. The card data is applied after each wait.
                while (cardCnt < 16)
                {
                    //  カードデータで表示するカードの枚数がDECK_SET_LIMITより少ない場合,表示したカードは消す
                    if (cardCnt < dispCardDataArray.Length)
                    {
                        craftCardObjList[cardCnt].SetActive(true);
                        craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetTurnCard(WgtCraftCard.TURN_TYPE.FLONT);
                        yield return new WaitForSeconds(0.1f);
                        craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetCraftData(dispCardDataArray[cardCnt], control.userData.bitNum);
                    }

                    cardCnt++;
                }
            }
        }

        // With the detail dialog open, the short loading overlay stays up and the dialog's SetCard
        // is called instead.
        if (craftCardDesc.GetOpenDescFlg())
        {
            //	クラフトカードの詳細ダイアログが開いている場合
            craftCardDesc.SetCard();
        }
        else
        {
            PnlLoadingShort.self.LoadEnd();
        }
        PnlLoading.self.LoadEnd();
        //  ボタン操作を可能にする
        btnManager.SetUsedBtn(false);

        dataList = null;
        yield return null;
    }

    //	画面内にカードをスライドイン
    private void ScreenInCard(PAGINATE_TYPE type)
    {
        // Requires a TweenPosition on the grid. The current position becomes the end point, and
        // the grid jumps 1140 to the side before tweening back. For example, at x 0, NEXT starts
        // at 1140 and slides to 0.
        TweenPosition tPos = craftCardGrid.GetComponent<TweenPosition>();

        //アニメーション要素のリセット
        tPos.to = craftCardGrid.transform.localPosition;
        float addPos = 0;
        if (type == PAGINATE_TYPE.NEXT)
        {
            addPos = 1140f;
        }
        else
        {
            addPos = -1140f;
        }
        tPos.from = new Vector3(tPos.to.x + addPos, tPos.to.y, tPos.to.z);

        //アニメーション開始
        craftCardGrid.transform.localPosition = tPos.from;
        tPos.enabled = true;
        tPos.ResetToBeginning();
    }

    //クラフトカードの詳細ダイアログを開く処理
    public void OpenCraftCardDialog(GameObject select_card)
    {
        //	クラフトカードを描画するパネルを開く
        craftCardDesc.OpenCardDescDialog(select_card);
    }

    //	全カードを分解するためのダイアログを開く
    public void OnClickOpenAllBreakDialog()
    {
        // Requires a BtnManager and no lock. The sound and control null checks let it run without
        // those. The lock it sets is not released here.
        if (btnManager && !btnManager.GetUsedBtn())
        {
            btnManager.SetUsedBtn(true);

            if (soundManager)
            {
                seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_OPEN);
                soundManager.PlaySE(seClip, false);
            }

            if (control)
            {
                control.GetAllBreakData();
            }
        }
    }

    //	次のページのカードを表示する処理
    public void OnClickNextPage()
    {
        // Wraps forward: with three pages, page 3 becomes 1. Cached pages replay through
        // CardPageMove, started by its name string. Other pages flip face down and are fetched at
        // the new offset.
        if (!btnManager.GetUsedBtn() && maxPageNum != 1)
        {
            seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
            soundManager.PlaySE(seClip, false);

            btnManager.SetUsedBtn(true);
            nowPageNum += 1;
            if (maxPageNum < nowPageNum)
            {
                nowPageNum = 1;
            }

            offsetID = displimit * (nowPageNum - 1);
            ScreenInCard(WgtCardList.PAGINATE_TYPE.NEXT);

            if (!cardPageDic.ContainsKey(nowPageNum))
            {
                SetCardSurface();
                // With four pages cached, the page four behind the new one is evicted, wrapping
                // below 1. New page 6 evicts 2. With ten pages, new page 2 evicts 10 + (2 - 4) =
                // 8. Removing an absent key does nothing.
                if (cardPageDic.Count == 4)
                {
                    int removePageNum = 0;
                    if (0 < nowPageNum - 4)
                    {
                        removePageNum = nowPageNum - 4;
                    }
                    else
                    {
                        removePageNum = maxPageNum + (nowPageNum - 4);
                    }

                    cardPageDic.Remove(removePageNum);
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

    //	前のページのカードを表示する処理
    public void OnClickPrevPage()
    {
        if (!btnManager.GetUsedBtn() && maxPageNum != 1)
        {
            seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
            soundManager.PlaySE(seClip, false);

            btnManager.SetUsedBtn(true);
            nowPageNum -= 1;
            // Wraps backward: page 1 becomes maxPageNum.
            if (nowPageNum == 0)
            {
                nowPageNum = maxPageNum;
            }

            offsetID = displimit * (nowPageNum - 1);
            ScreenInCard(WgtCardList.PAGINATE_TYPE.PREV);

            if (!cardPageDic.ContainsKey(nowPageNum))
            {
                SetCardSurface();

                if (cardPageDic.Count == 4)
                {
                    int removePageNum = 0;
                    // Near the end, the page four ahead is evicted, wrapping: with max 10 and page
                    // 8 it is 8 + 4 - 10 = 2. Otherwise the highest-numbered cached page is
                    // removed, for example 7 from {4, 5, 6, 7}.
                    if (maxPageNum - 4 < nowPageNum)
                    {
                        removePageNum = nowPageNum + 4 - maxPageNum;
                        cardPageDic.Remove(removePageNum);
                    }
                    else
                    {
                        for (int i = maxPageNum; 0 < i; i--)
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

    //	読み込んであるカードを表示する処理
    private IEnumerator CardPageMove()
    {
        // Shows a page already in the cache without downloading. Rotation is reset rather than
        // animated, unused slots are hidden and the page label is updated.
        CraftCardData[] cardDataArray = cardPageDic[nowPageNum];
        for (int cardCnt = 0; cardCnt < 16; cardCnt++)
        {
            if (cardCnt < cardDataArray.Length)
            {
                craftCardObjList[cardCnt].SetActive(true);
                craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetResetRotationCard();
                craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetCraftData(cardDataArray[cardCnt], control.userData.bitNum);


            }
            else
            {
                craftCardObjList[cardCnt].SetActive(false);
            }
        }
        lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();
        //	カード詳細ダイアログが開いている場合
        if (craftCardDesc.GetOpenDescFlg())
        {
            //クラフトカードの詳細ダイアログが開いている場合,カードを回転しないように表示
            craftCardDesc.SetCard();
        }

        // Waits for the slide-in tween's duration before unlocking. The lock stays set while the
        // detail dialog is open.
        float tweenTime = craftCardGrid.GetComponent<TweenPosition>().duration;
        yield return new WaitForSeconds(tweenTime);

        //	カード詳細ダイアログが開いている場合は取得待ち
        if (!craftCardDesc.GetOpenDescFlg())
        {
            //	ボタン操作を可能にする
            btnManager.SetUsedBtn(false);
        }
    }

    //	ページボタンの表示を設定する処理
    private void SetBtnPageActive(bool active)
    {
        // Only changes the button colours. Clicks still reach the handlers, which check the page
        // count themselves.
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

    public void OnPressCardBg()
    {
        if (!btnManager.GetUsedBtn())
        {
            // Passes the page handlers as the flick callbacks, and they check the lock again when
            // invoked.
            EditDeckFrick.self.StartFrick(OnClickNextPage, OnClickPrevPage);
        }
    }

    public void OnReleaseCardBg()
    {
        if (!btnManager.GetUsedBtn())
        {
            EditDeckFrick.self.StopFrick();
        }
    }
    //【EV_編集_一覧_リセット】
    public void ResetFilter_CardList()
    {
        //	フィルターパネルのリセットボタンを押す動作を行う
        pnlFilterDialog.GetComponent<PnlEditDeckFilter>().Init();
    }

    //【EV_編集_一覧_条件を指定して検索を開く】
    public void OnClickOpenFilterDialog()
    {
        if (!btnManager.GetUsedBtn())
        {
            seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.WINDOW_OPEN);
            soundManager.PlaySE(seClip, false);

            btnManager.SetUsedBtn(true);
            //	フィルターを開くダイアログ
            pnlFilterDialog.GetComponent<PnlEditDeckFilter>().OpenFilterDialog();
        }
    }

 
    /// <summary>
    /// 保持カード表示と全カード表示の切り替えボタンのスプライトを変更する処理 
    /// </summary>
    public void OnClickChangeViewMode()
    {
        if (btnManager && !btnManager.GetUsedBtn())
        {
            if (soundManager)
            {
                seClip = soundManager.GetSeCrip(SoundConfig.SE_Type.OK);
                soundManager.PlaySE(seClip, false);
            }

            btnManager.SetUsedBtn(true);

            // Mode 0 switches to 1, raising the all-cards button and lowering the owned-cards
            // button, and mode 1 does the reverse. The cards then flip face down while the control
            // reloads the list.
            if (control.GetViewMode() == 0)
            {
                StartCoroutine(UpDeckChangeBtn(btnViewAllCard, sprAllCardBtn));
                StartCoroutine(DownDeckChangeBtn(btnViewHaveCard, sprHaveCardBtn));
                control.SetViewMode(1);
            }
            else
            {
                StartCoroutine(UpDeckChangeBtn(btnViewHaveCard, sprHaveCardBtn));
                StartCoroutine(DownDeckChangeBtn(btnViewAllCard, sprAllCardBtn));
                control.SetViewMode(0);
            }

            SetCardSurface();
            control.InitCardList();
        }
    }
    //	所持カード表示モードと全カード表示モードのボタンのスプライトの設定
	public void SetViewMode(int view_id)
	{
		// Sets the button positions for a mode without sound, locking or reloading.
		if(view_id == 0)
		{
			StartCoroutine(UpDeckChangeBtn(btnViewHaveCard, sprHaveCardBtn));
			StartCoroutine(DownDeckChangeBtn(btnViewAllCard, sprAllCardBtn));
		}
		else
		{
            StartCoroutine(UpDeckChangeBtn(btnViewAllCard, sprAllCardBtn));
            StartCoroutine(DownDeckChangeBtn(btnViewHaveCard, sprHaveCardBtn));
        }
	}

    //	所持カード表示モードと全カード表示モードのボタンのスプライトのアニメーションを行う処理
    private IEnumerator UpDeckChangeBtn(GameObject obj, UISprite sprBtn)
    {
        // Steps the angle from -30 to 150 degrees in increments of 20 over ten frames, with x =
        // cos(angle) * 65. The button moves from about +56 through 65 to about -56, white, at
        // depth 7 above the lowered button.
        float defRadius = 65;
        float posX = 0f;
        float vol = -30f;
        sprBtn.color = Color.white;
        while (vol < 160)
        {
            if (90 >= vol)
            {
                sprBtn.depth = 7;
            }
            float radian = (Mathf.PI / 180) * vol;
            posX = Mathf.Cos(radian) * defRadius;
            vol += 20;
            obj.transform.localPosition = new Vector3(posX, 0, 0);
            yield return null;
        }
    }

    //	所持カード表示モードと全カード表示モードのボタンのスプライトのアニメーションを行う処理
    private IEnumerator DownDeckChangeBtn(GameObject obj, UISprite sprBtn)
    {
        // Steps the angle from 150 to 330 degrees over ten frames. The button moves from about -56
        // through -65 to about +56, grey, at depth 6. Run beside UpDeckChangeBtn, the two buttons
        // swap sides.
        float defRadius = 65;
        float posX = 0f;
        float vol = 150f;
        sprBtn.color = Color.gray;
        while (vol< 340)
        {
            if (180 >= vol)
            {
                sprBtn.depth = 6;
            }
            float radian = (Mathf.PI / 180) * vol;
            posX = Mathf.Cos(radian) * defRadius;
            vol += 20;
            obj.transform.localPosition = new Vector3(posX, 0, 0);
            yield return null;
        }
    }

    /// <summary>
    /// Shows all sixteen widgets face down while a fetch is pending. It also hides the not-found
    /// label.
    /// </summary>
    public void SetCardSurface()
    {
        lblNotFoundCard.SetActive(false);

        for (int i = 0; i < craftCardObjList.Count; i++)
        {
            craftCardObjList[i].SetActive(true);
            craftCardObjList[i].GetComponent<WgtCraftCard>().SetTurnCard(WgtCraftCard.TURN_TYPE.REVERSE);
        }
    }
    /// <summary>
    /// Recomputes the current page's offset from displimit and pushes it to the control.
    /// </summary>
    public void SetEditDeckOffsetID()
    {
        offsetID = displimit * (nowPageNum - 1);
        control.SetOffsetID(offsetID);
    }
    public int GetDispCardNum()
    {
        return dispNum;
    }
    public UIGrid GetCardListGrid()
    {
        return craftCardGrid;
    }
    /// <summary>
    /// Returns the list itself, so callers share the widgets this class toggles.
    /// </summary>
    public List<GameObject> GetCardList()
    {
        return craftCardObjList;
    }

    public int GetMaxPageNum()
    {
        return maxPageNum;
    }

}
