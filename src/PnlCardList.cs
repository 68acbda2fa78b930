/*
 * Shows a paged grid of craft cards, drawn into a fixed pool of sixteen card objects that Awake
 * creates once and every page reuses. InitCraftCard takes a batch of server JSON and starts
 * LoadCraftCardData. That coroutine works out the page count from all_count and limit, parses the
 * card list into CraftCardData, caches it in cardPageDic by page number, and draws the current
 * page from the cache. The next and previous handlers wrap around the page range. A cached page is
 * redrawn locally by CardPageMove; an uncached one flips the cards face down and asks
 * PnlEditDeckControl to fetch it at the new offset. Click handlers set the shared BtnManager busy
 * flag, and later steps clear it.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PnlCardList : MonoBehaviour
{
    [SerializeField]
    private GameObject craftCard = null;
    [SerializeField]
    private UIGrid craftCardGrid = null;
    [SerializeField]
    private GameObject pnlFilterDialog = null;
    [SerializeField]
    private UIButton btnNextPage = null;
    [SerializeField]
    private UIButton btnPrevPage = null;
    [SerializeField]
    private UILabel lblPageNum = null;
    [SerializeField]
    private GameObject lblNotFoundCard = null;
    [SerializeField]
    private GameObject btnViewHaveCard = null;
    [SerializeField]
    private GameObject btnViewAllCard = null;

    private UISprite sprHaveCardBtn;
    private UISprite sprAllCardBtn;

    private PnlEditDeckControl control = null;
    private BtnManager btnManager = null;

    /// <summary>
    /// Rest position of the grid, captured in Awake; ScreenInCard offsets the grid sideways from it
    /// and tweens it back.
    /// </summary>
    private Vector3 craftCardGridDefPos;

    private enum PAGINATE_TYPE
    {
        NEXT,
        PREV,
    }

    /// <summary>
    /// Size of the card object pool and the bound of every show/hide loop, so a page is drawn into
    /// at most sixteen slots.
    /// </summary>
    private const int DISP_CARD_MAX = 16;

    /// <summary>
    /// 1-based index of the page on screen; it is also the key looked up in cardPageDic when
    /// drawing.
    /// </summary>
    private int nowPageNum;

    private int maxPageNum;

    /// <summary>
    /// dispNum is the entry count of the list parsed last, returned by GetDispCardNum; displimit is
    /// the page size used for maxPageNum and every offsetID.
    /// </summary>
    private int dispNum;
    private int displimit;

    /// <summary>
    /// Total card count from all_count; zero means nothing to show and switches to the not-found
    /// state.
    /// </summary>
    private int allCount;

    /// <summary>
    /// Index of the first card of the current page, displimit * (nowPageNum - 1); page 3 with a
    /// limit of 16 gives 32.
    /// </summary>
    private int offsetID;

    private List<GameObject> craftCardObjList = new List<GameObject>();

    /// <summary>
    /// Parsed pages keyed by page number, so revisiting a page needs no request; Dictionary.Add
    /// throws on a key already present, which is why InitCraftCard clears it on first-page and
    /// lost-card loads.
    /// </summary>
    private Dictionary<int, CraftCardData[]> cardPageDic
    = new Dictionary<int, CraftCardData[]>();

    /// <summary>
    /// Builds the pool before any InitCraftCard call, because later loops index craftCardObjList up
    /// to DISP_CARD_MAX - 1.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < DISP_CARD_MAX; i++)
        {
            GameObject obj = Instantiate(craftCard) as GameObject;
            craftCardGrid.AddChild(obj.transform);
            obj.transform.localScale = Vector3.one;

            craftCardObjList.Add(obj);
            obj = null;
        }

        // Taken after the pool is added and before any tween moves the grid, so it is the true
        // resting place.
        craftCardGridDefPos = craftCardGrid.transform.localPosition;

        sprHaveCardBtn = btnViewHaveCard.GetComponent<UISprite>();
        sprAllCardBtn = btnViewAllCard.GetComponent<UISprite>();
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        control = null;
        btnManager = null;
    }

    /// <summary>
    /// Entry point for each batch of results; dataList must be non-null. An empty list skips the
    /// coroutine: it shows the not-found label, hides all slots, sets one page and releases the
    /// button lock and the short loading overlay itself. firstPageFlg resets to page 1 at offset 0,
    /// while lostCardFlg only drops the cache and keeps the current page.
    /// </summary>
    public void InitCraftCard(List<JsonData> dataList, bool firstPageFlg, bool lostCardFlg = false)
    {
        // Control and its BtnManager are looked up here, so both stay null until the first call;
        // OnClickOpenAllBreakDialog and OnClickChangeViewMode test btnManager before use.
        control = GetComponentInParent<PnlEditDeckControl>();
        btnManager = control.GetBtnManager();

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

        if (dataList.Count != 0)
        {
            StartCoroutine(LoadCraftCardData(dataList, firstPageFlg));
        }
        else
        {
            lblNotFoundCard.SetActive(true);

            maxPageNum = 1;
            lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();

            for (int cardCnt = 0; cardCnt < DISP_CARD_MAX; cardCnt++)
            {
                craftCardObjList[cardCnt].SetActive(false);
            }
            btnManager.SetUsedBtn(false);
            PnlLoadingShort.self.LoadEnd();
            PnlLoadingShort.SetCollision(true);
        }
    }

    /// <summary>
    /// Reads all_count and limit from dataList[0] but the cards from the last entry. It chooses
    /// displimit, computes maxPageNum, parses the cards, caches them under the control's offset
    /// page, and then draws page nowPageNum from the cache.
    /// </summary>
    private IEnumerator LoadCraftCardData(List<JsonData> dataList, bool firstPageFlg)
    {
        DownLoadManager.ResetDic();

        if (((IDictionary)dataList[0]["data"]).Contains("all_count"))
        {
            allCount = int.Parse(dataList[0]["data"]["all_count"].ToString());
        }
        else
        {
            allCount = 0;
        }

        // A nonzero total with no list means the requested page is empty, so it unlocks buttons
        // and steps back one page; if maxPageNum is still 1, OnClickPrevPage does nothing and the
        // coroutine simply ends.
        if (allCount != 0)
        {
            if (!((IDictionary)dataList[0]["data"]).Contains("list"))
            {
                btnManager.SetUsedBtn(false);

                OnClickPrevPage();
                yield break;
            }
        }

        if (allCount != 0)
        {
            // If limit is absent, displimit keeps its value from the previous load, or the slot
            // count if none was loaded yet.
            if (((IDictionary)dataList[0]["data"]).Contains("limit"))
            {
                displimit = int.Parse(dataList[0]["data"]["limit"].ToString());
            }
            else if (displimit == 0)
            {
                displimit = DISP_CARD_MAX;
            }
        }
        else
        {
            // With no cards the page size falls back to the pool size, so later offset math never
            // uses a stale limit.
            displimit = DISP_CARD_MAX;
        }

        if (allCount == 0)
        {
            lblNotFoundCard.SetActive(true);
            maxPageNum = 1;

            for (int cardCnt = 0; cardCnt < DISP_CARD_MAX; cardCnt++)
            {
                craftCardObjList[cardCnt].SetActive(false);
            }
        }
        else
        {
            lblNotFoundCard.SetActive(false);

            // Ceiling division: all_count 33 with a limit of 16 gives 33 / 16 = 2, and the
            // remainder of 1 raises it to 3 pages; 32 gives exactly 2.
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

            // Only recolors the paging buttons; the click handlers check maxPageNum != 1
            // themselves.
            if (maxPageNum == 1)
            {
                SetBtnPageActive(false);
            }
            else
            {
                SetBtnPageActive(true);
            }

            // Hides the slots past the first entry's list length; the lower slots are shown by the
            // parsing and drawing loops below.
            for (int cardCnt = 0; cardCnt < DISP_CARD_MAX; cardCnt++)
            {
                dispNum = dataList[0]["data"]["list"].Count;
                if (cardCnt >= dispNum)
                {
                    craftCardObjList[cardCnt].SetActive(false);
                }
            }

            // Cache key for this batch comes from the control, computed from the pool size, not
            // from nowPageNum.
            int addPageID = control.GetOffsetPage(DISP_CARD_MAX);
            int dataCnt = dataList.Count - 1;
            dispNum = dataList[dataCnt]["data"]["list"].Count;

            CraftCardData[] cardDataArray = new CraftCardData[dispNum];

            // Loops to displimit but only fills indices below dispNum, so the array holds one
            // CraftCardData per list entry; required numeric fields go through int.Parse, which
            // throws on non-numeric text and ends the coroutine.
            for (int i = 0; i < displimit; i++)
            {
                if (i < dispNum)
                {
                    craftCardObjList[i].SetActive(true);
                    cardDataArray[i] = new CraftCardData();
                    cardDataArray[i].cardID = dataList[dataCnt]["data"]["list"][i]["id"].ToString();
                    cardDataArray[i].cardName = dataList[dataCnt]["data"]["list"][i]["name"].ToString();
                    cardDataArray[i].rareNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["rare_id"].ToString());
                    cardDataArray[i].costNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["cost"].ToString());
                    cardDataArray[i].countryType = (CraftCardData.COUNTRY_TYPE)(int.Parse(dataList[dataCnt]["data"]["list"][i]["country_id"].ToString()));
                    cardDataArray[i].cardNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["card_num"].ToString());
                    cardDataArray[i].dustNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["dcard_num"].ToString());
                    cardDataArray[i].createBitNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["create_num"].ToString());
                    cardDataArray[i].dustBitNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["kona_num"].ToString());
                    cardDataArray[i].useDeckCardNum = int.Parse(dataList[dataCnt]["data"]["list"][i]["dcard_deck_num"].ToString());
                    cardDataArray[i].usID = int.Parse(dataList[dataCnt]["data"]["list"][i]["us_id"].ToString());
                    string cardID = dataList[dataCnt]["data"]["list"][i]["id"].ToString();
                    string assetName = cardID.ToString();
                    cardDataArray[i].textureAssetName = assetName;

                    // bgm.name is optional, but bgm.asset_name must exist, since its Count is read
                    // with no check.
                    if (((IDictionary)dataList[dataCnt]["data"]["list"][i]["bgm"]).Contains("name")
                        && dataList[dataCnt]["data"]["list"][i]["bgm"]["name"] != null)
                    {
                        cardDataArray[i].bgmName = dataList[dataCnt]["data"]["list"][i]["bgm"]["name"].ToString();
                    }

                    int bgmNum = dataList[dataCnt]["data"]["list"][i]["bgm"]["asset_name"].Count;
                    cardDataArray[i].bgmAssetName = new string[bgmNum];
                    for (int j = 0; j < bgmNum; j++)
                    {
                        cardDataArray[i].bgmAssetName[j] = dataList[dataCnt]["data"]["list"][i]["bgm"]["asset_name"][j].ToString();
                    }

                    // Missing or null keyword and flavor text leave those fields unset, while
                    // voice and graphic below fall back to "-".
                    if (((IDictionary)dataList[dataCnt]["data"]["list"][i]).Contains("keyword_txt")
                        && dataList[dataCnt]["data"]["list"][i]["keyword_txt"] != null)
                    {
                        cardDataArray[i].keywordText = dataList[dataCnt]["data"]["list"][i]["keyword_txt"].ToString();
                    }

                    if (((IDictionary)dataList[dataCnt]["data"]["list"][i]).Contains("flavor_txt")
                        && dataList[dataCnt]["data"]["list"][i]["flavor_txt"] != null)
                    {
                        cardDataArray[i].flavorText = dataList[dataCnt]["data"]["list"][i]["flavor_txt"].ToString();
                    }

                    if (((IDictionary)dataList[dataCnt]["data"]["list"][i]).Contains("voice")
                        && dataList[dataCnt]["data"]["list"][i]["voice"] != null)
                    {
                        cardDataArray[i].voiceName = dataList[dataCnt]["data"]["list"][i]["voice"].ToString();
                    }
                    else
                    {
                        cardDataArray[i].voiceName = "-";
                    }

                    if (((IDictionary)dataList[dataCnt]["data"]["list"][i]).Contains("graphic")
                        && dataList[dataCnt]["data"]["list"][i]["graphic"] != null)
                    {
                        cardDataArray[i].graphicName = dataList[dataCnt]["data"]["list"][i]["graphic"].ToString();
                    }
                    else
                    {
                        cardDataArray[i].graphicName = "-";
                    }
                    // Both flags arrive as integers, and only the value 1 becomes true.
                    cardDataArray[i].underSideFlg = int.Parse(dataList[dataCnt]["data"]["list"][i]["under_side_flag"].ToString()) == 1;
                    cardDataArray[i].notCrateFlg = int.Parse(dataList[dataCnt]["data"]["list"][i]["not_create"].ToString()) == 1;
                }
            }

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

            // 現在表示しているページのカードデータ
            CraftCardData[] dispCardDataArray = cardPageDic[nowPageNum];

            // Draws the page being viewed, which can differ from the page just parsed; each card
            // is turned face up and filled with the user's current bit count.
            for (int cardCnt = 0; cardCnt < DISP_CARD_MAX; cardCnt++)
            {
                if (cardCnt < dispCardDataArray.Length)
                {
                    craftCardObjList[cardCnt].SetActive(true);
                    craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetTurnCard(WgtCraftCard.TURN_TYPE.FLONT);
                    craftCardObjList[cardCnt].GetComponent<WgtCraftCard>().SetCraftData(dispCardDataArray[cardCnt], control.userData.bitNum);
                }
            }
        }

        // When a description dialog is open under this panel it refreshes its card, and the short
        // loading overlay is not ended here; otherwise that overlay ends now. The full loading
        // overlay and the button lock are released in both cases.
        PnlCraftCardDesc craftCardDesc = GetComponentInChildren<PnlCraftCardDesc>();
        if (craftCardDesc != null)
        {
            craftCardDesc.SetCard();
        }
        else
        {
            PnlLoadingShort.self.LoadEnd();
        }
        PnlLoading.self.LoadEnd();
        btnManager.SetUsedBtn(false);
        dataList = null;
        yield return null;
    }

    /// <summary>
    /// Slides the grid in from the side: it places the grid 1140 units right of rest for NEXT, or
    /// left for PREV, and replays the TweenPosition back to rest. With a rest x of 0, NEXT starts
    /// at 1140 and ends at 0.
    /// </summary>
    private void ScreenInCard(PAGINATE_TYPE type)
    {
        TweenPosition craftCardTween = craftCardGrid.GetComponent<TweenPosition>();
        craftCardTween.to = craftCardGridDefPos;

        float screenInX = 0;
        if (type == PAGINATE_TYPE.NEXT)
        {
            screenInX = 1140f;
        }
        else
        {
            screenInX = -1140f;
        }
        craftCardTween.from = new Vector3(craftCardTween.to.x + screenInX, craftCardTween.to.y, craftCardTween.to.z);
        craftCardGrid.transform.localPosition = craftCardTween.from;
        craftCardTween.enabled = true;
        craftCardTween.ResetToBeginning();
    }

    /// <summary>
    /// Loads the dialog prefab from Resources, parents it here at the origin with unit scale, and
    /// hands the selected card to its PnlCraftCardDesc.
    /// </summary>
    public void OpenCraftCardDialog(GameObject select_card)
    {
        GameObject cardDialog = Instantiate(Resources.Load("Prefabs/SceneMenu/EditDeck/CardList/PnlCraftCardDialog")) as GameObject;
        cardDialog.transform.parent = gameObject.transform;
        cardDialog.transform.localPosition = Vector3.zero;
        cardDialog.transform.transform.localScale = Vector3.one;

        PnlCraftCardDesc wgtCardDesc = cardDialog.GetComponent<PnlCraftCardDesc>();
        wgtCardDesc.OpenCardDescDialog(select_card);
    }

    /// <summary>
    /// Sets the button lock before asking the control for break data; this method never clears the
    /// lock itself.
    /// </summary>
    public void OnClickOpenAllBreakDialog()
    {
        if (btnManager && !btnManager.GetUsedBtn())
        {
            btnManager.SetUsedBtn(true);
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

            if (control)
            {
                control.GetAllBreakData();
            }
        }
    }

    /// <summary>
    /// Advances with wrap-around, so page 3 of 3 goes to page 1, then recomputes offsetID. A cached
    /// page is redrawn by CardPageMove, which sets the label itself. Otherwise the cards flip face
    /// down, the control gets the offset and fetches, and the label is updated here.
    /// </summary>
    public void OnClickNextPage()
    {
        if (maxPageNum != 1)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            nowPageNum += 1;
            if (maxPageNum < nowPageNum)
            {
                nowPageNum = 1;
            }

            offsetID = displimit * (nowPageNum - 1);

            ScreenInCard(PAGINATE_TYPE.NEXT);

            if (!cardPageDic.ContainsKey(nowPageNum))
            {
                SetCardSurface();
                control.SetOffsetID(offsetID);
                control.GotoPageMove(false);
                lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();
            }
            else
            {
                StartCoroutine(CardPageMove());
            }
        }
    }

    /// <summary>
    /// Mirror of OnClickNextPage going backward: page 1 of 4 wraps to 4. LoadCraftCardData also
    /// calls it when a requested page comes back without a list.
    /// </summary>
    public void OnClickPrevPage()
    {
        if (maxPageNum != 1)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            nowPageNum -= 1;
            if (nowPageNum == 0)
            {
                nowPageNum = maxPageNum;
            }

            offsetID = displimit * (nowPageNum - 1);

            ScreenInCard(PAGINATE_TYPE.PREV);

            if (!cardPageDic.ContainsKey(nowPageNum))
            {
                SetCardSurface();
                control.SetOffsetID(offsetID);
                control.GotoPageMove(false);
                lblPageNum.text = "Page " + nowPageNum.ToString() + "/" + maxPageNum.ToString();
            }
            else
            {
                StartCoroutine(CardPageMove());
            }
        }
    }

    /// <summary>
    /// Redraws a cached page: resets each used card's rotation, fills it, and hides the slots
    /// beyond the page length. It then waits for the grid tween's duration and releases the lock,
    /// but only when no description dialog is open.
    /// </summary>
    private IEnumerator CardPageMove()
    {
        // 現在表示しているページのカードデータ
        CraftCardData[] cardDataArray = cardPageDic[nowPageNum];

        for (int cardCnt = 0; cardCnt < DISP_CARD_MAX; cardCnt++)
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

        PnlCraftCardDesc craftCardDesc = GetComponentInChildren<PnlCraftCardDesc>();
        if (craftCardDesc != null)
        {
            craftCardDesc.SetCard();
        }

        float tweenTime = craftCardGrid.GetComponent<TweenPosition>().duration;
        yield return new WaitForSeconds(tweenTime);

        if (craftCardDesc == null)
        {
            btnManager.SetUsedBtn(false);
        }
    }

    /// <summary>
    /// Changes only the default and hover colors of both paging buttons; the buttons still receive
    /// clicks.
    /// </summary>
    private void SetBtnPageActive(bool active)
    {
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
    /// While buttons are free, starts flick detection on the card background, with the next and
    /// previous page handlers as its callbacks.
    /// </summary>
    public void OnPressCardBg()
    {
        if (!btnManager.GetUsedBtn())
        {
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

    /// <summary>
    /// Locks buttons and opens the filter dialog; the lock is not cleared here.
    /// </summary>
    public void OnClickOpenFilterDialog()
    {
        if (!btnManager.GetUsedBtn())
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_OPEN);

            btnManager.SetUsedBtn(true);
            pnlFilterDialog.GetComponent<PnlEditDeckFilter>().OpenFilterDialog();
        }
    }
    /// <summary>
    /// 全てのカード表示<->所持カード表示
    /// </summary>
    public void OnClickChangeViewMode()
    {
        // Toggles between ALL_VIEW and HAVE_VIEW. It runs both button slide coroutines at once so
        // the buttons swap places, stores the new mode on the control, turns every card face down,
        // and asks the control to rebuild the list.
        if (btnManager && !btnManager.GetUsedBtn())
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            btnManager.SetUsedBtn(true);

            if (control.GetViewMode() == (int)PnlEditDeckControl.VIEW_TYPE.ALL_VIEW)
            {
                StartCoroutine(ChangeAllCardViewBtn(btnViewAllCard, sprAllCardBtn));
                StartCoroutine(ChangeHaveCardViewBtn(btnViewHaveCard, sprHaveCardBtn));
                control.SetViewMode((int)PnlEditDeckControl.VIEW_TYPE.HAVE_VIEW);
            }
            else
            {
                StartCoroutine(ChangeAllCardViewBtn(btnViewHaveCard, sprHaveCardBtn));
                StartCoroutine(ChangeHaveCardViewBtn(btnViewAllCard, sprAllCardBtn));
                control.SetViewMode((int)PnlEditDeckControl.VIEW_TYPE.ALL_VIEW);
            }
            SetCardSurface();
            control.InitCardList();
        }
    }
    /// <summary>
    /// 表示モードに応じたボタン表示
    /// </summary>
    public void SetViewMode(int view_id)
    {
        // Moves only the buttons to match view_id, leaving the mode and the list unchanged. For
        // ALL_VIEW, btnViewHaveCard gets the white depth-7 motion and btnViewAllCard the gray
        // depth-6 one; other values swap them.
        if (view_id == (int)PnlEditDeckControl.VIEW_TYPE.ALL_VIEW)
        {
            StartCoroutine(ChangeAllCardViewBtn(btnViewHaveCard, sprHaveCardBtn));
            StartCoroutine(ChangeHaveCardViewBtn(btnViewAllCard, sprAllCardBtn));
        }
        else
        {
            StartCoroutine(ChangeAllCardViewBtn(btnViewAllCard, sprAllCardBtn));
            StartCoroutine(ChangeHaveCardViewBtn(btnViewHaveCard, sprHaveCardBtn));
        }
    }

    /// <summary>
    /// 全てのカード
    /// </summary>
    private IEnumerator ChangeAllCardViewBtn(GameObject obj, UISprite sprBtn)
    {
        // Moves the button to x = 65 * cos(angle) once per frame for angles -30, -10, and so on up
        // to 150, which is ten frames. x runs from about 56.3 through 65 to about -56.3, and depth
        // 7 is set in the early frames, putting this button in front.
        float posX = 0;
        float vol = -30;
        sprBtn.color = Color.white;

        while (vol < 160)
        {
            if (vol <= 90)
            {
                sprBtn.depth = 7;
            }

            float radian = Mathf.Deg2Rad * vol;
            posX = Mathf.Cos(radian) * 65;
            vol += 20;

            obj.transform.localPosition = new Vector3(posX, 0, 0);

            yield return null;
        };
    }
    /// <summary>
    /// 所持カード
    /// </summary>
    private IEnumerator ChangeHaveCardViewBtn(GameObject obj, UISprite sprBtn)
    {
        // Same motion for angles 150 up to 330: x runs from about -56.3 through about -64 and back
        // to 56.3, and depth 6 is set in the first two frames, putting this button behind.
        float posX = 0;
        float vol = 150;
        sprBtn.color = Color.gray;

        while (vol < 340)
        {
            if (vol <= 180)
            {
                sprBtn.depth = 6;
            }

            float radian = Mathf.Deg2Rad * vol;
            posX = Mathf.Cos(radian) * 65;
            vol += 20;
            obj.transform.localPosition = new Vector3(posX, 0, 0);

            yield return null;
        };
    }

    /// <summary>
    /// Hides the not-found label and shows every pooled card face down; it is called before a new
    /// page or list is requested.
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
    /// Recomputes the current page's offset and passes it to the control; page 2 with a limit of 16
    /// gives 16.
    /// </summary>
    public void SetEditDeckOffsetID()
    {
        offsetID = displimit * (nowPageNum - 1);
        control.SetOffsetID(offsetID);
    }

    public int GetDispCardNum()
    {
        // Entry count of the list parsed last, not necessarily the page on screen.
        return dispNum;
    }

    public UIGrid GetCardListGrid()
    {
        return craftCardGrid;
    }

    public List<GameObject> GetCardList()
    {
        return craftCardObjList;
    }

    public int GetMaxPageNum()
    {
        return maxPageNum;
    }

    public void OnFinishedTweenDialog()
    {
        // Clears the shared button lock that the click handlers set.
        btnManager.SetUsedBtn(false);
    }
}
