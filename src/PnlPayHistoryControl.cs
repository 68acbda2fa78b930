/*
 * Purchase history screen that shows one page of entries at a time, with next and previous
 * buttons. Start builds a fixed pool of 50 row widgets under the grid and loads page 0. Each page
 * change fetches that page's slice by offset and deserializes the msgpack reply into
 * PayHistoryDataPack. The SetPageContents coroutine then loads each row's icon from an asset
 * bundle before filling and showing the row. Page bounds come from the server's limit and
 * allCount, and the pager buttons are updated after every load.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameDevWare.Serialization;//msgpackはこれ

/// <summary>
/// 購入履歴画面制御クラス
/// </summary>
public class PnlPayHistoryControl : PageBaseControl
{
    /* 購入履歴リスト */
    [SerializeField]
    private UIButton btnNext = null;
    [SerializeField]
    private UIButton btnPrev = null;
    [SerializeField]
    private UIGrid   gridItem = null;
    [SerializeField]
    private UILabel  lblPageNum = null;
    [SerializeField]
    private GameObject lblNoneItem = null;

    private UIScrollView scrollItemList = null;
    private int nowPageNum = 0;
    private int maxPageNum = 0;
    /// <summary>
    /// Pool of reusable rows. SetPageContents indexes it up to the server's limit, so that limit
    /// has to stay at or below this length.
    /// </summary>
    private GameObject[] payHistoryElements = new GameObject[50];
    private int limit = 50;

    //APIにアクセスするURLに必要なパラメーター作成メソッド
    private string GetPostParams()
    {
        string post = string.Empty;
        // The offset is the page index times the page size: page index 2 with limit 50 gives
        // offset=100.
        post += string.Format("{0}={1}", "offset", nowPageNum * limit);
        return post;
    }
    

    public override void Awake()
    {
        base.Awake();
    }

	// Use this for initialization
	void Start ()
    {
        init();
        //バックキー制御登録
        AndroidBackButtonMgr.self.Push(this, "OnClickReturn");
        //リスト作成
        for (int i = 0; i < payHistoryElements.Length; i++)
        {
            var payHistoryElement = Instantiate(Resources.Load("Prefabs/SceneMenu/PayHistory/WgtPayHistoryDesc")) as GameObject;
            gridItem.AddChild(payHistoryElement.transform);
            payHistoryElement.transform.localScale = Vector3.one;
            payHistoryElements[i] = payHistoryElement;
            // Rows start hidden and are shown only when a page has data for them.
            payHistoryElement.SetActive(false);
        }

        scrollItemList = gridItem.GetComponentInParent<UIScrollView>();

        //先頭ページ
        SetPageNateActive(btnPrev, false);
        SetPageNateActive(btnNext, false);
        this.LoadListItem();

        //ロード画面終了
        PnlLoading.self.LoadEnd();
	}

	void OnDestroy()
	{
        payHistoryElements = null;
        destroy();
	}

    /// <summary>
    /// 購入履歴リスト情報の読み込み開始
    /// </summary>
    private void LoadListItem()
    {
        HttpClient.Get(
            UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.PAY_HISTORY] + "?msgpack=1&" + GetPostParams(),
            delegate(HttpClient.Request www) {
                // The reply is msgpack because the URL asks for msgpack=1; a failed request goes
                // to the error scene instead.
                PayHistoryDataPack payHistoryDataPack = MsgPack.Deserialize<PayHistoryDataPack>(new System.IO.MemoryStream(www.bytes));
                StartCoroutine(this.SetPageContents(payHistoryDataPack.data));
            },
            delegate(HttpClient.Request www){
                ErrorSceneManager.GotoErrorScene(null); return;
            }
        );
    }

    //購入履歴ページ作成
    private IEnumerator SetPageContents(PayHistoryItemDataPack payHistoryDataPack)
    {
        if (0 < payHistoryDataPack.limit)
        {
            // Last page index. For example, allCount 120 with limit 50 gives (120-1)/50 = 2, shown
            // as pages 1 to 3; with no entries it is 0. A zero limit leaves the previous
            // maxPageNum.
            maxPageNum = (payHistoryDataPack.allCount > 0) ? (payHistoryDataPack.allCount - 1) / payHistoryDataPack.limit : 0;
        }
        // The server's page size replaces the default, so the next offset is computed with it.
        limit = payHistoryDataPack.limit;

        lblNoneItem.SetActive((payHistoryDataPack.allCount <= 0));
        lblPageNum.text = string.Format("{0}/{1}", nowPageNum + 1, maxPageNum + 1);
        for (int i = 0; i < payHistoryDataPack.limit; i++)
        {
            if (payHistoryDataPack.list != null && i < payHistoryDataPack.list.Count)
            {
                // The icon name is built from category and id, each zero padded to three digits:
                // category 2 and id 15 give icon_c002_id015_s.
                var assetName = "icon_c" + payHistoryDataPack.list[i].itemCategory.ToString("D3");
                assetName += "_id" + payHistoryDataPack.list[i].itemId.ToString("D3") + "_s";
                // Waits for the texture before Init, so the row already has its icon when it is
                // shown.
                yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.ICON), (Texture texture)=>{ payHistoryDataPack.list[i].texIcon = texture; });
                payHistoryElements[i].GetComponent<WgtPayHistoryDesc>().Init(payHistoryDataPack.list[i]);
                payHistoryElements[i].SetActive(true);
                gridItem.Reposition();
            }
            else
            {
                // Rows beyond the returned list are hidden, so entries from a previous page do not
                // remain visible.
                payHistoryElements[i].SetActive(false);
            }
        }

        gridItem.Reposition();
        scrollItemList.ResetPosition();

        CheckPageNate();
    }

    /// <summary>
    /// ページャーのアクティブ判定
    /// </summary>
    private void SetPageNateActive(UIButton btn, bool actitve)
    {
        if (actitve)
        {
            btn.enabled = true;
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
    /// NEXTページへ
    /// </summary>
    public void OnClickNextPage()
    {
        // The bound check uses maxPageNum from the last load; the page index changes before the
        // new request returns.
        if (nowPageNum < maxPageNum)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            nowPageNum++;
            LoadListItem();
        }
    }

    /// <summary>
    /// BACKページへ
    /// </summary>
    public void OnClickPrevPage()
    {
        if (0 < nowPageNum)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
            nowPageNum--;
            LoadListItem();
        }
    }

    /// <summary>
    /// マイページへ戻る
    /// </summary>
    public void OnClickReturn()
    {
        AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
        PageManager.LoadPage(PageManager.Pages.MyPage, 0.2f);
    }

    /// <summary>
    /// ページャー判定
    /// </summary>
    public void CheckPageNate()
    {
        SetPageNateActive(btnPrev, (0 < nowPageNum));
        SetPageNateActive(btnNext, (nowPageNum < maxPageNum));
    }
}
