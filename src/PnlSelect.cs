/*
 * Fades a selection panel in and out and tracks which window steps have been reached in a flag
 * array. SwitchCorWindow records the state, starts the fade-in for START or the fade-out for END,
 * and then flags that step. WINDOW_IN resets all flags, fades in over 0.2 s, then waits until END
 * is flagged. OnClick_OK moves uiControl to SELECT_END only while neither CONNECT_WAIT nor END is
 * flagged.
 */
using System.Collections;
using UnityEngine;

public class PnlSelect : MonoBehaviour
{
    UIControl uiControl;
    public enum WINDOW
    {
        START,
        BUTTON_IN,
        CONNECT_WAIT,
        END,
        MAX,
    }
    WINDOW state;

    [SerializeField] UIPanel pnl;
    /// <summary>
    /// One flag per WINDOW value, indexed by its int value; MAX sizes the array.
    /// </summary>
    bool[] windowF = new bool[(int)WINDOW.MAX];
    Coroutine cor = null;
    private void Start()
    {
    }
    private void Update()
    {
    }
    /// <summary>初期化処理</summary>
    public void Init(UIControl uiControl_)
    {
        uiControl = uiControl_;
        SelectInit();
    }
    /// <summary>初期化処理</summary>
    private void SelectInit()
    {
        pnl.alpha = 0;
        for (int i = 0; i < windowF.Length; i++)
            windowF[i] = false;
    }
    public void SwitchCorWindow( WINDOW state_)
    {
        state = state_;
        switch ( state_)
        {
            case WINDOW.START:
                cor = StartCoroutine(WINDOW_IN());
                break;
            case WINDOW.CONNECT_WAIT:
                break;
            case WINDOW.BUTTON_IN:
                break;
            case WINDOW.END:
                cor =StartCoroutine(WINDOW_OUT());
                break;
        }
        // StartCoroutine runs WINDOW_IN up to its first yield before returning, so SelectInit
        // clears the flags first and this call then marks START.
        SetWindow(state_, true);
    }


    /// <summary>ウィンドウ挿入処理</summary>
    private IEnumerator WINDOW_IN()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0;
        SelectInit();
        var selectColl_ = uiControl.GetSelectLast();
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Linear fade: alpha is elapsed real time divided by 0.2 s.
            rate_ = nowTime_ / limitTime_;
            pnl.alpha = rate_;
            if (rate_ >= 1)
                break;
            yield return null;
        }
        // Keeps the coroutine alive until END is flagged.
        while ( true)
        {
            if( GetWindowF( WINDOW.END))
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    /// <summary>ウィンドウ削除処理</summary>
    private IEnumerator WINDOW_OUT()
    {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0;
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = nowTime_ / limitTime_;
            pnl.alpha = (1 -rate_);
            if (rate_ >= 1)
                break;
            yield return null;
        }
        // cor is cleared only here, so GetCorEnd turns true once a fade-out finishes.
        cor = null;
        yield break;
    }

    /// <summary>シークエンス状態を切り替える</summary>
    public void SetWindow(WINDOW state, bool f_)
    {
        int no = (int)state;
        windowF[no] = f_;
    }
    /// <summary>シークエンス状態を取得する</summary>
    public bool GetWindowF(WINDOW state)
    {
        int no = (int)state;
        return windowF[no];
    }
    /// <summary>コルーチン終了状態を取得する</summary>
    bool GetCorEnd()
    {
        return (cor == null);
    }
    /// <summary>OKボタン押下処理</summary>
    public void OnClick_OK()
    {
        // コネクトウエイト、ウインドウエンド状態を確認
        bool ok_ = GetWindowF(WINDOW.CONNECT_WAIT);
        if(!ok_)
            ok_ = GetWindowF(WINDOW.END);
        if(!ok_)
            uiControl.SwitchUI(UIControl.UI_STATE.SELECT_END);

    }



}
