/*
 * Drives the player's overheat switch on the battle screen. Press, drag and release handlers read
 * the player's OVER_HEAT_USE special state: a downward drag asks for SLIDE_IN, and an upward drag
 * or a plain release asks for SLIDE_OUT. SwitchOverHeatCor records the requested state, writes the
 * special state through ConnectControl and PnlCenterUI, and starts the matching coroutine. The
 * slide coroutines move and cross-fade the ON and OFF button sprites and pulse the memory frame
 * over 0.2 seconds of real time, and toggle the OH_MEMORY and OH_SWITCH effects. The shared state
 * field lets a running animation notice it has been superseded, and isDrag blocks further gestures
 * until an animation or a release clears it. Init must run before any handler, because FrameInit
 * fills spr and captures the rest positions the out-animations return to.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class PnlOverHeat : MonoBehaviour
{
    /*******************************************************/
    /*************** Start Panel Variable ******************/
    //SetValue
    // Set
    private UIControl uiControl;
    private PnlCenterUI centerUI;

    /// <summary>
    /// Animation states passed to SwitchOverHeatCor; MAX is the initial value of state and starts
    /// no coroutine.
    /// </summary>
    public enum OVERHEATSTATE
    {
        FRAME_START,
        SLIDE_IN,
        SLIDE_OUT,
        OVERHEAT_IN,
        OVERHEAT_OUT,
        MAX,
    }
    /// <summary>
    /// Last state requested; Slide_In stops when it is no longer SLIDE_IN, Slide_Out stops early
    /// when it becomes SLIDE_IN, and OnRelease_OverHeat leaves isDrag set while it is SLIDE_IN or
    /// SLIDE_OUT.
    /// </summary>
    [SerializeField] private OVERHEATSTATE state = OVERHEATSTATE.MAX;
    /// <summary>
    /// Indices into spr; MAX sizes the array, so a new entry must go before MAX and be filled
    /// either in the inspector or in FrameInit.
    /// </summary>
    public enum SPROVERHEAT
    {
        BUTTON_ON,
        BUTTON_OFF,

        SLIDE,
        SLIDE_FRAME,
        MEMORY_FRAME_L,


        MAX,
    }
    /// <summary>
    /// BUTTON_ON and BUTTON_OFF share a position and cross-fade; the MEMORY_FRAME_L slot is
    /// overwritten in FrameInit with the sprite taken from the center UI.
    /// </summary>
    [SerializeField] private UISprite[] spr = new UISprite[(int)SPROVERHEAT.MAX];
    /// <summary>
    /// Moved by OverHeat_In to local y 0 and back by OverHeat_Out to the position captured in
    /// FrameInit.
    /// </summary>
    [SerializeField] private GameObject overheatObj = null;
    /// <summary>
    /// Set once a drag has triggered a slide, so the same gesture can't trigger another; cleared
    /// when a slide coroutine ends, or on release outside the slide states.
    /// </summary>
    [SerializeField] private bool isDrag = false;

    /// <summary>
    /// Effect instances created lazily by OhEffect on first show, then reused and only toggled on
    /// and off.
    /// </summary>
    private GameObject oh_Memrory_Obj = null;
    private GameObject oh_Switch_Obj = null;

    /// <summary>
    /// Captured in FrameInit as resting spots: overHeatObj_StartPos is the target of OverHeat_Out
    /// and overHeatSpr_ButtonPos the target of Slide_Out.
    /// </summary>
    private Vector3 overHeatObj_StartPos;
    /// <summary>
    /// Screen position of the press, or of the drag that last fired a slide-in; later drag
    /// directions are judged against its y.
    /// </summary>
    private Vector3 overHeat_SlidePos;
    private Vector3 overHeatSpr_ButtonPos;
    /****************** End Panel Variable *****************/
    /*******************************************************/


    /*******************************************************/
    /****************** Start Panel Function ***************/
    public void Init( UIControl uiControl_ , PnlCenterUI centerUi_) 
    {
        uiControl = uiControl_;
        centerUI = centerUi_;

        // Init
        FrameInit();
        isDrag = false;
    }
    /// <summary>フレーム初期化処理</summary>
    private void FrameInit()
    {
        // Walks every SPROVERHEAT index; SLIDE and SLIDE_FRAME keep the sprites assigned in the
        // inspector.
        for (int loop = 0; loop < (int)SPROVERHEAT.MAX; loop++)
        {
            switch ((SPROVERHEAT)loop)
            {
                case SPROVERHEAT.BUTTON_ON:
                    // Starts in the off look: ON transparent, OFF fully opaque.
                    spr[loop].alpha = 0;
                    break;
                case SPROVERHEAT.BUTTON_OFF:
                    spr[loop].alpha = 1;
                    break;
                case SPROVERHEAT.SLIDE:

                    break;
                case SPROVERHEAT.SLIDE_FRAME:

                    break;
                case SPROVERHEAT.MEMORY_FRAME_L:
                    // Replaces the slot with the center UI's memory frame sprite, so the pulse in
                    // Slide_In scales that shared object.
                    GameObject memoryFrameL = centerUI.GetGameObj(PnlCenterUI.OBJ_POS.MEMORY_FRAME_L);
                    spr[loop] = memoryFrameL.GetComponent<UISprite>();
                    break;
            }
        }
        // Taken after the sprite setup; these must be read while the objects are at rest, since
        // Slide_Out and OverHeat_Out return to them.
        overHeatObj_StartPos = overheatObj.transform.localPosition;
        overHeatSpr_ButtonPos = spr[(int)SPROVERHEAT.BUTTON_OFF].transform.localPosition;
    }
    /// <summary>状態を切り替える処理</summary>
    /// <param name="state_">状態</param>
    private void SwitchOverHeat(OVERHEATSTATE state_)
    {
        state = state_;
    }
    /// <summary>状態ごとの処理</summary>
    /// <param name="state_">状態</param>
    public void SwitchOverHeatCor( OVERHEATSTATE state_ )
    {
        // state is set before the switch, so coroutines already running see the new value on their
        // next frame and can stop.
        SwitchOverHeat(state_);
        // Frame
        switch (state)
        {
            case OVERHEATSTATE.FRAME_START:
                StartCoroutine(Frame_Start());
                break;
            case OVERHEATSTATE.SLIDE_IN:
                // In a tutorial the slide-in only happens at the overheat select step; at other
                // steps state still becomes SLIDE_IN, but nothing else runs.
                if(ConnectControl.self.isTutorial())
                {
                    if( ConnectControl.self.GetTutorialState()== TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT)
                    {
                        // Special state for index 0 is written before CheckOverHeat is called for
                        // the player, then the animation starts.
                        ConnectControl.self.SetSpecailState(0, (int)BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE);
                        centerUI.CheckOverHeat(ConnectControl.STATUS.PLAYER);
                        StartCoroutine(Slide_In());
                    }
                }
                else
                {
                    ConnectControl.self.SetSpecailState(0, (int)BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE);
                    centerUI.CheckOverHeat(ConnectControl.STATUS.PLAYER);
                    StartCoroutine(Slide_In());
                }
                break;
            case OVERHEATSTATE.SLIDE_OUT:
                ConnectControl.self.SetSpecailState(0, (int)BattleData.PCDATA.SPECIALSTATE.NONE);
                centerUI.CheckOverHeat(ConnectControl.STATUS.PLAYER);
                StartCoroutine(Slide_Out());
                break;
            case OVERHEATSTATE.OVERHEAT_IN:
                StartCoroutine(OverHeat_In());
                break;
            case OVERHEATSTATE.OVERHEAT_OUT:
                // Resets the special state like SLIDE_OUT and runs the button slide-out and the
                // overheat object retreat side by side.
                ConnectControl.self.SetSpecailState(0, (int)BattleData.PCDATA.SPECIALSTATE.NONE);
                centerUI.CheckOverHeat(ConnectControl.STATUS.PLAYER);
                StartCoroutine(Slide_Out());
                StartCoroutine(OverHeat_Out());
                break;
        }
    }
    /// <summary>フレーム初期処理</summary>
    private IEnumerator Frame_Start()
    {
        // Ends at once, so FRAME_START starts no animation.
        yield break;
    }
    /// <summary>スライド出現処理</summary>
    private IEnumerator Slide_In()
    {
        // SE
        ConnectControl.self.StartSe(SoundConfig.SE_Type.OVER_HEAT_ON, true);

        // Starts from wherever the button currently is, so an interrupted slide-out continues
        // smoothly toward local (0, 25, 0).
        Vector3 basePos_ = spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].transform.localPosition;
        Vector3 change_Button_Pos_ = new Vector3(0, 25, 0);

        // Uses realtimeSinceStartup, so the 0.2 s animation ignores Time.timeScale.
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.OVERHEAT_FRAME, PnlCenterUI.SPR_USER_FRAME.MEMORY_FRAME_L, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.OVERHEAT_FRAME, PnlCenterUI.SPR_USER_FRAME.OVERHEAT_SLIDE_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            // Eases from 0 to 1 over limitTime_ along EffectControl's Quartic_IN curve.
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            var newPos_ = Vector3.Lerp(basePos_, change_Button_Pos_, rate_);
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].transform.localPosition = newPos_;
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].transform.localPosition = newPos_;

            // Same easing call with the same arguments, so newrate_ equals rate_ for this frame.
            float newrate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            // Mapping the rate onto 0 to 180 degrees and taking the sine gives a pulse: 0 at the
            // start, 1 at rate 0.5, back to 0 at rate 1. The ON sprite therefore reaches double
            // size mid-way and ends at normal size.
            float deg_ = (180) * newrate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].transform.localScale = Vector3.one + (Vector3.one * (rad_));

            // Max and Min keep the cross-fade one-way, so an ON alpha left higher by an
            // interrupted slide-out is never dimmed back.
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha = Mathf.Max(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha, newrate_);
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha = Mathf.Min(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha, (1 - newrate_));

            // The memory frame and slide sprites pulse on the same curve, but only up to 1.25
            // times their size.
            Vector3 memoryVec3 = Vector3.one + ((Vector3.one * 0.25f) * rad_);
            spr[(int)PnlOverHeat.SPROVERHEAT.MEMORY_FRAME_L].transform.localScale = memoryVec3;
            spr[(int)PnlOverHeat.SPROVERHEAT.SLIDE].transform.localScale = memoryVec3;

            // 終了
            if ( newrate_ >= 1)
            {
                // Effects are shown only when the animation completes, not when it is interrupted.
                OhEffect(EffectControl.EFFECT_CLIENT.OH_MEMORY);
                OhEffect(EffectControl.EFFECT_CLIENT.OH_SWITCH);

                break;
            }
            // A new request, such as SLIDE_OUT, stops this loop and leaves the sprites mid-way for
            // the other coroutine to take over.
            if(state != PnlOverHeat.OVERHEATSTATE.SLIDE_IN)
                break;
            yield return null;
        }
        // Cleared whether the slide finished or was interrupted, so the next drag can act.
        isDrag = false;
        yield break;
    }
    /// <summary>スライド削除処理</summary>
    private IEnumerator Slide_Out()
    {
        // When GetTutorialF reports the overheat select step, this ends at once, without moving
        // sprites, stopping the sound or clearing isDrag.
        if( ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT, true))
        {
            yield break;
        }
        // SE
        ConnectControl.self.StopSe(true);

        // Returns from the current position to the rest position saved in FrameInit.
        Vector3 basePos_ = spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].transform.localPosition;
        Vector3 changePos_ = overHeatSpr_ButtonPos;

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.PLAYER, PnlCenterUI.SPR_USER_FRAME.MEMORY_FRAME_L, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.PLAYER, PnlCenterUI.SPR_USER_FRAME.OVERHEAT_SLIDE_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);

        while ( true )
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            var newPos_ = Vector3.Lerp(basePos_, changePos_, rate_);
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].transform.localPosition = newPos_;
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].transform.localPosition = newPos_;
            // The ON sprite's pulse scale is reset at once rather than animated.
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].transform.localScale = Vector3.one;

            // Min and Max keep this fade one-way too: ON only fades out and OFF only fades in.
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha = Mathf.Min(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha, (1 - rate_));
            spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha = Mathf.Max(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha, (rate_));

            // 終了
            if ( rate_ >= 1 || state == OVERHEATSTATE.SLIDE_IN ) 
            {
                OhEffect(EffectControl.EFFECT_CLIENT.OH_MEMORY, false);
                OhEffect(EffectControl.EFFECT_CLIENT.OH_SWITCH, false);
              
                break;
            }
            yield return null;
        }  
        isDrag = false;
        yield break;
    }
    /// <summary>オーバーヒート出現処理</summary>
    private IEnumerator OverHeat_In()
    {
        // Slides overheatObj to local y 0, keeping its x and setting z to 0.
        Vector3 basePos_ = overheatObj.transform.localPosition;
        Vector3 changePos_ = new Vector3(basePos_.x, 0f , 0);

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        while( true )
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            var newPos_ = Vector3.Lerp(basePos_, changePos_, rate_);
            overheatObj.transform.localPosition = newPos_;

            // 終了
            if ( rate_ >= 1 || uiControl.GetUI_F( UIControl.UI_F.OVERHEAT_UI ) == false )
                break;
            yield return null;
        }
        yield break;
    }
    /// <summary>オーバーヒート削除処理</summary>
    private IEnumerator OverHeat_Out()
    {
        // Same tutorial guard as Slide_Out: at the overheat select step the object stays where it
        // is.
        if (ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT, true))
        {
            yield break;
        }

        Vector3 basePos_ = overheatObj.transform.localPosition;
        Vector3 changePos_ = overHeatObj_StartPos;

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;

        while ( true )
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0, 1, nowTime_, limitTime_);
            var newPos_ = Vector3.Lerp(basePos_, changePos_, rate_);
            overheatObj.transform.localPosition = newPos_;

            // Stops early once the OVERHEAT_UI flag is true again.
            if (rate_ >= 1 || uiControl.GetUI_F(UIControl.UI_F.OVERHEAT_UI) == true )
            {
                break;
            }
            yield return null;
        }
        // ボタン処理
        OnRelease_OverHeat_Normal();
        yield break;
    }
    /*****************************************************/
    // BUTTON
    // SlideIn処理
    /// <summary>ボタン押した処理</summary>
    public void OnPress_OverHeat()
    {
        Debug.Log("############ OnPress_OverHeat");

        if (!isDrag)
        {
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:

                    OnPress_OverHeat_Tutorial();
                    break;
                default:
                    OnPress_OverHeat_Normal();
                    break;
            }
        }
    }
    /// <summary>ボタン押した通常処理</summary>
    private void OnPress_OverHeat_Normal()
    {
        {
            Debug.Log("############ OnPress_OverHeat_Normal");

            // Acts only when GetTurnMID returns true.
            if (!ConnectControl.self.GetTurnMID())
                return;

            Vector3 pos = Input.mousePosition;
            TCGCommon.BattleDebugLog("OnPress_OverHeat::" + pos);
            var target_ = ConnectControl.STATUS.PLAYER;
            var pcData_ = ConnectControl.self.GetPcData(target_);
            var useOverHeatState_ = pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);

            // Records the press position for these four special states; any other value keeps the
            // previous position for later drags to be measured against.
            switch ((BattleData.PCDATA.SPECIALSTATE)useOverHeatState_)
            {
                case BattleData.PCDATA.SPECIALSTATE.NONE:
                case BattleData.PCDATA.SPECIALSTATE.USE_OK:
                case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
                case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                    overHeat_SlidePos = Input.mousePosition;
                    break;
            }
        }

    }
    /// <summary>ボタン押したチュートリアル処理</summary>
    private void OnPress_OverHeat_Tutorial()
    {
        Debug.Log("############ OnPress_OverHeat_Tutorial");
        // Passes the press on only when the tutorial accepts the overheat select step and is
        // currently at that step.
        if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT ,0))
        {
            if (ConnectControl.self.GetTutorialState() == TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT)
            {
                OnPress_OverHeat_Normal();

                Debug.Log("############ OnPress_OverHeat_Normal");
            }
        }
    }
    /// <summary>
    /// Forces the switch visuals off at once, without animation: it hides both effects, stops the
    /// sound, restores player colours and sets the alphas. It does not move the sprites or change
    /// state or isDrag.
    /// </summary>
    public void EffectOut()
    {
        OhEffect(EffectControl.EFFECT_CLIENT.OH_MEMORY, false);
        OhEffect(EffectControl.EFFECT_CLIENT.OH_SWITCH, false);
        //SE
        ConnectControl.self.StopSe(true);
        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.PLAYER, PnlCenterUI.SPR_USER_FRAME.MEMORY_FRAME_L, PnlCenterUI.SPR_ENEMY_FRAME.MAX);
        centerUI.SetColorStateUpdate(ConnectControl.STATUS.PLAYER, UIControl.COLORSTATE.PLAYER, PnlCenterUI.SPR_USER_FRAME.OVERHEAT_SLIDE_FRAME, PnlCenterUI.SPR_ENEMY_FRAME.MAX);

        // For non-negative alphas these give exactly 0 for ON and 1 for OFF.
        spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha = Mathf.Min(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_ON].alpha, (0));
        spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha = Mathf.Max(spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].alpha, (1));
    }
    /// <summary>ボタンドラッグ処理</summary>
    public void OnDrag_OverHeat()
    {
        // Same gating as OnPress_OverHeat: nothing happens while isDrag is set.
        if (!isDrag)
        {
            Vector3 pos = Input.mousePosition;
            TCGCommon.BattleDebugLog("OnDrag_OverHeat::" + pos);
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:

                    OnDrag_OverHeat_Tutorial();
                    break;
                default:
                    OnDrag_OverHeat_Normal();
                    break;
            }
        }
    }
    /// <summary>ボタンドラッグ通常初理</summary>
    private void OnDrag_OverHeat_Normal()
    {
        if (!ConnectControl.self.GetTurnMID())
            return;

        Vector3 pos = Input.mousePosition;
        var target_ = ConnectControl.STATUS.PLAYER;
        var pcData_ = ConnectControl.self.GetPcData(target_);
        var useOverHeatState_ = pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);

        // Direction depends on the special state. With the switch off (NONE or USE_OK), a drag
        // below the press point slides in. With it selected (SELECT_SLIDE or SELECT_PUSH), a drag
        // above it slides out. For example, pressing at y 300 and dragging to y 280 gives
        // SLIDE_IN.
        switch ((BattleData.PCDATA.SPECIALSTATE)useOverHeatState_)
        {
            case BattleData.PCDATA.SPECIALSTATE.NONE:
            case BattleData.PCDATA.SPECIALSTATE.USE_OK:
                // SPLIDE
                if (isDrag == false)
                {
                    if (overHeat_SlidePos.y > pos.y)
                    {
                        SwitchOverHeatCor(OVERHEATSTATE.SLIDE_IN);
                        // Refreshes the center frame and moves the reference point to the current
                        // position, so a later upward drag is measured from here.
                        uiControl.UpdateFrame(UIControl.UI.CENTER);
                        overHeat_SlidePos = pos;
                        // Locks further drags until Slide_In ends or a release clears it.
                        isDrag = true;
                    }
                }
                break;
            case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
            case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
                if (!isDrag)
                {
                    if (overHeat_SlidePos.y < pos.y)
                    {
                        SwitchOverHeatCor(OVERHEATSTATE.SLIDE_OUT);
                        isDrag = true;
                    }
                }
                break;
        }
    }
    /// <summary>ボタンドラッグしたチュートリアル初理</summary>
    private void OnDrag_OverHeat_Tutorial()
    {
        // Uses the one-argument TutorialSelectOK and, unlike the tutorial press, doesn't also
        // require the current tutorial state to match.
        if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT))
        {
            OnDrag_OverHeat_Normal();
        }
    }
    /// <summary>ボタンリリース</summary>
    public void OnRelease_OverHeat()
    {
        // A release that ends a drag-triggered slide skips the release action.
        if (!isDrag)
        {
            TCGCommon.BattleDebugLog("OnRelease_OverHeat::");
            switch (ConnectControl.self.GetGameType())
            {
                case TCGCommon.GAMETYPE.TUTORIAL_01:
                case TCGCommon.GAMETYPE.TUTORIAL_02:
                case TCGCommon.GAMETYPE.TUTORIAL_03:
                case TCGCommon.GAMETYPE.TUTORIAL_04:
                case TCGCommon.GAMETYPE.TUTORIAL_05:

                    OnRelease_OverHeat_Tutorial();
                    break;
                default:
                    OnRelease_OverHeat_Normal();
                    break;
            }
        }
        // While a slide animation runs, isDrag is left for the coroutine to clear; in any other
        // state the release clears it.
        switch( state)
        {
            case OVERHEATSTATE.SLIDE_IN:
            case OVERHEATSTATE.SLIDE_OUT:
                break;
            default:
                isDrag = false;
                break;
        }
    }
    /// <summary>ボタンリース通常処理</summary>
    private void OnRelease_OverHeat_Normal()
    {
        if (!ConnectControl.self.GetTurnMID())
            return;

        var target_ = ConnectControl.STATUS.PLAYER;
        var pcData_ = ConnectControl.self.GetPcData(target_);
        var useOverHeatState_ = pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE);

        // A tap with no sliding drag while the special state is SELECT_SLIDE slides the switch
        // back out; any other special state is left alone.
        switch ((BattleData.PCDATA.SPECIALSTATE)useOverHeatState_)
        {
            case BattleData.PCDATA.SPECIALSTATE.SELECT_SLIDE:
                if(!isDrag)
                    SwitchOverHeatCor(OVERHEATSTATE.SLIDE_OUT);
                break;
        }
    }
    private void OnRelease_OverHeat_Tutorial()
    {
        // Tutorial release goes through the same one-argument gate as the tutorial drag.
        if (ConnectControl.self.TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT))
        {
            OnRelease_OverHeat_Normal();

        }
    }

    /// <summary>エフェクト表示切り替え処理</summary>
    /// <param name="effClient_">EFFECT_CLIENT</param>
    /// <param name="on_">true:表示 false:非表示</param>
    private void OhEffect(EffectControl.EFFECT_CLIENT effClient_, bool on_ = true)
    {
        // Creates each effect on first show at its anchor (the memory frame's world position, or
        // the OFF button's world position) and afterwards only toggles it; hiding before any show
        // does nothing.
        switch (effClient_)
        {
            case EffectControl.EFFECT_CLIENT.OH_MEMORY:
                if (on_)
                {
                    if (oh_Memrory_Obj == null)
                    {
                        Vector3 pos = centerUI.GetWorldPos(PnlCenterUI.WORLD_POS.MEMORY_L_FRAME);
                        oh_Memrory_Obj = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.OH_MEMORY, pos);
                    }
                    oh_Memrory_Obj.GetComponent<BattleEffectOhMemory>().EffectOn();
                }
                else
                {
                    if (oh_Memrory_Obj != null)
                        oh_Memrory_Obj.GetComponent<BattleEffectOhMemory>().EffectOff();
                }
                break;
            case EffectControl.EFFECT_CLIENT.OH_SWITCH:
                if (on_)
                {
                    if (oh_Switch_Obj == null)
                    {
                        Vector3 pos = spr[(int)SPROVERHEAT.BUTTON_OFF].transform.position;
                        oh_Switch_Obj = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.OH_SWITCH, pos);
                    }
                    oh_Switch_Obj.GetComponent<BattleEffectOhSwitch>().EffectOn();
                }
                else
                {
                    if (oh_Switch_Obj != null)
                        oh_Switch_Obj.GetComponent<BattleEffectOhSwitch>().EffectOff();
                }
                break;
        }
    }
    /// <summary>ワールド座標取得処理</summary>
    /// <param name="state_">ワールド座標位置種類</param>
    /// <returns>position</returns>
    public Vector3 GetWorldPos(PnlCenterUI.WORLD_POS state_)
    {
        // Only OVER_HEAT_POS is handled, giving the OFF button's world position; any other value
        // returns Vector3.zero.
        Vector3 pos = Vector3.zero;

        switch( state_ )
        {
            case PnlCenterUI.WORLD_POS.OVER_HEAT_POS:
                pos = spr[(int)PnlOverHeat.SPROVERHEAT.BUTTON_OFF].transform.position;
                break;
        }

        return pos;
    }

    /****************** End Panel Function *****************/
    /*******************************************************/
}
