/*
 * Fills a scroll view with purchase-history rows, each cloned from a row template with three label
 * clones inside it, adding one row per frame. Init activates the panel and starts the loading
 * coroutine, and OnFinish_WindowOpen starts it again. The flag f gates row creation: Start clears
 * it, and the back button sets it before hiding the panel, so later loads add nothing. Row and
 * label text comes from fixed strings in the coroutine, not from any data.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class PnlBuyHistroy : MonoBehaviour
{
    //　Object設定
    [SerializeField]
    GameObject window;
    [SerializeField]
    UIScrollView scview;
    [SerializeField]
    GameObject tab;
    [SerializeField]
    GameObject label;
    /// <summary>
    /// When true, LoadHistory creates no rows. Only OnClick_BackBtn sets it and only Start clears
    /// it.
    /// </summary>
    bool f;
    // Use this for initialization
    public void Init()
    {

        gameObject.SetActive(true);
        // Each start of LoadHistory while f is false appends another ten rows under the scroll
        // view, because existing rows are never removed. Init and OnFinish_WindowOpen both start
        // it.
        StartCoroutine(LoadHistory());
    }
    void Start()
    {
        // The row and label templates stay hidden, so only the clones show. Each clone is
        // activated explicitly after it is created.
        label.gameObject.SetActive(false);
        tab.gameObject.SetActive(false);
        gameObject.SetActive(false);
        f = false;
    }
    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadHistory()
    {
        int histroyMax = 10;
        string base_str = "購入履歴";
        string base_pack = "スタンダードパック";
        string base_Num = "8個";
        string base_Day = "2016/04/20";
        Vector3 startVec3 = new Vector3(0, 0, 0);
        float tab_offsetY = 0;
        TweenAlpha alpha_ = window.GetComponent<TweenAlpha>();
        TweenScale scale_ = window.GetComponent<TweenScale>();

        if(f == false)
        { 
        for (int i = 0; i < histroyMax; i++)
        {
            //　Obj作成
            GameObject Obj_history = NGUITools.AddChild(scview.gameObject, tab);
            // Rows stack downward from the origin by the summed heights of the rows before them.
            // For example, rows 100 high land at y 0, -100, -200 and so on.
            Vector3 vec3_ = startVec3 + Vector3.down * tab_offsetY;
            Obj_history.gameObject.SetActive(true);
            Obj_history.transform.localPosition = vec3_;
            // The offset grows after this row is placed, using the height of the row's UISprite.
            // The template therefore needs a UISprite.
            tab_offsetY += Obj_history.GetComponent<UISprite>().height;
            //　タブ内Obj作成-Start-
            {
                // Each row gets three label clones parented to it, and each clone's UILabel text
                // is set before it is activated.
                GameObject Obj_lbl = NGUITools.AddChild(Obj_history, label);
                {
                    Vector3 lblVec3_ = new Vector3(-500, 0, 0);
                }
                {
                    string lblText_ = base_pack;
                    Obj_lbl.GetComponent<UILabel>().text = lblText_;
                }
                Obj_lbl.gameObject.SetActive(true);
            }
            {
                GameObject Obj_lbl = NGUITools.AddChild(Obj_history, label);
                {
                    Vector3 lblVec3_ = new Vector3(50, 0, 0);
                }
                {
                    string lblText_ = base_Num;
                    Obj_lbl.GetComponent<UILabel>().text = lblText_;
                }
                Obj_lbl.gameObject.SetActive(true);
            }
            {
                GameObject Obj_lbl = NGUITools.AddChild(Obj_history, label);
                {
                    Vector3 lblVec3_ = new Vector3(400, 0, 0);
                }
                {
                    string lblText_ = base_Num;
                    Obj_lbl.GetComponent<UILabel>().text = lblText_;
                }
                Obj_lbl.gameObject.SetActive(true);
            }
            //　タブ内Obj作成-End-
            yield return new WaitForSeconds(Time.deltaTime);
        }
        }
        // Reached immediately when f is true, so no rows are built.
        yield break;
    }

    public void OnClick_BackBtn(GameObject obj_)
    {
        // Setting f before deactivating keeps any later OnFinish_WindowOpen or Init from adding
        // rows.
        f = true;
        gameObject.SetActive(false);
    }
    public void OnFinish_WindowOpen()
    {
        // Starts a second build on top of any rows Init already produced while f is false.
        StartCoroutine(LoadHistory());
    }
    public void OnFinish_WindowClose()
    {

    }
}
