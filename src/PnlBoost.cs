/*
 * Plays a boost effect on a UI panel: a holder object follows a collision base object each frame,
 * while a boost texture stretches and fades in and later squashes and fades out. Callers run Init
 * once, then SwitchBoostCor with each new state. The shared state field is what the running
 * coroutines poll each frame to decide when to stop. A flag array records which states have been
 * entered, and GetWindowF reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlBoost : MonoBehaviour
{
    /// <summary>
    /// Indexes into obj; MAX sizes that array, so any new part must go before MAX and get an
    /// inspector slot.
    /// </summary>
    public enum BOOSTPARTS{
        OBJ_HOLDER,
        TEX_BOOST,

        MAX,
    }

    //ブースト演出の状態遷移
    public enum BOOSTSTATE{
        FRAME_START,
        BOOST_IN,
        BOOST_OUT,

        /// <summary>
        /// MAX sizes windowF_, one flag per state.
        /// </summary>
        MAX,
    }

    private UIControl uiControl;
    private PnlCenterUI centerUI;

    [SerializeField]
    private UIPanel pnl;

    [SerializeField]
    private BOOSTSTATE state;

    [SerializeField]
    private GameObject[] obj = new GameObject[(int) BOOSTPARTS.MAX];
    /// <summary>
    /// Set true when SwitchBoostCor enters a state; only F_Init clears them.
    /// </summary>
    private bool[] windowF_ = new bool[(int) BOOSTSTATE.MAX];

    public void Init(UIControl uiControl_,PnlCenterUI centerUI_){
        uiControl = uiControl_;
        centerUI = centerUI_;

        // The panel starts hidden, and Boost_In raises its alpha from 0 to 1.
        pnl.alpha = 0f;

        //各Flag初期化
        F_Init();

        //各テキスト初期化
        TexInit();
    }

    private void F_Init(){
        for(int i=0; i<windowF_.Length; i++){
            SetWindowF((BOOSTSTATE) i, false);
        }
    }

    private void TexInit(){
        for(int i=0; i<(int) BOOSTPARTS.MAX; i++){
            obj[i].gameObject.SetActive(false);

            switch((BOOSTPARTS) i)
            {
                case BOOSTPARTS.TEX_BOOST:
                    // A zero Y scale leaves the texture flat, so Boost_In grows it from nothing.
                    obj[i].transform.localScale = new Vector3(1.5f,0f,1.5f);
                    break;
            }

            obj[i].gameObject.SetActive(true);
        }
    }

    //フィールドのカードのブースト関連の演出
    public void SwitchBoostCor(BOOSTSTATE state_,BattleFieldCard field_ = null){
        // State is set before the switch, so coroutines already running see the new value on their
        // next frame; BOOST_OUT ends both the Frame_Start and Boost_In loops.
        SwitchBoostState(state_);

        switch(state){
            case BOOSTSTATE.FRAME_START:
                //アタック元にフレームを付ける
                StartCoroutine(Frame_Start());
                break;

            case BOOSTSTATE.BOOST_IN:
                // With no card, Boost_In never positions the texture, so the holder is made to
                // track the collision object instead.
                if(field_ == null){
                    StartCoroutine(Frame_Start());
                }

                //出てくる演出
                StartCoroutine(Boost_In(field_));
                break;

            case BOOSTSTATE.BOOST_OUT:
                //引っ込む演出
                StartCoroutine(Boost_Out());
                break;
        }

        SetWindowF(state_,true);
    }

    //アタック元にフレームを付ける
    private IEnumerator Frame_Start(){
        GameObject collObj_ = CollControl.self.GetCollBaseObj();

        // Position is updated before the exit check, so the holder still moves on the frame
        // BOOST_OUT is seen.
        while(true){
            obj[(int) BOOSTPARTS.OBJ_HOLDER].transform.position = collObj_.transform.position;
    
            if(state == BOOSTSTATE.BOOST_OUT){
                break;
            }

            yield return null;
        }
    }

    //出てくる演出
    private IEnumerator Boost_In(BattleFieldCard field_ = null){
        // Real time ignores Time.timeScale, so the 0.2 s animation runs at the same speed even
        // when the game is paused or slowed.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        Vector3 baseScale_ = new Vector3(1.5f,0f,1.5f);
        Vector3 changeScale_ = new Vector3(1.5f,1.5f,1.5f);

        while(true){
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_,1f);

            // This adds a sine bulge on Y. At rate 0.5, sin 90° is 1, so Y is 0.75 + 1 = 1.75; at
            // rate 1, sin 180° is about 0, so Y settles at 1.5.
            float deg_ = rate_ * 180f;
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            pnl.alpha = rate_;

            Vector3 radScale_ = Vector3.up * sin_;
            Vector3 newScale_ = Vector3.Lerp(baseScale_,changeScale_,rate_);
            newScale_ += radScale_;

            obj[(int) BOOSTPARTS.TEX_BOOST].transform.localScale = newScale_;

            if(field_ != null){
                obj[(int) BOOSTPARTS.TEX_BOOST].transform.position = field_.transform.position + (Vector3.up * 0.25f);
            }

            if(rate_ >= 1f || state == BOOSTSTATE.BOOST_OUT){
                break;
            }
    
            yield return null;
        }
    }

    //引っ込む演出
    private IEnumerator Boost_Out(){
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        Vector3 baseScale_ = new Vector3(1.5f,1.5f,1.5f);
        Vector3 changeScale_ = new Vector3(1.5f,0f,1.5f);

        while(true){
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_,1f);

            float deg_ = rate_ * 180f;
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            pnl.alpha = 1f - rate_;

            // The bulge moves to X: at rate 0.5, X is 1.5 + 1 = 2.5 while Y is 0.75.
            Vector3 radScale_ = Vector3.right * sin_;
            Vector3 newScale_ = Vector3.Lerp(baseScale_,changeScale_,rate_);
            newScale_ += radScale_;

            obj[(int) BOOSTPARTS.TEX_BOOST].transform.localScale = newScale_;

            // Any later state change away from BOOST_OUT stops the shrink midway.
            if(rate_ >= 1f || state != BOOSTSTATE.BOOST_OUT){
                break;
            }
    
            yield return null;
        }
    }

    public void SwitchBoostState(BOOSTSTATE state_){
        TCGCommon.BattleDebugLog("SwitchBoostState::" + state_.ToString());

        // Only assigns the state; it starts no coroutine and sets no flag.
        state = state_;
    }

    private void SetWindowF(BOOSTSTATE boost_,bool f_){
        windowF_[(int) boost_] = f_;
    }

    public bool GetWindowF(BOOSTSTATE boost_){
        return windowF_[(int) boost_];
    }
}
