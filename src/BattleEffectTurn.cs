/*
 * Plays the turn-start banner on a battle panel. Init hides the panel and resets both texture
 * sets, and unless initF_ is true it shows the object and runs TurnStartCor. That coroutine picks
 * the user or enemy set through ConnectControl and fades the panel in while three rows of frames
 * grow on separate eased timelines. It then holds and fades the panel out before deactivating the
 * object. The cor field is the flag that GetCorEnd reports to callers polling for completion.
 */
using UnityEngine;
using System.Collections;

//================================================================
//----------------------------------------
/**<summary>戦闘パネル上のターン表記</summary> */
//----------------------------------------
public class BattleEffectTurn : MonoBehaviour {
    enum TEXFRAME {
        LEFT_01 = 0,
        LEFT_02 = 1,
        LEFT_03 = 2,

        RIGHT_01 = 3,
        RIGHT_02 = 4,
        RIGHT_03 = 5,

        TURN_LABEL = 6,

        MAX = 7,
    }

    [SerializeField]
    UIPanel pnl;

    /// <summary>
    /// Non-null from the start of TurnStartCor until its hold ends, so GetCorEnd turns true before
    /// the fade-out finishes.
    /// </summary>
    Coroutine cor = null;

    //マテリアルの生成を避けたい
    [SerializeField]
    GameObject[] holder_ = new GameObject[2];
    [SerializeField]
    UITexture[] user_Tex   = new UITexture[(int)TEXFRAME.MAX];
    [SerializeField]
    UITexture[] enemy_Tex  = new UITexture[(int)TEXFRAME.MAX];


    /** <summary>クリア処理</summary> */
    void OnDestroy() {
        for (int i = 0; i < user_Tex.Length; i++) {
            user_Tex[i].mainTexture = null;
        }
        for (int i = 0; i < enemy_Tex.Length; i++) {
            enemy_Tex[i].mainTexture = null;
        }
    }

    /** <summary>初期化</summary> */
    public void Init(bool initF_) {
        pnl.alpha = 0.0f;
        gameObject.SetActive(false);

        InitUser();
        InitEnemy();

        if (!initF_) {
            // Activation has to come before StartCoroutine, since Unity cannot start a coroutine
            // on an inactive object; with initF_ true the banner stays hidden.
            gameObject.SetActive(true);
            cor = StartCoroutine(TurnStartCor());
        }
    }

    /** <summary>味方の初期化</summary> */
    void InitUser() {
        for (int i = 0; i < user_Tex.Length; i++) {
            user_Tex[i].alpha    = 0.0f;
            user_Tex[i].fillAmount = 0.0f;
        }
        // Index 0 of holder_ is the user side; InitEnemy and TurnStartCor use index 1 for the
        // enemy.
        holder_[0].SetActive(false);
    }

    /** <summary>敵の初期化</summary> */
    void InitEnemy() {
        for (int i = 0; i < enemy_Tex.Length; i++) {
            enemy_Tex[i].alpha    = 0.0f;
            enemy_Tex[i].fillAmount = 0.0f;
        }
        holder_[1].SetActive(false);
    }

    /** <summary>切り替え時の処理</summary> */
    void SwitchCor() {
    }

    /** <summary>遷移時のコルーチン</summary> */
    IEnumerator TurnStartCor() {
        //下準備
        float startTime_       = Time.realtimeSinceStartup;
        // Each limit time is the length of one eased track: panel fade 0.2 s, top rows 0.9 s,
        // center rows 1.2 s, bottom rows 0.6 s.
        float limitTime_      = 0.2f;
        float Rate_            = 0.0f;

        float uplimitTime_   = 0.9f;
        float upRate_          = 0.0f;

        float centerLimitTime_ = 1.2f;
        float centerRate_      = 0.0f;

        float bottomLimitTime_ = 0.6f;
        float bottomRate_      = 0.0f;

        //味方ターンの場合
        int state_ = ConnectControl.self.GetTurnMID(-1L, false, false) ? 0 : 1;
        // A true result from GetTurnMID selects holder_[0] with user_Tex, otherwise holder_[1]
        // with enemy_Tex.
        GameObject  objNow_ = holder_[state_];
        UITexture[] texNow_ = state_ == 0 ? user_Tex : enemy_Tex;

        objNow_.SetActive(true);

        ConnectControl.self.StartSe(SoundConfig.SE_Type.TURN_START);

        //コルーチン表
        while (true) {
            //現在の値を取得
            float nowTime_   = Time.realtimeSinceStartup - startTime_;
            // Elapsed time comes from realtimeSinceStartup, so these tracks ignore Time.timeScale;
            // Mathf.Min keeps each rate at 1 once its track is done.
            Rate_            = Mathf.Min(1.0f, EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ ) );
            upRate_          = Mathf.Min(1.0f, EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, uplimitTime_ ) );
            centerRate_      = Mathf.Min(1.0f, EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, centerLimitTime_ ) );
            bottomRate_      = Mathf.Min(1.0f, EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, bottomLimitTime_ ) );

            //反映
            pnl.alpha          = Rate_;

            // The turn label is set to full alpha and fill on every pass; only the six side frames
            // animate.
            texNow_[(int)TEXFRAME.TURN_LABEL].alpha       = 1.0f;
            texNow_[(int)TEXFRAME.TURN_LABEL].fillAmount  = 1.0f;

            // num = row + i * 3 picks the LEFT and RIGHT frame of one row, e.g. row 0 gives
            // indices 0 and 3 (LEFT_01, RIGHT_01).
            for (int i = 0; i <= 1; i++) {
                int num = 0 + (i * 3);
                TEXFRAME frameNum_ = (TEXFRAME)num;
                texNow_[(int)frameNum_].alpha       = upRate_;
                texNow_[(int)frameNum_].fillAmount  = upRate_;
            }

            // Middle row, indices 1 and 4; the loop exits only once this track's rate reaches 1.
            for (int i = 0; i <= 1; i++) {
                int num = 1 + (i * 3);
                TEXFRAME frameNum_ = (TEXFRAME)num;
                texNow_[(int)frameNum_].alpha       = centerRate_;
                texNow_[(int)frameNum_].fillAmount  = centerRate_;
            }

            // Bottom row, indices 2 and 5.
            for (int i = 0; i <= 1; i++) {
                int num = 2 + (i * 3);
                TEXFRAME frameNum_ = (TEXFRAME)num;
                texNow_[(int)frameNum_].alpha       = bottomRate_;
                texNow_[(int)frameNum_].fillAmount  = bottomRate_;
            }

            //打ち切り
            if (centerRate_ >= 1.0f) break;

            //待機
            yield return null;
        }

        //待機
        yield return new WaitForSeconds(0.5f);
        // Cleared here, after the hold and before the fade-out; unlike the tracks, the
        // WaitForSeconds above runs on scaled time.
        cor = null;

        //下準備裏
        startTime_  = Time.realtimeSinceStartup;
        // The fade-out reuses Rate_ over 0.5 s and sets panel alpha to 1 minus it.
        limitTime_  = 0.5f;

        //コルーチン裏
        while (true) {
            //現在の値を取得
            float nowTime_   = Time.realtimeSinceStartup - startTime_;
            Rate_            = Mathf.Min(1.0f, EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ ) );

            //反映
            pnl.alpha          = 1.0f - Rate_;

            //打ち切り
            if (Rate_ >= 1.0f) break;

            //待機
            yield return null;
        }

        // A later Init with initF_ false reactivates the object.
        gameObject.SetActive(false);
    }

    /** <summary>外部からコルーチンチェック</summary> */
    public bool GetCorEnd() {
        // Also true before any coroutine has been started.
        return cor == null;
    }
}
