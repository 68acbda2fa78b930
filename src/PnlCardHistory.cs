/*
 * Shows the player's card history as pages of up to 50 entries fetched from the server. Start
 * builds a fixed pool of 50 row widgets, disables paging and requests page 0. Each response is
 * decoded from MessagePack and either fills the pool or shows the empty label. The next and
 * previous buttons move nowPageNum within 0..maxPageNum and request again, and each response
 * re-evaluates which paging buttons are enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using GameDevWare.Serialization;

/// <summary>
/// MessagePack payload for one request: the page size, the total entry count and the returned
/// entries.
/// </summary>
public class CardHistoryItemDataPack {
	public int limit;
	public int allCount;
	public List<CardHistoryItemData> list;
}

/// <summary>
/// カード履歴情報
/// </summary>
public class CardHistoryItemData {

    /// <summary>
    ///タイトル
    /// </summary>
	public string title;

    /// <summary>
    /// 日付
    /// </summary>
	public string date;
}

public class PnlCardHistory : PageBaseControl {
    /// <summary>
    /// The pool must hold at least limit rows, because SetPageContents indexes it up to limit - 1.
    /// </summary>
    private GameObject[] cardHistoryElements = new GameObject[50];
    
    [SerializeField] private UIButton btnNext;
    [SerializeField] private UIButton btnPrev;
    [SerializeField] private UIGrid gridItem;
    [SerializeField] private UILabel lblPageNum;
    [SerializeField] private GameObject lblNoneItem;

    private UIScrollView scrollItemList;
    private int nowPageNum;
    private int maxPageNum;
    private int limit = 50;
	
	private string GetPostParams()
	{
		// The offset is the index of the page's first entry. For example, page 2 with limit 50
		// sends offset=100.
		return string.Format("{0}={1}", "offset", nowPageNum*limit);
	}
    
    public override void Awake() {
        base.Awake();
    }
	
	void Start () {
		init();
		
		//AndroidBackButton判定
		AndroidBackButtonMgr.self.Push(this, "OnClickReturn");
		//戻るボタンが押された際のイベントを追加する(引数：通知先、押された際の処理)
		
        //カードの枚数分Gridにデータを入れる
        for (int i = 0; i < cardHistoryElements.Length; i++)
        {
			GameObject obj = Instantiate(Resources.Load("Prefabs/SceneMenu/CardHistory/WgtCardHistoryDesc")) as GameObject;

			//GridにWgt_CardDescのオブジェクト追加
			gridItem.AddChild(obj.transform);
			obj.transform.localScale = Vector3.one;
			cardHistoryElements[i] = obj;
			cardHistoryElements[i].SetActive(false);
		}

		scrollItemList = gridItem.GetComponentInParent<UIScrollView>();

        // Both paging buttons stay disabled until the first response sets maxPageNum.
        SetPageNateActive(btnPrev, false);
        SetPageNateActive(btnNext, false);
        LoadListItemData();

        PnlLoading.self.LoadEnd();
    }

    private void OnDestroy()
    {
        cardHistoryElements = null;
        destroy();
    }
	
    private void LoadListItemData()
    {
		HttpClient.Get(UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.GET_CARD_HISTORY] + "?msgpack=1&" + GetPostParams(), (www) =>
		{
			CardHistoryItemDataPack cardHistoryItemDataPack = (CardHistoryItemDataPack)MsgPack.Deserialize(typeof(CardHistoryItemDataPack), new System.IO.MemoryStream(www.bytes));
			
			// An empty history skips row setup. The rows keep their current state, and only the
			// empty label and the buttons update.
			if(cardHistoryItemDataPack.allCount == 0)
			{
				EmptyCardPageContents();
				return;
			}
			
			SetPageContents(cardHistoryItemDataPack);
		}, (req) =>
		{
			// Any failed request leaves this page for the error scene.
			ErrorSceneManager.GotoErrorScene(null);
		});
    }
	
	void EmptyCardPageContents()
	{
		lblNoneItem.SetActive(true);
		CheckPageNate();
	}
	
    void SetPageContents(CardHistoryItemDataPack cardHistoryItemDataPack)
    {
        // The page size is fixed at 50 whatever the server sent, which matches the pool size.
        cardHistoryItemDataPack.limit = 50;
        limit = cardHistoryItemDataPack.limit;
        // Index of the last page. With allCount 120, (120-1)/50 = 2, so pages are 0..2 and the
        // label reads "1/3". A count of 50 gives 0, and 51 gives 1.
        maxPageNum = cardHistoryItemDataPack.allCount > 0 ? (cardHistoryItemDataPack.allCount-1) / cardHistoryItemDataPack.limit : 0 ;

        for(int i=0; i<cardHistoryItemDataPack.limit; i++){

            // Rows beyond the returned entries are hidden, so a short last page shows no rows left
            // over from the previous page.
            if(i < cardHistoryItemDataPack.list.Count)
            {
                cardHistoryElements[i].SetActive(true);
                cardHistoryElements[i].GetComponent<WgtCardHistoryDesc>().Init(cardHistoryItemDataPack.list[i]);
            }
            else
            {
                cardHistoryElements[i].SetActive(false);
            }
        }
		
		// The grid is repositioned after the active rows change so hidden rows leave no gaps, then
		// the list scrolls back to its start.
		gridItem.Reposition();
        scrollItemList.ResetPosition();

        CheckPageNate();
        lblPageNum.text = string.Format("{0}/{1}", nowPageNum + 1, maxPageNum + 1);
        lblNoneItem.SetActive(cardHistoryItemDataPack.allCount <= 0);
        PnlLoadingShort.self.LoadEnd();
    }
    
    private void SetPageNateActive(UIButton btn, bool actitve)
    {
        if(actitve)
        {
            btn.enabled = true;
            // The default and disabled colours are set together, so the tint matches the enabled
            // state either way.
            btn.defaultColor = Color.white;
            btn.disabledColor = Color.white;
        }
        else
        {
            btn.enabled = false;
            btn.defaultColor = Color.gray;
            btn.disabledColor = Color.gray;
        }
    }

    /// <summary>
    /// 次のページへ
    /// </summary>
    public void OnClickNextPage()
    {
        if(nowPageNum >= maxPageNum){
            return;
        }
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

        nowPageNum++;
        LoadListItemData();
    }

    /// <summary>
    /// 一つ前のページへ
    /// </summary>
    public void OnClickPrevPage()
    {
        if(nowPageNum <= 0){
            return;
        }
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

        nowPageNum--;
        LoadListItemData();
    }
	
	// 戻る
	public void OnClickReturn()
	{
		//AndroidBackButton判定終了
		AndroidBackButtonMgr.self.Pop();
		//戻るボタンが押された際のイベント追加を終了する(押された際の処理)
		
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f, false);

        PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
	}

    /// <summary>
    /// ボタンが押せる状態かチェック
    /// </summary>
    public void CheckPageNate()
    {
        // Prev is active from page 1 onward, and Next is active until maxPageNum. With a single
        // page both stay off.
        SetPageNateActive(btnPrev, nowPageNum > 0);
        SetPageNateActive(btnNext, nowPageNum < maxPageNum);
    }
}
