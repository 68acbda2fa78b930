/*
 * Runs the first tutorial battle as a Unity coroutine, first loading assets and then driving a
 * scripted match frame by frame. Loading goes one asset group at a time: the battle map, two BGM
 * passes, sound effects, game-start effects and tutorial textures. For each group the code queues
 * requests with a ConnectControl or EffectControl Set call, starts them with
 * DownLoadManager.LoadStart, polls GetLoadEnd once per frame, and then collects the results with
 * the matching Get call. Once loading is done, fixed hands, memory and summons are dealt to both
 * sides. A loop then dispatches on the tutorial state held by ConnectControl, with a local step
 * counter for the stages inside each state. Each handler ends its state by calling SwitchTutorial,
 * and the loop exits when the state becomes TUTORIAL_02_START.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class UIControl : MonoBehaviour
{

    /// <summary>
    /// チュートリアル ：1
    /// </summary>
    IEnumerator TUTORIAL_01()
    {
        // Because this is a coroutine, each yield return null gives up the rest of the frame.
        // Every polling loop below therefore tests its condition once per frame, and the method as
        // a whole runs across many frames.
        DebugControl.AddDebugString("TUTORIAL_01()");
        // Both UIControl's own state and ConnectControl's tutorial state are reset before any
        // asset request is queued or any UI is switched.
        Init();
        ConnectControl.self.TutorialInit();
        // The three panel references are fetched once and reused by the whole coroutine, including
        // every handler in the state loop.
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        //---------------------------------------
        DownLoadManager.ResetDic();
        // TOP_MASK_START is paired with the TOP_MASK_END issued after the map is collected, so the
        // top mask spans the entire map load.
        SwitchUI(UI_STATE.TOP_MASK_START);
        // SetLoadBattleMap queues the map requests that LoadStart begins; GetLoadBattleMap
        // collects them only after GetLoadEnd reports true.
        EffectControl.self.SetLoadBattleMap();
        DebugControl.AddDebugString("LoadMap start");
        DownLoadManager.self.LoadStart();
        // Access indicators go in for both sides here and come out for both only after the
        // tutorial textures are collected.
        SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.PLAYER);
        SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.ENEMY);
        centerUI_.SwitchUI(UI_STATE.CENTER_MASK_START);
        //---------------------------------------
        while (true)
        {
            // GetLoadBattleMap below must not run until this download batch reports finished, so
            // the coroutine spins here one frame at a time.
            bool isF_ = DownLoadManager.self.GetLoadEnd();
            if (isF_ == true) { break; }
            yield return null;
        }
        //---------------------------------------
        DebugControl.AddDebugString("LoadMap done");
        EffectControl.self.GetLoadBattleMap();
        DownLoadManager.ResetDic();
        EffectControl.self.SetCameraBattleMap(TCGCommon.BATTLEBG_ID.MAX, null);
        EffectControl.self.DebugLoad();
        // After TOP_MASK_END is requested, the loop waits for the TOP_MASK_UI flag to drop to
        // false, so the BGM load starts only once the mask has finished.
        SwitchUI(UI_STATE.TOP_MASK_END);
        while (true)
        {
            bool isF_ = GetUI_F(UI_F.TOP_MASK_UI);
            if (isF_ == false) { break; }
            yield return null;
        }
        SetDebugName("TUTORIAL_01::BGM::LOADSTART");
        DebugControl.AddDebugString("LoadBGM start");
        DownLoadManager.ResetDic();
        // BGM is loaded in two passes whose arguments differ only in the last value (1, then 2).
        // Each pass has its own Set/LoadStart/Get sequence with ResetDic on both sides, so the
        // request table never holds both passes at once.
        ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd())
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
        DownLoadManager.ResetDic();
        SetDebugName("TUTORIAL_01::BGM::LOADEND");
        DebugControl.AddDebugString("LoadBGM done");
        SetDebugName("TUTORIAL_01::BGM::UN_LOADSTART::WIN");
        DebugControl.AddDebugString("LoadBGM2 start");
        DownLoadManager.ResetDic();
        ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd())
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
        DownLoadManager.ResetDic();
        // The mulligan sound is started only after both BGM passes have been collected.
        ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
        SetDebugName("TUTORIAL_01::BGM::UN_LOADEND::WIN");
        DebugControl.AddDebugString("LoadBGM2 done");
        SetDebugName("TUTORIAL_01::SE::LOADSTART");
        DebugControl.AddDebugString("LoadSE start");
        DownLoadManager.ResetDic();
        // Sound effects follow the same queue, start, poll and collect sequence, with ResetDic
        // clearing the table before and after.
        ConnectControl.self.SetLoadSE();
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd())
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadSE();
        DownLoadManager.ResetDic();
        SetDebugName("TUTORIAL_01::SE::LOADEND");
        DebugControl.AddDebugString("LoadSE done");
        DebugControl.AddDebugString("LoadEffect start1");
        // The effect ids come from TCGCommon's game-start list. Each id queues both its effect and
        // its sound (passing false), and a single LoadStart then fetches the whole batch.
        List<TCGCommon.EFFECT_ID> idList_ = TCGCommon.GetGameStartLoadEffect();
        DebugControl.AddDebugString("LoadEffect start2");
        for (int i = 0; i < idList_.Count; i++)
        {
            TCGCommon.SetLoadEffect(idList_[i]);
            ConnectControl.self.SetLoadSE(idList_[i], false);
        }
        DebugControl.AddDebugString("LoadEffect start3");
        DownLoadManager.self.LoadStart();
        DebugControl.AddDebugString("LoadEffect start4");
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd())
            {
                break;
            }
            yield return null;
        }
        DebugControl.AddDebugString("LoadEffect done1");
        // Results are collected for the same ids, in the same order, as they were queued above;
        // idList_ is kept for that purpose.
        for (int i = 0; i < idList_.Count; i++)
        {
            EffectControl.self.GetLoadEffect(idList_[i]);
            ConnectControl.self.GetLoadSE(idList_[i], false);
        }
        DebugControl.AddDebugString("LoadEffect done2");
        //---------------------------------------
        SetDebugName("TUTORIAL_01::LOADTEX::LOADSTART");
        DebugControl.AddDebugString("LoadTex start");
        // The while condition here is the same once-per-frame poll as the break-style loops above,
        // just written in its compact form.
        ConnectControl.self.SetLoadTutorial();
        DownLoadManager.self.LoadStart();
        while (DownLoadManager.self.GetLoadEnd() == false)
        {
            yield return null;
        }
        ConnectControl.self.GetLoadTutorial();
        DownLoadManager.ResetDic();
        SetDebugName("TUTORIAL_01::LOADTEX::LOADEND");
        DebugControl.AddDebugString("LoadTex done");
        //--------------------------------------
        ConnectControl.self.SetTutorial_SummonF(false);
        SwitchUI(UI_STATE.ACCESS_OUT, ConnectControl.STATUS.PLAYER);
        SwitchUI(UI_STATE.ACCESS_OUT, ConnectControl.STATUS.ENEMY);
        centerUI_.SwitchUI(UI_STATE.CENTER_MASK_END);
        centerUI_.SwitchUI(UI_STATE.INIT);
        centerUI_.SwitchUI(UI_STATE.FRAME_INIT);
        bottomUI_.SwitchUI(UI_STATE.FRAME_INIT);
        // Per-state scratch data. subState_ is the step within the current tutorial state, and
        // conditionF_ stores a snapshot of a flag so that a later change can be detected. The card
        // arrays cache UI cards that a handler has looked up. subState_, conditionF_ and both
        // hand-card arrays are cleared whenever the tutorial state changes.
        bool[] conditionF_ = new bool[3] { false, false, false };
        int subState_ = 0;
        BattleHandCard[] user_HandCard = new BattleHandCard[2];
        BattleHandCard[] enemy_HandCard = new BattleHandCard[2];
        BattleFieldCard[] user_FieldCard = new BattleFieldCard[2];
        BattleFieldCard[] enemy_FieldCard = new BattleFieldCard[2];
        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.1f;
        // Scripted opening: the player draws ids 3, 2, 1 and the enemy draws 1, 2, 3. Each side
        // then gets a memory charge followed by a memory add of 1, and each side summons card 1.
        // In these Tutorial calls, true selects the player and false the enemy, matching userF_ in
        // the draw handler below.
        ConnectControl.self.TutorialDraw(true, new long[] { 3, 2, 1 });
        ConnectControl.self.TutorialDraw(false, new long[] { 1, 2, 3 });
        ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, true, 0);
        ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 1);
        ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, false, 0);
        ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, false, 1);
        ConnectControl.self.TutorialSummon(true, 1, 0, 0);
        ConnectControl.self.TutorialSummon(false, 1, 0, 0);
        //------------------------------------------------
        while (true)
        {
            // ConnectControl owns the tutorial state. This frame's value is captured in state_,
            // and the check after the switch compares it with the current value to find out
            // whether a handler's SwitchTutorial call moved the state on.
            var state_ = ConnectControl.self.GetTutorialState();
            SetDebugName("TUTORIAL_01::START::STATE::" + ConnectControl.self.GetTutorialState());
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);
            DebugControl.AddDebugString("state_: " + state_ + ", subState_: " + subState_);
            switch (state_)
            {
                // First draw. Step 0 enters the mulligan collision mode, shows the mulligan-select
                // dialog and redraws fixed hands (player 1, 2, 3; enemy 1, 2, 3, 4). Step 1 then
                // repeats each frame until both completion flags are true.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_01_DRAW_FIRST:
                    switch (subState_)
                    {
                        case 0:
                            {
                                CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_MULLIGUN);
                                SwitchUI(UI_STATE.MULLIGUN_START);
                                SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_NOW);
                                long[] player_cdid_ = new long[] { 1, 2, 3 };
                                long[] enemy_cdid_ = new long[] { 1, 2, 3, 4 };
                                ConnectControl.self.TutorialDraw(true, player_cdid_);
                                ConnectControl.self.TutorialDraw(false, enemy_cdid_);
                                subState_ = 1;
                            }
                            break;
                        case 1:
                            {

                                // This pairing gates most advances in the loop: the UI's GetCorEnd
                                // and ConnectControl's GetDebugCor must both report finished
                                // before SwitchTutorial is called.
                                if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                                {
                                    ConnectControl.self.SwitchTutorial();
                                    UpdateFrame();
                                }
                            }
                            break;
                    }
                    break;
                //マリガン
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_03_MULLIGUN_SELECT:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            //------------------------
                            user_HandCard[0] = centerUI_.GetCommondCard(0, 3, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                            conditionF_[0] = user_HandCard[0].GetMulligunF();
                            TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_HandCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
                            break;
                        case 1:
                            // As soon as the card's mulligan flag differs from the saved value,
                            // the tutorial advances and the center panel starts sending the
                            // mulligan choice.
                            if (conditionF_[0] != user_HandCard[0].GetMulligunF())
                            {
                                //-------------------------------------
                                subState_ = 2;
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                                centerUI_.SwitchSendCor(SEND_STATE.MULLIGUN);
                            }
                            break;
                    }
                    break;
                // In the OK state, step 1 waits for the send that the previous state started with
                // SwitchSendCor(MULLIGUN), then advances and hides the arrow.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_04_MULIIGUN_OK:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
                            break;
                        case 1:
                            if (centerUI_.GetSendCorEnd() == true)
                            {
                                subState_ = 2;
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                                TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                            }
                            break;
                    }
                    break;
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_05_MULIIGIN:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            // Both sides mulligan with empty arrays for both id arguments.
                            ConnectControl.self.TutorialMulligun(true, new long[0], new long[0]);
                            ConnectControl.self.TutorialMulligun(false, new long[0], new long[0]);
                            break;
                        case 1:
                            // Once the three completion flags are all true, the end-of-mulligan
                            // sequence plays with fixed pauses: 1 s after the player's end, 0.5 s
                            // after the enemy's end, and 1 s after MULLIGUN_END, 2.5 s in total.
                            // These yields sit inside the loop body, so no other state is handled
                            // while they run.
                            if (GetCorEnd() == true && centerUI_.GetSendCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                            {
                                SwitchUI(UI_STATE.MULLIGUN_PLAYER_END);
                                SetUI_F(true, UI_F.HAND);
                                SwitchUI(UI_STATE.HANDCARD_OUT);
                                SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_OK);
                                yield return new WaitForSeconds(1);
                                SwitchUI(UI_STATE.MULLIGUN_ENEMY_END);
                                SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_END);
                                yield return new WaitForSeconds(0.5f);
                                SwitchUI(UI_STATE.MULLIGUN_END);
                                yield return new WaitForSeconds(1);
                                subState_ = 2;
                            }
                            break;
                        case 2:
                            //---------------------------------
                            ConnectControl.self.TutorialPonAdd(true);
                            centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.PLAYER);
                            centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.ENEMY);
                            yield return new WaitForSeconds(0.5f);
                            subState_ = 3;
                            ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MAIN);
                            break;
                        case 3:
                            if (topUI_.GetCorEnd() == true)
                            {
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                            }
                            break;
                    }
                    break;
                // Three draw states share this handler. The inner switch picks the side and the
                // card id: player state 06 draws id 4, while player state 15 and enemy state 12
                // both draw id 6.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__12_DRAW:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_15_DRAW:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_06_DRAW:
                    {
                        bool userF_ = false;
                        long[] d_Cdid_ = null;
                        {
                            switch (state_)
                            {
                                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_06_DRAW:
                                    userF_ = true;
                                    d_Cdid_ = new long[] { 4 };
                                    break;
                                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_15_DRAW:
                                    userF_ = true;
                                    d_Cdid_ = new long[] { 6 };
                                    break;
                                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__12_DRAW:
                                    userF_ = false;
                                    d_Cdid_ = new long[] { 6 };
                                    break;
                            }
                            switch (subState_)
                            {
                                case 0:
                                    subState_ = 1;
                                    // Step 0 switches collision back from the mulligan mode set in
                                    // the first draw to BASE. It then gives the drawing side a
                                    // memory charge and a memory add of 1, as in the scripted
                                    // opening.
                                    CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
                                    ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_CHARGE, userF_, 0);
                                    ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, userF_, 1);
                                    break;
                                case 1:
                                    {
                                        ConnectControl.self.TutorialDraw(userF_, d_Cdid_);
                                        // Only the enemy draw pauses, for 1 s, after drawing; a
                                        // player draw moves straight to step 2.
                                        if (userF_ == false)
                                        {
                                            yield return new WaitForSeconds(1);
                                        }
                                        subState_ = 2;
                                    }
                                    break;
                                case 2:
                                    // Step 2 repeats each frame until both flags are true. Once
                                    // SwitchTutorial changes the state, the reset at the bottom of
                                    // the loop returns subState_ to 0.
                                    if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                                    {
                                        subState_ = 2;
                                        ConnectControl.self.SwitchTutorial();
                                        UpdateFrame();
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // Reboot. Step 0 starts REBOOT_ON only if the top panel is not already sending. In
                // either case step 1 waits for the top send to finish, issues REBOOT_END, hides
                // the arrow and gives the player a memory add of 1. Step 2 advances with a full
                // UpdateFrame(UI.MAX).
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_08_REBOOT:
                    switch (subState_)
                    {
                        case 0:
                            {
                                subState_ = 1;
                                if (topUI_.GetSendCorEnd() == true)
                                {
                                    topUI_.SwitchSendCor(TOP_STATE.REBOOT_ON);
                                }
                                TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
                            }
                            break;
                        case 1:
                            {
                                //-------------
                                if (topUI_.GetSendCorEnd() == true)
                                {
                                    topUI_.SwitchSendCor(TOP_STATE.REBOOT_END);
                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                                    subState_ = 2;
                                    ConnectControl.self.TutorialMemory(ConnectControl.COMMOND.MEMORY_ADD, true, 1);
                                }
                            }
                            break;
                        case 2:
                            if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                            {
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame(UI.MAX);
                            }
                            break;

                    }
                    break;
                // Summon. Step 0 looks up the player's hand card with id 4 and points the arrow at
                // it. Step 1 reacts to that card's use state on each frame.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_09_MAIN_SUMMON:
                    switch (subState_)
                    {
                        case 0:
                            {
                                subState_ = 1;
                                user_HandCard[0] = centerUI_.GetCommondCard(0, 4, BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
                                TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_HandCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
                            }
                            break;
                        case 1:
                            {
                                //-------------
                                var active_Hand_01_ = user_HandCard[0] == null ? BattleData.BATTLECARDDATA.USESTATE.MAX : user_HandCard[0].GetUseState();
                                // At CONNECT_WAIT the handler pauses 0.5 s and summons card 4 for
                                // the player. At SELECT_NOW it hides the arrow. At state 0 it
                                // points the arrow back at the card, covering the case where a
                                // selection was dropped.
                                if (active_Hand_01_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)
                                {
                                    long cdid_ = (active_Hand_01_ == BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT) ? user_HandCard[0].GetCdid() : user_HandCard[1].GetCdid();
                                    int cost_ = ConnectControl.self.GetCardData(cdid_).GetBase(BattleData.STATUS_UPDATE.COST);
                                    yield return new WaitForSeconds(0.5f);
                                    ConnectControl.self.TutorialSummon(true, 4, 0, 0);
                                    UpdateFrame();
                                    subState_ = 2;
                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                                }
                                else if (active_Hand_01_ == BattleData.BATTLECARDDATA.USESTATE.SELECT_NOW)
                                {

                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                                }
                                else if ((int)active_Hand_01_ == 0)
                                {
                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_HandCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
                                }
                            }
                            break;
                        case 2:
                            bool isF_ = false;
                            // Step 2 looks up the field card with the summoned id, using 0 when
                            // the hand card is gone. It waits until that card's use state is 0 and
                            // its coroutine has ended, and only then moves to step 3.
                            long cdid_01_ = user_HandCard[0] == null ? 0 : user_HandCard[0].GetCdid();
                            BattleFieldCard field_ = bottomUI_.GetCommondCard_Field(0, cdid_01_, true);
                            //-------------------
                            if ((int)field_.GetUseState() == 0 && field_.GetCorEnd() == true)
                            {
                                isF_ = true;
                            }
                            //--------------
                            if (isF_ == true)
                            {
                                subState_ = 3;
                            }
                            break;
                        case 3:
                            //--------------
                            if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                            {
                                subState_ = 4;
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                            }
                            break;
                    }
                    break;
                // Main-phase end for either side; userF_member records whether this is the
                // player's turn.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_11_MAIN_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__14_MAIN_END:
                    bool userF_member = false;
                    switch (state_)
                    {
                        case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_11_MAIN_END:
                            userF_member = true;
                            break;
                        case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_ENEMY__14_MAIN_END:
                            userF_member = false;
                            break;
                    }
                    switch (subState_)
                    {
                        case 0:
                            {
                                // For the player, step 0 shows the turn timer, the turn button and
                                // the OK end, and points the arrow at them. For the enemy, nothing
                                // is shown and only subState_ advances.
                                if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                                {
                                    subState_ = 1;
                                    //---------------
                                    if (userF_member == true)
                                    {
                                        centerUI_.SwitchUI(UI_STATE.TURN_TIME_START);
                                        //------------
                                        centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_IN);
                                        centerUI_.SwitchUI(UI_STATE.TURN_OK_END);
                                        //--------------
                                        TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_IN, 0, ConnectControl.STATUS.PLAYER);
                                    }
                                }
                            }
                            break;
                        case 1:
                            // Step 1 waits for the TUTORIAL_01 phase flag from GetPhaseF. It then
                            // hides the player's turn UI, calls ChangeNowMID and ChangeErrorMID,
                            // and starts the top panel's turn-change animation. Step 2 waits for
                            // that animation to end.
                            if (GetPhaseF(TCGCommon.PHASE.TUTORIAL_01) == true)
                            {
                                //---------------
                                if (userF_member == true)
                                {
                                    centerUI_.SwitchUI(UI_STATE.TURN_TIME_END);
                                    centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_OUT);
                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                                }
                                ConnectControl.self.ChangeNowMID();
                                ConnectControl.self.ChangeErrorMID();
                                subState_ = 2;
                                topUI_.SwitchCor(PnlTopUI.Top_UI.TURN_CHANGE);
                            }
                            break;
                        case 2:
                            if (topUI_.GetCorEnd() == true)
                            {
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                            }
                            break;

                    }
                    break;
                // Overheat select. Step 0 brings in the hand and the overheat UI. Step 1 re-points
                // the arrow every frame and advances only when the player's OVER_HEAT_USE value is
                // exactly 4; a value of 3, for example, keeps it waiting.
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_20_OVERHEAT_SELECT:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            SwitchUI(UI_STATE.HANDCARD_IN);
                            SwitchUI(UI_STATE.OVERHEAT_IN);
                            TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
                            break;
                        case 1:
                            BattleData.PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
                            TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
                            if (pData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE) == 4)
                            {
                                subState_ = 2;
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                                TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                            }
                            break;
                    }
                    break;
                //------------------------
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_23_MAIN_ATTACK:
                    switch (subState_)
                    {
                        case 0:
                            UpdateFrame(UI.MAX);
                            subState_ = 1;
                            // The attacker is the player's field card with id 1, or the one with
                            // id 2 when id 1 is not found.
                            user_FieldCard[0] = bottomUI_.GetCommondCard_Field(0, 1, true);
                            user_FieldCard[0] = user_FieldCard[0] == null ? bottomUI_.GetCommondCard_Field(0, 2, true) : user_FieldCard[0];
                            TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_FieldCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
                            break;
                        case 1:
                            // A GetAtk value of 0 triggers the scripted attack. Damage is sent
                            // with target 0 and the card's current POWER. Until then, the arrow
                            // points at nothing (0) while the card is pushed and back at the card
                            // otherwise.
                            if (user_FieldCard[0].GetAtk() == 0)
                            {
                                subState_ = 2;
                                //--------------------------
                                ConnectControl.self.TutorialAttack(true, user_FieldCard[0].GetCdid());
                                ConnectControl.self.TutorialDamage(true, 0, user_FieldCard[0].GetCdid(), user_FieldCard[0].GetCardData().GetNow(BattleData.STATUS_UPDATE.POWER));
                                TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_OUT, 0, ConnectControl.STATUS.PLAYER);
                            }
                            else
                            {
                                //-------------
                                if (user_FieldCard[0].GetIsPush() == true)
                                {

                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, 0, ConnectControl.STATUS.PLAYER);
                                }
                                else
                                {

                                    TutorialSetArrow(UI_STATE.TUTORIAL_ARROW_UPDATE, user_FieldCard[0].GetCdid(), ConnectControl.STATUS.PLAYER);
                                }
                            }
                            break;
                        case 2:
                            if (GetCorEnd() == true && ConnectControl.self.GetDebugCor() == true)
                            {
                                subState_ = 3;
                                // EndApi is called before SwitchTutorial, so it runs before the
                                // state leaves the attack step.
                                EndApi();
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame(UI.MAX);
                            }
                            break;
                    }
                    break;
                // Final state. Step 0 calls TutorialEnd and then SwitchTutorial, which the loop
                // relies on to reach TUTORIAL_02_START.
                case TCGCommon.TUTORIAL_STATE.TUTORIAL_01_END:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            ConnectControl.self.TutorialEnd();
                            ConnectControl.self.SwitchTutorial();
                            UpdateFrame(UI.MAX);
                            break;
                    }
                    break;
                //--------------ﾊﾟｽ
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_19_OVERHEAT________WINDOW_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_22_MAIN_SUMMON_____WINDOW_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_02_DRAW_FIRST______WINDOW_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_07_DRAW____________WINDOW_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_10_MAIN_SUMMON_____WINDOW_END:
                case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_16_DRAW____________WINDOW_END:
                    switch (subState_)
                    {
                        case 0:
                            subState_ = 1;
                            SwitchUI(UI_STATE.TUTORIAL_DIALOG_IN);
                            break;
                        case 1:
                            if (GetUI_F(UI_F.TUTORIAL_UI) == false)
                            {
                                subState_ = 2;
                                ConnectControl.self.SwitchTutorial();
                                UpdateFrame();
                            }
                            break;
                    }
                    break;
            }
            //------------------------------
            if (state_ != ConnectControl.self.GetTutorialState() || state_ == TCGCommon.TUTORIAL_STATE.TUTORIAL_01_END)
            {
                subState_ = 0;
                for (int i = 0; i < conditionF_.Length; i++)
                {
                    conditionF_[i] = false;
                }
                for (int i = 0; i < user_HandCard.Length; i++)
                {
                    user_HandCard[i] = null;
                }
                for (int i = 0; i < enemy_HandCard.Length; i++)
                {
                    enemy_HandCard[i] = null;
                }
                ConnectControl.self.SetTutorial_SummonF(false);
                // This break sits in an if rather than a switch, so it leaves the outer while
                // loop. The coroutine then finishes without yielding again.
                TCGCommon.TUTORIAL_STATE checkState_ = TCGCommon.TUTORIAL_STATE.TUTORIAL_02_START;
                if (checkState_ == ConnectControl.self.GetTutorialState())
                {
                    break;
                }
            }
            //----------
            yield return null;
        }
        DebugControl.AddDebugString("LoadAll done");
        // Clearing the shared phaseCor field is the last action, taken after the loop has been
        // exited.
        phaseCor = null;
    }
}
