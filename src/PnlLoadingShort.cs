/*
 * Lighter loading overlay driven by coroutines. LoadStart refits it to the UI root for the current
 * scene and shows it at zero alpha, then after 0.5 s fades it in over 0.3 s while Load cycles the
 * spinner sprite every half second. LoadEnd waits 0.5 s and fades out over 0.3 s, polling until
 * alpha reaches zero. It then unloads unused assets, hides the overlay, stops the spinner and sets
 * LOAD_END_WAIT for GetLoadEnd. The action field only records state; no Update reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PnlLoadingShort : MonoBehaviour
{
    #region enum

    private enum ACTION
    {
        NONE,
        LOAD_START,
        LOAD,
        LOAD_ENDSTART,
        LOAD_END,
        LOAD_END_WAIT,
    }

    #endregion
    #region const

    private const float actionTime = 0.5f;

    #endregion
    #region static

    public static PnlLoadingShort self;

    #endregion
    #region private

    [SerializeField]
    private GameObject alphaObg;
    [SerializeField]
    private UISprite sprLoading;
    private Coroutine cor;
    private Vector2 wgtSize;
    private GameObject UiRoot;
    private Transform singleton_trs;
    private ACTION action = ACTION.NONE;
    private string sceneName = string.Empty;
    private int nowObjNum;

    #endregion
    #region public
    #endregion
    #region protected
    #endregion
    #region MonoBehaviour

    /// <summary>
    /// self is overwritten by whichever instance wakes last, without any check.
    /// </summary>
    void Awake()
    {
        self = this;
        alphaObg.SetActive(false);
        alphaObg.GetComponent<UIWidget>().alpha = 0.0f;
    }

    // Use this for initialization
    void Start()
    {
    }

    #endregion
    #region public

    public void LoadStart()
    {
        UpdataPos();

        // If the overlay is already visible the call only refits and returns, so a repeated
        // LoadStart does not restart the coroutines.
        if (alphaObg.activeSelf) {
            return;
        }

        alphaObg.GetComponent<TweenAlpha>().from = 0.0f;
        alphaObg.SetActive(true);
        // Begin with a near-zero duration sets alpha to 0 almost at once.
        TweenAlpha.Begin(alphaObg, 0.0f, 0.001f);

        SetAction(ACTION.LOAD_START);
        StartCoroutine("Load_Start");
    }

    /// <summary>
    /// Runs without checking state, so each call starts its own Load_EndStart.
    /// </summary>
    public void LoadEnd()
    {
        StartCoroutine("Load_EndStart");
    }

    #endregion
    #region private

    private IEnumerator Load_Start()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("Load");
        TweenAlpha.Begin(alphaObg, 0.3f, 1.0f);

        yield break;
    }

    private IEnumerator Load()
    {
        int loadingCnt = 0;
        while (true)
        {
            // Counts 1, 2, 3, 4 and then wraps to 1, giving sprite names loading_01 to loading_04.
            loadingCnt++;
            if (loadingCnt == 5)
            {
                loadingCnt = 1;
            }
            sprLoading.spriteName = "loading_0" + loadingCnt;
            yield return new WaitForSeconds(0.5f);
            continue;
        }
    }

    private IEnumerator Load_EndStart()
    {
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(alphaObg, 0.3f, 0.0f);

        while(true) {
            //==========フェードする===========
            if (alphaObg.GetComponent<UIWidget>().alpha <= 0.0f) {
                Resources.UnloadUnusedAssets();
                SetAction(ACTION.LOAD_END_WAIT);
                alphaObg.SetActive(false);
                alphaObg.GetComponent<UIWidget>().alpha = 0.0f;
                // Stopping by name works because Load was started with the string overload in
                // Load_Start.
                StopCoroutine("Load");
                yield break;
            }
            else {
                yield return null;
                continue;
            }
        }
    }

    private void UpdataPos()
    {
        string sceneName_ = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        if (sceneName == sceneName_) {
            return;
        }

        // Same refit as the full loader, but without a collider. It is skipped when the scene name
        // is unchanged and left pending when no UI root is found.
        if (UIRoot.list != null) {
            if (UIRoot.list[0] != null) {
                UiRoot = UIRoot.list[0].gameObject;
                singleton_trs = this.gameObject.transform.parent;
                UnityEngine.Debug.Log("PnlLoadingShort::list[0]SET::Name::" + UiRoot.name);

                wgtSize = UiRoot.GetComponent<UIPanel>().GetWindowSize();

                this.gameObject.transform.parent = UiRoot.transform;
                this.gameObject.transform.localPosition = Vector3.zero;
                this.gameObject.transform.localScale = Vector3.one;
                this.gameObject.transform.parent = singleton_trs;

                alphaObg.GetComponent<UIWidget>().width = (int)wgtSize.x;
                alphaObg.GetComponent<UIWidget>().height = (int)wgtSize.y;

                sceneName = sceneName_;
            }
            else {
                UnityEngine.Debug.Log("PnlLoadingShort::NOSET::list[0]::NULL");
            }
        }
        else {
            UnityEngine.Debug.Log("PnlLoadingShort::NOSET::list::NULL");
        }
    }


    //-------------------------------------------------------------------------------

    private void SetAction(ACTION action_)
    {
        action = action_;
    }

    //-------------------------------------------------------------------------------

    public bool GetLoadEnd()
    {
        return (action == ACTION.LOAD_END_WAIT);
    }

    //-------------------------------------------------------------------------------

    public static void SetCollision(bool flag)
    {
        // Searches inactive children too, so the collider is found even while the overlay is
        // hidden. self must already be set by Awake.
        Collider coll = self.GetComponentInChildren<Collider>(true);
        if (coll != null) {
            coll.enabled = flag;
        }
    }

    #endregion
}
