/*
 * Shows a paged picker of degrees. OpenDegreeDialog fetches the list from the server in offset
 * batches, with GET_DEGREE appending each batch to Data. It then loads every icon texture and
 * fills the degreeObj slots with 12 entries per page. Later page changes, from the buttons or from
 * a horizontal swipe, only redraw slots from the cached Data in LoadDegreeIcon, and the BtnManager
 * lock together with cor keeps a second change from starting mid-redraw. WgtDegree slots report
 * taps back through SetSelectDegreeData and OpenConditionsDialog, and OnClickSelectDegree passes
 * the chosen ID and texture to PnlProfileControl, which Start must have found first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ProfileAvatarData
{
    //-------------------------------------------------------------------------
    //-- Member Field
    //-------------------------------------------------------------------------
    public string id;
    public string avatarName;
    public Texture texAvatar;
}

public class DegreeData
{
    //-------------------------------------------------------------------------
    //-- Member Field
    //-------------------------------------------------------------------------
    public int degreeID;
    public Texture texIcon;
    public string name;
    public string description;
    public bool have;
    public bool used;
}

public class PnlDegreeSelectDialog : MonoBehaviour
{
    //-------------------------------------------------------------------------
    //-- Define Number
    //-------------------------------------------------------------------------
    private const int FrickLength = 30;

    //-------------------------------------------------------------------------
    //-- Member Field
    //-------------------------------------------------------------------------
    [SerializeField] private GameObject[] degreeObj = new GameObject[12];
    [SerializeField] private TweenScale tweenDialog;
    [SerializeField] private UIGrid gridIcon;
    [SerializeField] private UILabel lblPageNum;
    [SerializeField] private UIButton btnNext;
    [SerializeField] private UIButton btnPrev;

    [SerializeField] private UITexture SelectTex;
    [SerializeField] private UILabel SelectName;
    [SerializeField] public Texture baseTex;

    [SerializeField] private TweenScale ConditionsDialog;
    [SerializeField] private UILabel DegreeName;
    [SerializeField] private UILabel LabelConditions;

    private PnlProfileControl control;
    private BtnManager btnManager;

    /// <summary>
    /// One-based page index; slot i of page p shows Data[i + (p-1)*12].
    /// </summary>
    private int nowPageNum;
    private int maxPageNum;
    private float start_;
    private float end_;
    private bool _DragF;
    private bool _PreesF;
    private bool tweenDialogFlg;
    /// <summary>
    /// Every degree fetched for the current opening, in server order; cleared on each
    /// OpenDegreeDialog and filled only by GET_DEGREE.
    /// </summary>
    private List<DegreeData> Data = new List<DegreeData>();

    private DegreeData selectDegreeData;
    private Coroutine cor;

    private Connect.WaitForPost post;
    private LitJson.JsonData jsonData;
    private int DLNum;
    /// <summary>
    /// Batch size read from the server's "limit"; it stays 0 until a non-empty response arrives and
    /// is not reset between openings.
    /// </summary>
    private int objMax;
    /// <summary>
    /// Current choice as a string that must parse as an int, since page drawing compares it through
    /// int.Parse; SetSelectDegreeData stores it padded to three digits, e.g. "007".
    /// </summary>
    private string selectDegreeID;

    /// <summary>
    /// Written by WgtDegree when a swipe starts over a slot, so FrickPage sees the same coordinates
    /// whether the drag began on the panel or on an icon.
    /// </summary>
    public float Start_ { set { start_ = value; } }

    public float End_ { set { end_ = value; } }

    /// <summary>
    /// Set when a drag begins on a slot so the release that ends it is not also taken as a tap;
    /// WgtDegree clears it in OnClickDegreeIcon.
    /// </summary>
    public bool DragF { get { return _DragF; } set { _DragF = value; } }

    /// <summary>
    /// Set after a long press opened the conditions window, so the drag end that follows is ignored
    /// instead of flipping the page.
    /// </summary>
    public bool PreesF { get { return _PreesF; } set { _PreesF = value; } }

    public string setSelectDegreeID { set { selectDegreeID = value; } }

    //-------------------------------------------------------------------------
    //-- Unity Event
    //-------------------------------------------------------------------------
    private void Start()
    {
        control = GetComponentInParent<PnlProfileControl>();
        btnManager = control.GetBtnManager();
    }

    private void OnDestroy()
    {
        btnManager = null;
    }

    //-------------------------------------------------------------------------
    //-- Member method
    //-------------------------------------------------------------------------
    public void OpenDegreeDialog()
    {
        // Makes the coming load play the opening tween once; page changes leave this false.
        tweenDialogFlg = true;

        nowPageNum = 1;
        Data.Clear();

        // The starting selection is the user's current degree, so its slot is drawn as used.
        selectDegreeID = control.userData.degreeID;

        StartCoroutine("LoadInitDegreeIcon");
    }

    //ページ送りに必要なデータを一旦ロード
    private IEnumerator LoadInitDegreeIcon()
    {
        //-- ローディング開始
        PnlLoadingShort.self.LoadStart();
        // The first request uses DLNum 0, so it asks for offset 0 whatever objMax holds.
        DLNum = 0;

        //肩書きを取得して保存
        post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_DEGREE, Connect.ResultType.JSON, true, false, GET_DEGREE, null, 3f);

        yield return post;

        //残りの肩書きを順に取得
        DLNum = 1;
        // Keeps fetching while every batch so far came back full. With limit 20, after 20 items
        // 20/20+1 = 2 exceeds DLNum 1, so offset 20 is fetched; if that returns 5 the count is 25,
        // 25/20+1 = 2 equals DLNum 2 and the loop ends. An empty response adds nothing and stops
        // it the same way, and while objMax is 0 no further request is made.
        while (objMax > 0 && DLNum < (Data.Count/objMax)+1 )
        {
            //肩書きを取得して保存
            post = new Connect.WaitForPost(ConnectConfig.ApiType.GET_DEGREE, Connect.ResultType.JSON, true, false, GET_DEGREE, null, 3f);

            yield return post;

            DLNum++;
        }

        // Ceiling of Count/12: 25 entries give 2 full pages plus one more, so 3.
        maxPageNum = Data.Count / 12;

        if (Data.Count % 12 != 0)
        {
            maxPageNum += 1;
        }

        //全データのアイコンをロードし、使用中のデータを保持
        for (int iconCnt = 0; iconCnt < Data.Count; iconCnt++)
        {
            int degreeID = Data[iconCnt].degreeID;
            // Unowned degrees load the "000" asset instead of their own, and owned ones use the ID
            // padded to three digits, e.g. 7 becomes "007".
            string assetName = (Data[iconCnt].have) ? degreeID.ToString("D3") : "000";
            //肩書きアイコンのロード
            yield return
            AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(
                AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.DEGREE),
                texture =>
                {
                    Data[iconCnt].texIcon = texture;
                }, false
            );

            //使っているIDを見つけたら値を入れておく
            if (degreeID == int.Parse(selectDegreeID))
            {
                // When a degree matches selectDegreeID, the preview and selectDegreeData start on
                // it, so OnClickSelectDegree has data to pass back even if nothing is tapped.
                SelectTex.mainTexture = Data[iconCnt].texIcon;
                selectDegreeData = Data[iconCnt];
            }
        }

        // Same slot filling as LoadDegreeIcon, run here once all icons exist.
        for (int iconCnt = 0; iconCnt < degreeObj.Length; iconCnt++)
        {
            if ((iconCnt + ((nowPageNum - 1) * 12)) < Data.Count)
            {
                int degreeID = Data[iconCnt + (nowPageNum - 1) * 12].degreeID;
                DegreeData data = new DegreeData();
                // This is the list entry itself, so setting used changes Data and the slot shares
                // that object.
                data = Data[iconCnt + (nowPageNum - 1) * 12];

                if (degreeID == int.Parse(selectDegreeID))
                {
                    data.used = true;
                }
                else
                {
                    data.used = false;
                }

                degreeObj[iconCnt].SetActive(true);
                degreeObj[iconCnt].GetComponent<WgtDegree>().SetDegreeIconStatus(this, data);
            }
            else
            {
                // Slots past the end of Data are hidden; with 33 entries, page 3 fills slots 0–8
                // from Data[24..32] and hides slots 9–11.
                degreeObj[iconCnt].SetActive(false);
            }
        }
        lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;

        if (tweenDialogFlg)
        {
            tweenDialogFlg = false;
            tweenDialog.gameObject.SetActive(true);
            tweenDialog.enabled = true;
            tweenDialog.ResetToBeginning();
        }

        // Clears the BtnManager lock so buttons respond again; the page buttons set it before a
        // redraw.
        btnManager.SetUsedBtn(false);

        PnlLoadingShort.self.LoadEnd();

        yield break;
    }

    //肩書きアイコンのロード
    private IEnumerator LoadDegreeIcon()
    {
        // Redraws the current page from cached Data without any network request or asset loading.
        for (int iconCnt = 0; iconCnt < degreeObj.Length; iconCnt++)
        {
            if ((iconCnt + ((nowPageNum - 1) * 12)) < Data.Count)
            {
                int degreeID = Data[iconCnt + (nowPageNum - 1) * 12].degreeID;
                DegreeData data = new DegreeData();
                data = Data[iconCnt + (nowPageNum - 1) * 12];

                if (degreeID == int.Parse(selectDegreeID))
                {
                    data.used = true;
                }
                else
                {
                    data.used = false;
                }

                degreeObj[iconCnt].SetActive(true);
                degreeObj[iconCnt].GetComponent<WgtDegree>().SetDegreeIconStatus(this, data);
            }
            else
            {
                degreeObj[iconCnt].SetActive(false);
            }
        }
        lblPageNum.text = "Page " + nowPageNum + "/" + maxPageNum;

        if (tweenDialogFlg)
        {
            tweenDialogFlg = false;
            tweenDialog.gameObject.SetActive(true);
            tweenDialog.enabled = true;
            tweenDialog.ResetToBeginning();
        }

        btnManager.SetUsedBtn(false);

        PnlLoadingShort.self.LoadEnd();

        // Clearing cor lets OnClickNextPage and OnClickPrevPage accept the next page change.
        cor = null;

        yield break;
    }

    //条件ウィンドウの表示
    public void OpenConditionsDialog(DegreeData data)
    {
        // Registers the close handler so the Android back key closes this window;
        // OnClickConditionsDialogOk pops it again.
        AndroidBackButtonMgr.self.Push(this, "OnClickConditionsDialogOk");

        ConditionsDialog.gameObject.SetActive(true);
        ConditionsDialog.enabled = true;
        ConditionsDialog.ResetToBeginning();

        // Unowned degrees keep their name hidden but still show the description.
        DegreeName.text = (data.have) ? data.name : "？？？";
        LabelConditions.text = data.description;
    }

    //条件ウィンドウを閉じる
    public void OnClickConditionsDialogOk()
    {
        AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
        ConditionsDialog.gameObject.SetActive(false);
    }

    //選択中の肩書きのアイコンを変更する
    public void SetSelectDegreeData(DegreeData data)
    {
        selectDegreeData = data;
        // Stored in the same three-digit form used for the slot comparison below and when handing
        // the choice back.
        selectDegreeID = selectDegreeData.degreeID.ToString("D3");

        SelectTex.mainTexture = selectDegreeData.texIcon;

        // Walks every slot, visible or hidden, and marks only the one whose degree ID matches, so
        // the used mark moves without redrawing the page.
        for (int index = 0; index < degreeObj.Length; index++)
        {
            DegreeData degree = degreeObj[index].GetComponent<WgtDegree>().GetDegreeData();
            if (selectDegreeID == degree.degreeID.ToString("D3"))
            {
                //使用中にする
                degreeObj[index].GetComponent<WgtDegree>().SetDegreeSelectIcon(true);
            }
            else
            {
                //使用中にしない
                degreeObj[index].GetComponent<WgtDegree>().SetDegreeSelectIcon(false);
            }
        }
    }

    //ウィンドウのOKボタンを押したら元の画面にアイコン情報を渡す
    public void OnClickSelectDegree()
    {
        // Ignored while a page redraw holds the lock.
        if (!btnManager.GetUsedBtn())
        {
            AndroidBackButtonMgr.self.Pop();
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            if (selectDegreeData != null)
            {
                // Passes the ID as a three-digit string with the already loaded texture; this
                // method closes the dialog itself only when nothing is selected.
                control.SetDegreeIcon(selectDegreeData.degreeID.ToString("D3"), selectDegreeData.texIcon);
            }
            else
            {
                CloseDegreeSelectDialog();
            }
        }
    }

    //肩書き選択画面を閉じる
    public void CloseDegreeSelectDialog()
    {
        DownLoadManager.ResetDic();
        tweenDialog.gameObject.SetActive(false);
    }

    //次のページへ
    public void OnClickNextPage()
    {
        // A page change needs both the lock free and no redraw coroutine running; the lock is
        // taken before the coroutine starts.
        if (!btnManager.GetUsedBtn() && cor == null)
        {
            btnManager.SetUsedBtn(true);
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            // Paging wraps: Next on the last page goes to page 1.
            if (nowPageNum < maxPageNum)
            {
                ++nowPageNum;
            }
            else
            {
                nowPageNum = 1;
            }
            cor = StartCoroutine("LoadDegreeIcon");
        }
    }

    //前のページへ
    public void OnClickPrevPage()
    {
        if (!btnManager.GetUsedBtn() && cor == null)
        {
            btnManager.SetUsedBtn(true);
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);

            // Prev on page 1 wraps to maxPageNum.
            if (nowPageNum > 1)
            {
                --nowPageNum;
            }
            else
            {
                nowPageNum = maxPageNum;
            }
            cor = StartCoroutine("LoadDegreeIcon");
        }
    }

    //スワイプ（タッチ）を押した座標の取得
    public void DragStart()
    {
        // Only the horizontal position matters for the swipe.
        start_ = Input.mousePosition.x;
    }

    //スワイプ（タッチ）を離した座標の取得
    public void DragEnd()
    {
        end_ = Input.mousePosition.x;

        FrickPage();
    }

    //スワイプの向きで、ページ送り
    public void FrickPage()
    {
        //スワイプが前と後ろのどっちにしたかを判断する
        float Distance = start_ - end_;
        // Distance is start minus end, so a leftward swipe of more than 30 pixels goes forward and
        // a rightward one goes back; start 400 and end 350 give 50 and the next page, while a
        // 20-pixel move does nothing.
        if (Distance > FrickLength)
        {
            //次ページへ
            OnClickNextPage();
        }
        else if (Distance < -FrickLength)
        {
            //前ページへ
            OnClickPrevPage();
        }
    }

    /// <summary>
    /// Shows a page button as usable in white or unusable in gray, setting both colors so the tint
    /// matches in either state.
    /// </summary>
    private void SetPagiNateBtnActive(UIButton btn, bool active)
    {
        if (active)
        {
            btn.GetComponent<UIButton>().enabled = true;
            btn.GetComponent<UIButton>().defaultColor = Color.white;
            btn.GetComponent<UIButton>().disabledColor = Color.white;
        }
        else
        {
            btn.GetComponent<UIButton>().enabled = false;
            btn.GetComponent<UIButton>().defaultColor = Color.gray;
            btn.GetComponent<UIButton>().disabledColor = Color.gray;
        }
    }

    /// <summary>
    /// Request and response callback for the degree API, run once per WaitForPost in
    /// LoadInitDegreeIcon.
    /// </summary>
    private void GET_DEGREE(ConnectStatus stat, ref ConnectContainer container)
    {
        switch (stat)
        {
            case ConnectStatus.INIT:
                // Sends the batch offset as DLNum*objMax; for example, with limit 20, DLNum 2 sends off=40.
                container.post.Add("off", (DLNum*objMax).ToString());

                break;
            case ConnectStatus.VALIDATE:
                break;
            //-- APIより結果を受信
            case ConnectStatus.FINISH:
                string text = container.text;
                UnityEngine.Debug.Log(text);
                jsonData = JsonMapper.ToObject(text);

                // A response counts only if data exists and both data and its list are non-empty;
                // otherwise nothing is added and objMax keeps its value.
                if (jsonData.Contains("data") && jsonData["data"] != null && jsonData["data"].Count != 0 && jsonData["data"]["list"].Count != 0)
                {
                    // The server's page size drives the offset of the next request and the stop
                    // condition in LoadInitDegreeIcon.
                    objMax = int.Parse(jsonData["data"]["limit"].ToString());
                    for (int i = 0; i < jsonData["data"]["list"].Count; ++i)
                    {
                        DegreeData d = new DegreeData();
                        d.degreeID = int.Parse(jsonData["data"]["list"][i]["id"].ToString());
                        d.name = jsonData["data"]["list"][i]["name"].ToString();
                        d.description = jsonData["data"]["list"][i]["description"].ToString();

                        // An own_title of 1 marks an owned degree; any other number means not
                        // owned.
                        d.have = (int.Parse(jsonData["data"]["list"][i]["own_title"].ToString()) == 1) ? true : false;

                        Data.Add(d);
                    }

                }

                break;
            // Errors add nothing, which ends the batch loop just as a short batch would.
            case ConnectStatus.ERROR:
                    break;
        }
    }
}
