/*
 * Animates an overlay panel of sprites and one scrolling texture through coroutines keyed by the
 * WINDOW enum. SwitchCorWindow starts the coroutine for a state and then raises that state's flag
 * in windowF, and the coroutines decide when to stop or move on by polling those flags. Main_In
 * runs the full sequence. It resets the parts, fades the panel in, and starts the texture scroll
 * and title. It then waits until PLAYER_OUT, ENEMY_OUT and END have all been raised, fades out,
 * hides the object and clears cor so GetCorEnd reports completion. The OK button has its own open,
 * pulse and close coroutines, with OnClick_OK triggering the close.
 */
using System.Collections;
using UnityEngine;

public class PnlMulligun : MonoBehaviour {

    #region
    //--------------------
    // ワード
    //--------------------
    private enum SPRPARTS {
        //--------------------
        TITLE_MAIN,
        TITLE_LINE,
        BTN_MAIN,
        BTN_BACK,
        HIDE_MAIN,
        HIDE_LINE,
        BG,
        /// <summary>
        /// MAX is the slot count that sizes sprParts; each value is an index into that Inspector
        /// array, so BTN_MAIN is index 2.
        /// </summary>
        MAX,
        //--------------------
    }
    private enum TEXPARTS {
        //--------------------
        HIDE_PARTS_01,
        MAX,
        //--------------------
    }
    /// <summary>
    /// Each value indexes windowF; MAIN_OUT, PLAYER_OUT and END have no case in SwitchCorWindow, so
    /// switching to them only raises their flag.
    /// </summary>
    public enum WINDOW {
        //--------------------
        MAIN_IN,
        MAIN_OUT,
        BUTTON_IN,
        BUTTON_WAIT,
        BUTTON_OUT,
        PLAYER_OUT,
        ENEMY_IN,
        ENEMY_OUT,
        TITLE_IN,
        TITLE_OUT,
        TEX_UV,
        END,
        MAX,
        //--------------------
    }
    //--------------------
    //--------------------
    #endregion
    //========================================
    private UIControl uiControl;
    private PnlCenterUI centerUI;
    [SerializeField] private UIPanel pnl;
    [SerializeField] private UISprite[] sprParts = new UISprite[(int)SPRPARTS.MAX];
    [SerializeField] private UITexture[] texParts = new UITexture[(int)TEXPARTS.MAX];
    /// <summary>
    /// One flag per WINDOW value, raised by SwitchCorWindow and lowered through SetWindow, polled
    /// by the coroutines.
    /// </summary>
    [SerializeField] private bool[] windowF = new bool[(int)WINDOW.MAX];
    /// <summary>
    /// Holds only the Main_In coroutine; null before the first run and again once Main_In finishes.
    /// </summary>
    private Coroutine cor = null;
    /// <summary>
    /// Last requested state, kept serialized so the WINDOW context menu can replay it.
    /// </summary>
    [SerializeField] private WINDOW state;

    /// <summary>
    /// Drops the material and texture references of the texture part when this object is destroyed.
    /// </summary>
    private void OnDestroy() {
        for (int i = 0; i < texParts.Length; i++) {
            TEXPARTS parts_ = (TEXPARTS)i;
            switch (parts_) {
                case TEXPARTS.HIDE_PARTS_01:
                    texParts[i].material = null;
                    texParts[i].mainTexture = null;
                    break;
            }
        }
    }
    //========================================
    #region
    //--------------------
    // Debug
    //--------------------
    [ContextMenu("INIT")]
    private void DebugInit() {
        MulligunInit();
    }
    [ContextMenu("WINDOW")]
    private void DebugState() {
        SwitchCorWindow(state);
    }
    //--------------------
    //--------------------
    #endregion
    //========================================
    public void Init(UIControl uiControl_, PnlCenterUI centerUI_) {
        // MulligunInit reads colours from uiControl, so the references are stored before it runs;
        // the panel then stays inactive until MAIN_IN activates it.
        uiControl = uiControl_;
        centerUI = centerUI_;
        MulligunInit();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts each part at its pre-animation pose: titles collapsed in x, button collapsed in y with
    /// its UIButton disabled, pulse backdrop transparent, hide parts tinted with the ENEMY colour,
    /// background at 0.25 alpha, panel invisible.
    /// </summary>
    private void MulligunInit() {
        pnl.alpha = 0f;
        for (int i = 0; i < sprParts.Length; i++) {
            // The sprite loop index also lowers the window flag of equal value, so flags below
            // sprParts.Length (MAIN_IN through ENEMY_IN for seven parts) are cleared here.
            SetWindow((WINDOW)i, false);
            SPRPARTS parts_ = (SPRPARTS)i;
            switch (parts_) {
                case SPRPARTS.TITLE_MAIN:
                    sprParts[i].alpha = 1f;
                    sprParts[i].transform.localScale = new Vector3(0f, 1f, 1f);
                    break;
                case SPRPARTS.TITLE_LINE:
                    sprParts[i].alpha = 1f;
                    sprParts[i].transform.localScale = new Vector3(0f, 1f, 1f);
                    break;
                case SPRPARTS.BTN_MAIN:
                    sprParts[i].alpha = 1f;
                    sprParts[i].transform.localScale = new Vector3(1f, 0f, 1f);
                    sprParts[2].GetComponent<UIButton>().enabled = false;
                    break;
                case SPRPARTS.BTN_BACK:
                    sprParts[i].alpha = 0f;
                    break;
                case SPRPARTS.HIDE_MAIN:
                    sprParts[i].transform.localScale = new Vector3(1f, 0f, 1f);
                    sprParts[i].color = uiControl.GetColorState(UIControl.COLORSTATE.ENEMY);
                    break;
                case SPRPARTS.HIDE_LINE:
                    sprParts[i].color = uiControl.GetColorState(UIControl.COLORSTATE.ENEMY);
                    break;
                case SPRPARTS.BG:
                    sprParts[i].alpha = 0.25f;
                    break;
            }
        }
        for (int i = 0; i < texParts.Length; i++) {
            TEXPARTS parts_ = (TEXPARTS)i;
            switch (parts_) {
                case TEXPARTS.HIDE_PARTS_01:
                    texParts[i].color = uiControl.GetColorState(UIControl.COLORSTATE.ENEMY);
                    break;
            }
        }
    }

    /// <summary>
    /// The coroutine runs up to its first yield inside StartCoroutine, so anything it does
    /// synchronously, such as Main_In lowering flags, happens before this state's own flag is
    /// raised below.
    /// </summary>
    public void SwitchCorWindow(WINDOW state_) {
        state = state_;
        switch (state_) {
            case WINDOW.MAIN_IN:
                gameObject.SetActive(true);
                // Only Main_In is tracked in cor; the other coroutines run untracked and end
                // themselves by polling flags.
                cor = StartCoroutine(Main_In());
                break;
            case WINDOW.BUTTON_IN:
                StartCoroutine(ButtonIn());
                break;
            case WINDOW.BUTTON_WAIT:
                StartCoroutine(ButtonWait());
                break;
            case WINDOW.BUTTON_OUT:
                StartCoroutine(ButtonOut());
                break;
            case WINDOW.ENEMY_IN:
                StartCoroutine(Enemy_In());
                break;
            case WINDOW.ENEMY_OUT:
                StartCoroutine(Enemy_Out());
                break;
            case WINDOW.TITLE_IN:
                StartCoroutine(Title_In());
                break;
            case WINDOW.TITLE_OUT:
                StartCoroutine(Title_Out());
                break;
            case WINDOW.TEX_UV:
                StartCoroutine(Tex_Uv());
                break;
        }
        SetWindow(state_, true);
    }

    /// <summary>
    /// Scrolls the hide texture's UV offset by a fixed step per frame, so speed follows frame rate:
    /// at 60 frames a second y moves 0.03 and x 0.006 per second, until END is raised.
    /// </summary>
    private IEnumerator Tex_Uv() {
        UITexture tex_ = texParts[(int)TEXPARTS.HIDE_PARTS_01];
        float x_ = 0f;
        float y_ = 0f;
        while(true) {
            tex_.uvRect = new Rect(x_, y_, 1f, 1f);
            x_ += 0.0001f;
            y_ += 0.0005f;
            // The rect is written before this check, so one last offset is applied on the stopping
            // frame.
            if (GetWindowF(WINDOW.END)) { break; }
            yield return null;
        }
    }

    private IEnumerator Main_In() {
        MulligunInit();
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float rate_ = 0f;
        float nowTime_ = 0f;
        SwitchCorWindow(WINDOW.TEX_UV);
        while (true) {
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Linear fade over 0.2 s; 0.1 s in gives alpha 0.5.
            rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
            pnl.alpha = rate_;
            if (rate_ >= 1f) { break; }
            yield return null;
        }
        SwitchCorWindow(WINDOW.TITLE_IN);
        SwitchCorWindow(WINDOW.ENEMY_IN);
        // Each counter latches its flag: once seen raised it stays counted even if lowered later,
        // and PLAYER_OUT starts TITLE_OUT exactly once.
        int isPlayerCount_ = 0;
        int isEnemyCount_ = 0;
        int isEndCount_ = 0;
        while (true) {
            bool isPlayerF_ = false;
            bool isEnemyF_ = false;
            bool isEndF_ = false;
            switch(isPlayerCount_) {
                case 0:
                    isPlayerF_ = GetWindowF(WINDOW.PLAYER_OUT);
                    if (isPlayerF_) {
                        isPlayerCount_++;
                        SwitchCorWindow(WINDOW.TITLE_OUT);
                    }
                    break;
                case 1:
                    isPlayerF_ = true;
                    break;
            }
            switch (isEnemyCount_) {
                case 0:
                    isEnemyF_ = GetWindowF(WINDOW.ENEMY_OUT);
                    if (isEnemyF_) { isEnemyCount_++; }
                    break;
                case 1:
                    isEnemyF_ = true;
                    break;
            }
            switch (isEndCount_) {
                case 0:
                    isEndF_ = GetWindowF(WINDOW.END);
                    if (isEndF_) { isEndCount_++; }
                    break;
                case 1:
                    isEndF_ = true;
                    break;
            }
            // All three must have been seen, in any order, before the fade-out begins.
            if (isPlayerF_ && isEnemyF_ && isEndF_) { break; }
            yield return null;
        }
        startTime_ = Time.realtimeSinceStartup;
        limitTime_ = 0.5f;
        while (true) {
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Quartic_IN easing over 0.5 s; alpha is one minus the eased value, and the loop ends
            // once that value reaches 1.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0f, 1f, nowTime_, limitTime_);
            pnl.alpha = 1f - rate_;
            if (rate_ >= 1f) { break; }
            yield return null;
        }
        // Deactivating also halts any other coroutine still running on this object; clearing cor
        // makes GetCorEnd return true.
        gameObject.SetActive(false);
        cor = null;
    }

    private IEnumerator ButtonIn() {
        // Lowers BUTTON_OUT so the pulse started at the end does not stop at once and OnClick_OK
        // accepts a press.
        SetWindow(WINDOW.BUTTON_OUT, false);
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.3f;
        float rate_ = 0f;
        while (true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // The bump uses the previous frame's rate_, since rate_ is updated afterwards; e.g.
            // previous rate 0.5 adds sin 90° × 0.5 = 0.5, so with current rate 0.55 y is 1.05, an
            // overshoot.
            float rad_ = (180f * rate_) * Mathf.Deg2Rad;
            float sin_ = Mathf.Sin(rad_) * 0.5f;
            Vector3 calcVec_ = Vector3.up * sin_;
            rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
            Vector3 nowVec3_ = Vector3.Lerp(new Vector3(1f, 0f, 1f), Vector3.one, rate_) + calcVec_;
            sprParts[(int)SPRPARTS.BTN_MAIN].transform.localScale = nowVec3_;
            if (rate_ >= 1f) { break; }
            yield return null;
        }
        // The pulse starts and the UIButton (sprParts[2], BTN_MAIN) is enabled only after the
        // button has fully opened.
        SwitchCorWindow(WINDOW.BUTTON_WAIT);
        sprParts[2].GetComponent<UIButton>().enabled = true;
    }

    private IEnumerator ButtonWait() {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 2f;
        float rate_ = 0f;
        while (true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = (nowTime_ / limitTime_);
            // Half-sine pulse of BTN_BACK alpha every 2 s; the first half is scaled by 1.3 and
            // clamped to 1, reaching full alpha near 50°, about 0.56 s in, and both halves meet at
            // 1 at the midpoint.
            float itera_ = (nowTime_ > limitTime_ / 2f) ? 1f: 1.3f;
            float sin_ = Mathf.Min(Mathf.Sin(180f * rate_ * Mathf.Deg2Rad) * itera_, 1f);
            sprParts[(int)SPRPARTS.BTN_BACK].alpha = sin_;
            // Restarts the cycle instead of ending, so the pulse repeats.
            if (rate_ >= 1f) { startTime_ = Time.realtimeSinceStartup; rate_ = 0f; }
            // Stops only when BUTTON_OUT is raised, leaving the alpha at its last value.
            if (GetWindowF(WINDOW.BUTTON_OUT)) { break; }
            yield return null;
        }
    }

    /// <summary>
    /// Collapses the button's y scale from 1 to 0 over 0.3 s, linearly and without the overshoot
    /// used when opening.
    /// </summary>
    private IEnumerator ButtonOut() {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.3f;
        float rate_ = 0f;
        while (true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
            Vector3 nowVec3_ = Vector3.Lerp(Vector3.one, new Vector3(1f, 0f, 1f), rate_);
            sprParts[(int)SPRPARTS.BTN_MAIN].transform.localScale = nowVec3_;
            if (rate_ >= 1f) { break; }
            yield return null;
        }
        sprParts[2].GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Finishes at once; ENEMY_IN and ENEMY_OUT act only through the flags SwitchCorWindow raises,
    /// and Main_In waits on ENEMY_OUT.
    /// </summary>
    private IEnumerator Enemy_In() {
        yield break;
    }

    private IEnumerator Enemy_Out() {
        yield break;
    }

    /// <summary>
    /// Opens both title parts in x with Exponential_OUT easing over 0.5 s; the line re-reads the
    /// clock, so its value decides when the loop ends, and Mathf.Min keeps scale at or below 1.
    /// </summary>
    private IEnumerator Title_In() {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0f;
        while (true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1f, EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, limitTime_));
            sprParts[(int)SPRPARTS.TITLE_MAIN].transform.localScale = new Vector3(rate_, 1f, 1f);

            limitTime_ = 0.5f;
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1f, EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, limitTime_));
            sprParts[(int)SPRPARTS.TITLE_LINE].transform.localScale = new Vector3(rate_, 1f, 1f);
            if (rate_ >= 1f) { break; }
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of Title_In that also fades BG with the same eased rate: eased 0.5 leaves BG at 0.125
    /// alpha.
    /// </summary>
    private IEnumerator Title_Out() {
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.5f;
        float rate_ = 0f;
        while (true) {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1f, EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, limitTime_));
            sprParts[(int)SPRPARTS.TITLE_MAIN].transform.localScale = new Vector3(1f - rate_, 1f, 1f);

            limitTime_ = 0.5f;
            nowTime_ = Time.realtimeSinceStartup - startTime_;
            rate_ = Mathf.Min(1f, EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, limitTime_));
            sprParts[(int)SPRPARTS.TITLE_LINE].transform.localScale = new Vector3(1f - rate_, 1f, 1f);
            sprParts[(int)SPRPARTS.BG].alpha = 0.25f - 0.25f * rate_;
            if (rate_ >= 1f) { break; }
            yield return null;
        }
    }

    /// <summary>
    /// The enum value is used directly as the windowF index.
    /// </summary>
    private void SetWindow(WINDOW state, bool f_) {
        int a = (int)state;
        windowF[a] = f_;
    }

    public bool GetWindowF(WINDOW state) {
        int a = (int)state;
        return windowF[a];
    }

    /// <summary>
    /// True before the first MAIN_IN and after Main_In finishes; the other coroutines do not change
    /// it.
    /// </summary>
    public bool GetCorEnd() {
        return cor == null;
    }

    /// <summary>
    /// OKボタンボタン
    /// </summary>
    public void OnClick_OK() {
        // A raised BUTTON_OUT means the button is already closing, so repeat presses are ignored.
        bool f_ = GetWindowF(WINDOW.BUTTON_OUT);
        bool noUseF_ = ConnectControl.self.GetErrorTypeF(0);
        if (!f_ && !noUseF_) {
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
            SwitchCorWindow(WINDOW.BUTTON_OUT);
        } else if(noUseF_) {// 使えないとき
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
        }
    }

    /// <summary>
    /// ワールドポジション引渡しシステム
    /// </summary>
    public Vector3 GetWorldPos(PnlCenterUI.WORLD_POS state_) {
        // Any WORLD_POS other than MULLIGUN_OK_POS yields Vector3.zero.
        Vector3 vec3_ = Vector3.zero;
        switch(state_) {
            case PnlCenterUI.WORLD_POS.MULLIGUN_OK_POS:
                vec3_ = sprParts[(int)SPRPARTS.BTN_MAIN].transform.position;
                break;
        }
        return vec3_;
    }
}
