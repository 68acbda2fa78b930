/*
 * Shows a one-shot banner with a fixed message. Init resets every element to its start values and
 * deactivates the object. StartCor(IN) reactivates it and runs a chain of coroutines: the plate
 * slides in from the right while the panel fades in, drifts slowly to the centre, then slides out
 * to the left while fading, and the object is deactivated again. Each phase takes its duration,
 * positions and alphas from GetLimitTime, GetVec3Pos and GetAlpha, so timing and layout can be
 * changed there without touching the loops. GetCorEnd lets callers poll for the end of the
 * in-and-wait part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlBattleBrainUp : MonoBehaviour
{
    /// <summary>
    /// Indices into spr. MAX sizes the array and is also the "no sprite" default in the lookup
    /// methods.
    /// </summary>
    private enum USER_SPRITE
    {
        PLATE,
        CIRCLE,
        MAX,
    }
    /// <summary>
    /// Indices into lbl. MAX sizes the array and is also the "no label" default in the lookups.
    /// </summary>
    private enum USER_LABEL
    {
        TEXT,
        MAX,
    }

    /// <summary>
    /// Animation phases. StartCor accepts only IN and OUT. The PLATE_ phases run inside those two.
    /// </summary>
    public enum STATE
    {
        IN,
        PLATE_IN,
        PLATE_WAIT,
        OUT,
        PLATE_OUT,
        MAX,
    }

    [SerializeField]
    private UIPanel pnl;

    [SerializeField]
    private UISprite[] spr = new UISprite[(int)USER_SPRITE.MAX];

    [SerializeField]
    private UILabel[] lbl = new UILabel[(int)USER_LABEL.MAX];

    private PnlTopUI topUI;

    /// <summary>
    /// Holds only the IN sequence. It is cleared just before OUT starts and is never set for OUT.
    /// </summary>
    private Coroutine cor;


    /// <summary>
    /// ContextMenu exposes this in the Inspector, so the full sequence can be played from the
    /// editor.
    /// </summary>
    [ContextMenu("TEST")]
    private void TEST()
    {
        StartCor(STATE.IN);
    }

    /// <summary>
    /// Must run before the first StartCor, so the plate starts at its entry position and the panel
    /// starts transparent.
    /// </summary>
    public void Init()
    {
        FrameInit();

        gameObject.SetActive(false);
    }

    private void FrameInit()
    {

        // The panel starts fully transparent. Plate_In fades it in together with the plate.
        pnl.alpha = 0f;

        //スプライト
        for (int ct = 0; ct < spr.Length; ++ct)
        {
            USER_SPRITE sprNum_ = (USER_SPRITE)ct;
            UISprite sprite_ = spr[(int)sprNum_];

            switch (sprNum_)
            {
                // The plate starts transparent, at an x equal to the panel's window width.
                case USER_SPRITE.PLATE:
                    {
                        float[] alpha_ = GetAlpha(STATE.PLATE_IN, sprNum_);
                        Vector3[] vec3_ = GetVec3Pos(STATE.PLATE_IN, sprNum_);

                        sprite_.alpha = alpha_[0];
                        sprite_.transform.localPosition = vec3_[0];
                    }
                    break;
                // The circle and the label start opaque at the origin. They only show as the panel
                // alpha rises.
                case USER_SPRITE.CIRCLE:
                    {
                        float[] alpha_ = GetAlpha(STATE.PLATE_IN, sprNum_);
                        Vector3[] vec3_ = GetVec3Pos(STATE.PLATE_IN, sprNum_);

                        sprite_.alpha = alpha_[0];
                        sprite_.transform.localPosition = vec3_[0];
                    }
                    break;
            }

        }

        //ラベル
        for (int ct = 0; ct < lbl.Length; ++ct)
        {
            USER_LABEL lblNum_ = (USER_LABEL)ct;
            UILabel label_ = lbl[(int)lblNum_];

            switch (lblNum_)
            {
                case USER_LABEL.TEXT:
                    {
                        // Passing MAX for the sprite makes GetAlpha and GetVec3Pos fill their
                        // arrays from the label branch only.
                        float[] alpha_ = GetAlpha(STATE.PLATE_IN, USER_SPRITE.MAX, lblNum_);
                        Vector3[] vec3_ = GetVec3Pos(STATE.PLATE_IN, USER_SPRITE.MAX, lblNum_);

                        label_.alpha = alpha_[0];
                        label_.transform.localPosition = vec3_[0];

                        label_.text = "このバトルで\nBrain昇格のチャンス！";
                    }
                    break;
            }
        }

    }

    public void StartCor(STATE state_)
    {
        switch (state_)
        {
            case STATE.IN:
                {
                    // The object is reactivated first because Unity cannot start a coroutine on an
                    // inactive GameObject, and Init leaves it inactive.
                    gameObject.SetActive(true);

                    cor = StartCoroutine(SwitchCor(state_));
                }
                break;

            case STATE.OUT:
                {
                    // OUT is not stored in cor, so GetCorEnd already returns true while the plate
                    // is sliding out.
                    StartCoroutine(SwitchCor(state_));
                }
                break;
        }
    }

    /// <summary>
    /// Runs each phase as a nested coroutine, so yield return waits for that phase to finish before
    /// the caller continues.
    /// </summary>
    private IEnumerator SwitchCor(STATE state_)
    {
        switch (state_)
        {
            case STATE.IN:
                {
                    yield return StartCoroutine(InCor());
                }
                break;

            case STATE.PLATE_IN:
                {
                    yield return StartCoroutine(Plate_In());
                }
                break;
            case STATE.PLATE_WAIT:
                {
                    yield return StartCoroutine(Plate_Wait());
                }
                break;

            case STATE.OUT:
                {
                    yield return StartCoroutine(OutCor());
                }
                break;
            case STATE.PLATE_OUT:
                {
                    yield return StartCoroutine(Plate_Out());
                }
                break;
        }
    }

    private IEnumerator InCor()
    {
        // Resets positions and alphas so a repeated IN starts from the same place.
        FrameInit();

        //プレートアニメーション
        yield return StartCoroutine(SwitchCor(STATE.PLATE_IN));
        yield return StartCoroutine(SwitchCor(STATE.PLATE_WAIT));
        //次Switch
        {
            // Clearing cor here marks the end of the in-and-wait part. OutCor then runs as a
            // separate coroutine that this one does not wait for.
            cor = null;
        }
        StartCor(STATE.OUT);
    }


    private IEnumerator OutCor()
    {
        yield return StartCoroutine(SwitchCor(STATE.PLATE_OUT));
        // Deactivating the object also stops its coroutines, which is safe here because the slide
        // has already finished.
        gameObject.SetActive(false);
    }



    private IEnumerator Plate_In()
    {
        STATE state_ = STATE.PLATE_IN;
        // Real time is used, so the banner animates at normal speed even when Time.timeScale is
        // changed.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = GetLimitTime(state_);

        ConnectControl.self.StartSe(SoundConfig.SE_Type.SLIDE, false);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Exponential-out easing over 0.5 s is fast at first and slows into x = 50. The loop
            // ends on the frame the eased rate reaches 1.
            float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

            UISprite uiSprite_ = spr[(int)USER_SPRITE.PLATE];
            // The lookups run every frame, so the start x rereads the window size each frame and
            // follows a resize mid-slide.
            Vector3[] vec3_ = GetVec3Pos(state_, USER_SPRITE.PLATE);
            float[] alpha_ = GetAlpha(state_, USER_SPRITE.PLATE);

            uiSprite_.transform.localPosition = Vector3.Lerp(vec3_[0], vec3_[1], rate_);
            uiSprite_.alpha = Mathf.Lerp(alpha_[0], alpha_[1], rate_);
            // The panel uses the plate's alpha pair, so the whole banner fades from 0 to 1
            // together with the plate.
            pnl.alpha = Mathf.Lerp(alpha_[0], alpha_[1], rate_);

            if (rate_ >= 1f) break;
            yield return null;
        }
    }

    private IEnumerator Plate_Wait()
    {
        STATE state_ = STATE.PLATE_WAIT;
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = GetLimitTime(state_);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // A linear rate over 0.8 s moves the plate from x = 50 to 0; at 0.4 s it sits at x =
            // 25. Alpha is left as Plate_In set it.
            float rate_ = Mathf.Min(1f, nowTime_ / limitTime_);

            UISprite uiSprite_ = spr[(int)USER_SPRITE.PLATE];
            Vector3[] vec3_ = GetVec3Pos(state_, USER_SPRITE.PLATE);

            uiSprite_.transform.localPosition = Vector3.Lerp(vec3_[0], vec3_[1], rate_);

            if (rate_ >= 1f) break;
            yield return null;
        }
    }

    private IEnumerator Plate_Out()
    {
        STATE state_ = STATE.PLATE_OUT;
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = GetLimitTime(state_);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Exponential-in easing over 0.5 s starts slowly, then speeds up toward minus the
            // window width while the plate and panel fade from 1 to 0.
            float rate_ = TCGCommon.GetEasing(TCGCommon.EASING.Exponential_IN, 0.0f, 1.0f, nowTime_, limitTime_);

            UISprite uiSprite_ = spr[(int)USER_SPRITE.PLATE];
            Vector3[] vec3_ = GetVec3Pos(state_, USER_SPRITE.PLATE);
            float[] alpha_ = GetAlpha(state_, USER_SPRITE.PLATE);

            uiSprite_.transform.localPosition = Vector3.Lerp(vec3_[0], vec3_[1], rate_);
            uiSprite_.alpha = Mathf.Lerp(alpha_[0], alpha_[1], rate_);
            pnl.alpha = Mathf.Lerp(alpha_[0], alpha_[1], rate_);

            if (rate_ >= 1f) break;
            yield return null;
        }
    }

    /// <summary>
    /// True before any IN, and again once InCor reaches its OUT step, not only when the banner is
    /// hidden.
    /// </summary>
    public bool GetCorEnd()
    {
        return cor == null;
    }

    /// <summary>
    /// Phases without an entry return 0. The loops only ask for the three plate phases.
    /// </summary>
    private float GetLimitTime(STATE state_)
    {
        float limitTime_ = 0;

        switch (state_)
        {
            case STATE.PLATE_IN:
                limitTime_ = 0.5f;
                break;
            case STATE.PLATE_WAIT:
                limitTime_ = 0.8f;
                break;
            case STATE.PLATE_OUT:
                limitTime_ = 0.5f;
                break;
        }

        return limitTime_;
    }

    /// <summary>
    /// Returns a start and end pair. The label switch runs after the sprite switch, so passing both
    /// lets the label win. PLATE_WAIT and unlisted states return 0 and 0, and PLATE_OUT ignores
    /// which element is asked for.
    /// </summary>
    private float[] GetAlpha(STATE state_, USER_SPRITE userSpr_ = USER_SPRITE.MAX, USER_LABEL userLbl_ = USER_LABEL.MAX)
    {
        float[] alpha_ = new float[2];

        switch (state_)
        {
            case STATE.PLATE_IN:
                {
                    switch (userSpr_)
                    {
                        case USER_SPRITE.PLATE:
                            {
                                alpha_[0] = 0;
                                alpha_[1] = 1;
                            }
                            break;
                        case USER_SPRITE.CIRCLE:
                            {
                                alpha_[0] = 1;
                                alpha_[1] = 1;
                            }
                            break;
                    }

                    switch (userLbl_)
                    {
                        case USER_LABEL.TEXT:
                            {
                                alpha_[0] = 1;
                                alpha_[1] = 1;
                            }
                            break;
                    }
                }
                break;

            case STATE.PLATE_WAIT:
                break;

            case STATE.PLATE_OUT:
                {
                    alpha_[0] = 1;
                    alpha_[1] = 0;
                }
                break;
        }

        return alpha_;
    }

    /// <summary>
    /// Start and end points chain so the plate never jumps: PLATE_IN ends at x = 50, PLATE_WAIT
    /// goes from 50 to 0, and PLATE_OUT starts at 0. With a window width of 1280, the plate moves
    /// 1280 to 50, then 50 to 0, then 0 to -1280.
    /// </summary>
    private Vector3[] GetVec3Pos(STATE state_, USER_SPRITE userSpr_ = USER_SPRITE.MAX, USER_LABEL userLbl_ = USER_LABEL.MAX)
    {
        Vector3[] vec3_ = new Vector3[2];

        switch (state_)
        {
            case STATE.PLATE_IN:
                {
                    switch (userSpr_)
                    {
                        case USER_SPRITE.PLATE:
                            {
                                Vector2 se_ = pnl.GetWindowSize();
                                vec3_[0] = new Vector3(se_.x, 0, 0);
                                vec3_[1] = Vector3.right * 50f;
                            }
                            break;
                        case USER_SPRITE.CIRCLE:
                            {
                                vec3_[0] = Vector3.zero;
                                vec3_[1] = Vector3.zero;
                            }
                            break;
                    }

                    switch (userLbl_)
                    {
                        case USER_LABEL.TEXT:
                            {
                                vec3_[0] = Vector3.zero;
                                vec3_[1] = Vector3.zero;
                            }
                            break;
                    }
                }
                break;

            case STATE.PLATE_WAIT:
                {
                    vec3_[0] = Vector3.right * 50f;
                    vec3_[1] = Vector3.zero;
                }
                break;

            case STATE.PLATE_OUT:
                {
                    Vector2 se_ = pnl.GetWindowSize();
                    vec3_[0] = Vector3.zero;
                    vec3_[1] = new Vector3(-se_.x, 0, 0);
                }
                break;
        }

        return vec3_;
    }

}
