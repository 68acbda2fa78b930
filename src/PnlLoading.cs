/*
 * Full-screen loading overlay run by a state machine that Update steps each frame. LoadStart shows
 * the overlay and enters LOAD, where the ring sprites spin. LoadEnd plays a sound and switches to
 * LOAD_ENDSTART, which starts two scale tweens once 0.5 s have passed since LoadStart. The tweens'
 * finish callbacks, counted in OnFinishedTweenFadeIn, widen the bars and then hide everything in
 * LOAD_END_WAIT, which GetLoadEnd reports. UpdataPos refits the overlay to the UI root when the
 * active scene changes.
 */
using UnityEngine;

public class PnlLoading : MonoBehaviour
{
    private enum ACTION
    {
        NONE,
        LOAD,
        LOAD_ENDSTART,
        LOAD_END,
        LOAD_END_WAIT,
    }

    private const  float actionTime = 0.5f;
    [HideInInspector]
    public static PnlLoading self;
    [SerializeField]
    private GameObject alphaObg;
    [SerializeField]
    private TweenScale[] tweenFadeInObj = new TweenScale[2];
    [SerializeField]
    private UILabel lbl_load;
    [SerializeField]
    private UISprite[] spr_Ring = new UISprite[8];
    private string strLoading = "Now Loading...";
    private string sceneName = string.Empty;
    private float actionStartTime;
    private float loadStartTime;
    private ACTION action = ACTION.NONE;
    /// <summary>
    /// Spin speed in degrees per second for each ring. Load indexes this array with spr_Ring's
    /// indices, so it needs at least as many entries as spr_Ring.
    /// </summary>
    private float[] limitTime = { 18.75f, 37.5f, 90.375f, 46.875f, 45.0f, 120.0f, 105.75f, 135.375f };
    private Vector2 wgtSize;
    private GameObject UiRoot;
    private Transform singleton_trs;
    private bool useLoad = false;
    private int finishTweenCnt = 0;
    public int downMax = 0;
    public int downCount = 0;
    public bool _isDownload = false;
    public bool isDownload
    {
        get { return _isDownload; }
        set { _isDownload = value; }
    }

    //-------------------------------------------------------------------------------

    void Awake()
    {
        if (self != null) {
            Debug.LogError("PnlLoading is singlton");
        }
        self = this;

        alphaObg.SetActive(false);
    }

    //-------------------------------------------------------------------------------

    void OnDestroy()
    {
        self = null;
    }

    //-------------------------------------------------------------------------------

    void Start()
    {
    }

    //-------------------------------------------------------------------------------

    void Update ()
    {
        NowAction();
    }

    //-------------------------------------------------------------------------------

    private void NowAction()
    {
        // LOAD_ENDSTART and LOAD_END still call Load, so the rings keep spinning during the
        // fade-out; LOAD_END_WAIT does nothing.
        switch (action) {
            case ACTION.NONE:            { break; }
            case ACTION.LOAD:            { Load();                                break; }
            case ACTION.LOAD_ENDSTART:   { Load(); Load_EndStart();               break; }
            case ACTION.LOAD_END:        { Load(); Load_End();                    break; }
            case ACTION.LOAD_END_WAIT:   { Load_End_Wait();                       break; }
        }
    }

    //-------------------------------------------------------------------------------

    /// <summary>
    /// 回転
    /// </summary>
    private void Load()
    {
        const float interval = 2.5f;
        float elapsed = Time.realtimeSinceStartup - actionStartTime;

        //アニメーション
        for (int i = 0; i < spr_Ring.Length; i++)
        {
            // Even-indexed rings turn one way and odd ones the other; for example, ring 2 turns
            // -90.375 degrees per second.
            float rota = (i % 2 == 0) ? -1.0f : 1.0f;
            Vector3 localRot = new Vector3(0.0f, 0.0f, Time.deltaTime * rota * limitTime[i]);
            spr_Ring[i].transform.localEulerAngles += localRot;
        }

        if (elapsed > interval)
        {
            actionStartTime = Time.realtimeSinceStartup;
        }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// フェードアウト開始
    /// </summary>
    private void Load_EndStart()
    {
        // Timed from LoadStart, not from LoadEnd, so if loading took longer than 0.5 s the tweens
        // start on the first frame after LoadEnd.
        float time = Time.realtimeSinceStartup - loadStartTime;
        if (time > actionTime)
        {
            SetAction(ACTION.LOAD_END);

            //トゥイーン
            tweenFadeInObj[0].from = new Vector3(0.1f, 0.01f, 1);
            // Tween 0 grows a thin horizontal bar to full width and tween 1 grows a thin vertical
            // bar to full height. ResetToBeginning replays each one from these new start values.
            tweenFadeInObj[0].to = new Vector3(1, 0.01f, 1);
            tweenFadeInObj[1].from = new Vector3(0.01f, 0.1f, 1);
            tweenFadeInObj[1].to = new Vector3(0.01f, 1, 1);
            finishTweenCnt = 0;

            for (int i = 0; i < tweenFadeInObj.Length; i++)
            {
                tweenFadeInObj[i].gameObject.SetActive(true);
                tweenFadeInObj[i].enabled = true;
                tweenFadeInObj[i].ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// finishTweenCnt counts calls since Load_EndStart reset it. The first call resizes both bars
    /// to the overlay and relaunches them from bar shape to full scale. Any later call hides the
    /// bars and the overlay and moves to LOAD_END_WAIT.
    /// </summary>
    public void OnFinishedTweenFadeIn()
    {
        finishTweenCnt++;
        if (finishTweenCnt == 1)
        {
            for (int i = 0; i < tweenFadeInObj.Length; i++)
            {
                //縦、横ひもののやつのサイズを幅キャンバスサイズにして広げる
                UITexture tex = tweenFadeInObj[i].GetComponent<UITexture>();
                tex.width = alphaObg.GetComponent<UIWidget>().width;
                tex.height = alphaObg.GetComponent<UIWidget>().height;

                tweenFadeInObj[i].enabled = true;

                tweenFadeInObj[i].from = tweenFadeInObj[i].to;
                tweenFadeInObj[i].to = Vector3.one;
                tweenFadeInObj[i].ResetToBeginning();
            }
        }
        else
        {
            SetAction(ACTION.LOAD_END_WAIT);

            for (int i = 0; i < tweenFadeInObj.Length; i++)
            {
                tweenFadeInObj[i].gameObject.SetActive(false);
            }

            alphaObg.SetActive(false);
        }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// フェードアウト
    /// </summary>
    private void Load_End()
    {
        //==========フェードする===========
        if (alphaObg.GetComponent<UIWidget>().alpha <= 0.0f)
        {
            // Waits for the overlay widget's alpha to reach zero, then unloads unused assets,
            // hides the overlay and restores alpha to 1 for the next LoadStart.
            Resources.UnloadUnusedAssets();
            SetAction(ACTION.LOAD_END_WAIT);
            alphaObg.SetActive(false);
            alphaObg.GetComponent<UIWidget>().alpha = 1.0f;
        }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 待つだけ
    /// </summary>
    private void Load_End_Wait()
    {

    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// ローディング開始
    /// </summary>
    public void LoadStart()
    {
        // The refit runs before the early return, so a scene change is handled even while the
        // overlay is up. A second LoadStart while visible leaves state and timers untouched.
        UpdataPos();

        if (alphaObg.activeSelf) {
            return;
        }
        useLoad = true;
        SetAction(ACTION.LOAD);

        loadStartTime = Time.realtimeSinceStartup;
        actionStartTime = Time.realtimeSinceStartup;
        alphaObg.GetComponent<TweenAlpha>().enabled = false;
        alphaObg.GetComponent<TweenAlpha>().from = 1;
        alphaObg.SetActive(true);

        lbl_load.text = strLoading;
    }
    
    //-------------------------------------------------------------------------------
    /// <summary>
    /// ローディング終了
    /// </summary>
    public void LoadEnd()
    {
        // useLoad makes LoadEnd act once per LoadStart; a call without a preceding LoadStart does
        // nothing.
        if (useLoad)
        {
            SoundManager.Instance.PlaySE(SoundConfig.SE_Type.CROSS_IN);
            useLoad = false;
            SetAction(ACTION.LOAD_ENDSTART);
        }
    }


    private void UpdataPos()
    {
        string sceneName_ = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Refits once per scene name. If UIRoot.list or its first entry is missing, only a log is
        // written and sceneName is left unchanged, so the next call tries again.
        if (sceneName == sceneName_) {
            return;
        }

        if (UIRoot.list != null) {
            if (UIRoot.list[0] != null) {
                UiRoot = UIRoot.list[0].gameObject;
                singleton_trs = this.gameObject.transform.parent;

				UnityEngine.Debug.Log("PnlLoading::list[0]SET::Name::" + UiRoot.name);

                wgtSize = UiRoot.GetComponent<UIPanel>().GetWindowSize();

                // The object is briefly parented under the UI root to take zero position and unit
                // scale there, then returned to its parent. Because setting parent keeps world
                // values, it keeps that placement.
                this.gameObject.transform.parent = UiRoot.transform;
                this.gameObject.transform.localPosition = Vector3.zero;
                this.gameObject.transform.localScale = Vector3.one;
                this.gameObject.transform.parent = singleton_trs;

                // The overlay and its collider are sized to the root panel's window so they cover
                // the whole screen.
                alphaObg.GetComponent<UIWidget>().width = (int)wgtSize.x;
                alphaObg.GetComponent<UIWidget>().height = (int)wgtSize.y;
                alphaObg.GetComponent<BoxCollider>().size = new Vector3(wgtSize.x, wgtSize.y, 0);

                sceneName = sceneName_;
            }
            else {
                UnityEngine.Debug.Log("PnlLoading::NOSET::list[0]::NULL");
            }
        }
        else {
            UnityEngine.Debug.Log("PnlLoading::NOSET::list::NULL");
        }
    }


    //-------------------------------------------------------------------------------

    private void SetAction( ACTION action_)
    {
        action = action_;
    }

    //-------------------------------------------------------------------------------

    public bool GetLoadEnd()
    {
        return (action == ACTION.LOAD_END_WAIT);
    }
}
