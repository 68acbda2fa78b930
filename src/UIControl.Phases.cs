/*
 * Runs the battle's turn phases as Unity coroutines, each a per-frame state machine in which
 * nowCount_ is the current step, initF_ guards one-time setup and endF_ leaves the loop. Every
 * frame each phase checks whether GetNowPhase() is PHASE.END and, if so, jumps to an abort step
 * that clears phaseCor and stops without starting another phase. Most steps advance only when
 * ConnectControl.self.GetMainCorEnd(), GetCommondEnd() and GetCorEnd() all report idle. rpcF_
 * selects a networked path with PhaseRPC or TurnChangeRPC synchronisation, while the local path
 * skips those steps and ENEMY drives the opponent through Enemy_Com. On a normal exit each phase
 * clears phaseCor and calls SwichPhase for the next phase, so CHARGE, DRAW, REBOOT and MAIN or
 * ENEMY follow one another.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using BattleData;


using static TCGCommon;
/// <summary>
/// UI制御
/// </summary>
public partial class UIControl : MonoBehaviour
{
    /// <summary> マリガン </summary>
    private IEnumerator MULLIGUN(bool connectF_, bool rpcF_)
    {
        // connectF_ is read only at the end, where it decides whether a next phase is started at
        // all. rpcF_ picks the networked path, on which only the master client requests the first
        // draw and both players' choices are synchronised. The DebugGUI7 and DebugGUI9 texts are
        // cleared here and again on a normal exit.
        SetDebugName("MULLIGUN::START");
        ConnectControl.self.DebugGUI7(string.Empty);
        ConnectControl.self.DebugGUI9(string.Empty);
        // oldCount_ holds the step seen on the previous frame, so that a change of nowCount_ can
        // reset initF_. Step numbers do not follow execution order: the rpc path runs
        // 0,1,2,3,5,7,8,10,11 and the local path runs 0,1,2,3,4,5,6,8,9,11, with 12 as the abort
        // step.
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        List<EFFECT_ID> idList_ = new List<EFFECT_ID>();
        //Local
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        //マリガン開始
        float startTime_ = 0f;
        // isPlayerF_ and isEnemyF_ latch once each side's mulligun window has closed, so that work
        // is not repeated on later frames. isErrorRetlyF_ tells step 2 to show its retry variant
        // when step 3 sends control back there.
        bool isPlayerF_ = false;
        bool isEnemyF_ = false;
        bool isErrorRetlyF_ = false;
        // One pass of the loop normally takes one frame because of the yield return null at the
        // bottom. Steps 7 and 10 can stretch a pass, because they also yield to a nested wait
        // coroutine.
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            // The END check runs before the switch, so an external change to PHASE.END overrides
            // whatever step is current and sends control to the abort step on that same frame.
            if (error_)
            {
                nowCount_ = 12;
            }
            ConnectControl.self.DebugGUI5("PHASE::MULLIGUN::" + nowCount_);
            switch (nowCount_)
            {
                // Step 0 switches board collision to BASE_MULLIGUN, shows the start UI and caution
                // dialog, and requests the first draw. It then stays here until
                // GetPhaseF(PHASE.MULLIGUN) turns true.
                case 0:
                    //初期処理
                    if (!initF_)
                    {
                        //盤面操作
                        CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_MULLIGUN);
                        //メイン開始告知
                        SwitchUI(UI_STATE.MULLIGUN_START);
                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_NOW);
                        //カード引く
                        if (rpcF_)
                        {
                            //MasterClient（先行）で処理
                            if (ConnectControl.self.GetMasterClientMID(-1))
                            {
                                // When rpcF_ is set, a client for which GetMasterClientMID(-1) is
                                // false issues no draw request here. It still waits on the same
                                // phase flag below.
                                StartApi(ConnectConfig.ApiType.BATTLE_DRAW_CARD_FIRST);
                            }
                        }
                        else
                        {
                            StartApi(ConnectConfig.ApiType.BATTLE_DRAW_CARD_FIRST);
                        }
                        initF_ = true;
                    }
                    //メイン開始判定
                    bool isFlag_ = GetPhaseF(PHASE.MULLIGUN);
                    // Until the flag is set, step 0 is entered again every frame, but initF_ stays
                    // true, so the setup block and the API call run only once.
                    if (isFlag_)
                    {
                        nowCount_++;
                    }
                    break;
                // Step 1 opens the mulligun window only when the main connection, the command
                // coroutine and this object's own coroutine have all finished, which lets the
                // first-draw request settle.
                case 1:
                    {
                        //最後
                        //MainCor通信
                        bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                        //Commond Cor
                        bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                        //Cor
                        bool isCor = GetCorEnd();
                        if (isMainCor_ && isCommond_Cor_ && isCor)
                        {
                            nowCount_++;
                        }
                    }
                    break;
                case 2:
                    //WindowIn
                    if (!initF_)
                    {
                        // On a normal first entry the plain TURN_TIME_START is shown. On a
                        // re-entry from step 3 the retry states are shown instead and the flag is
                        // cleared, so that a later re-entry needs a fresh request from step 3.
                        if (!isErrorRetlyF_)
                        {
                            centerUI_.SwitchUI(UI_STATE.TURN_TIME_START);
                        }
                        else
                        {
                            centerUI_.SwitchUI(UI_STATE.TURN_TIME_RETLY_START);
                            centerUI_.SwitchUI(UI_STATE.MULLIGUN_RETLY);
                            isErrorRetlyF_ = false;
                        }

                        // The send coroutine started here is what GetSendCorEnd() reports on
                        // below. The step cannot leave before that coroutine ends, even though the
                        // setup runs only once.
                        centerUI_.SwitchSendCor(SEND_STATE.MULLIGUN);
                        //残り時間
                        SwitchUI(UI_STATE.LIMIT_TIME_IN);
                        initF_ = true;
                    }

                    bool isSendCor = centerUI_.GetSendCorEnd();
                    // When sending has finished, the turn timer and the limit-time display are
                    // closed before moving on to step 3.
                    if (isSendCor)
                    {
                        centerUI_.SwitchUI(UI_STATE.TURN_TIME_END);
                        //残り時間
                        SwitchUI(UI_STATE.LIMIT_TIME_OUT);
                        nowCount_++;
                    }
                    break;
                case 3:
                    //プレイヤー選択が終わっているか確認
                    if (!isPlayerF_)
                    {
                        // Once the player's window has closed, the hand UI flag is set, the
                        // hand-card and battle-order UI are switched out, and board collision goes
                        // back from BASE_MULLIGUN to BASE. The latch keeps this from being redone
                        // on later frames.
                        isPlayerF_ = pnlCenterUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT);
                        if (isPlayerF_)
                        {
                            SetUI_F(true, UI_F.HAND);
                            SwitchUI(UI_STATE.HANDCARD_OUT);
                            SwitchUI(UI_STATE.BATTLEORDER_OUT);
                            CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
                        }
                    }
                    // On the networked path the enemy side's window result is polled separately
                    // and latched in the same way as the player's.
                    if (rpcF_)
                    {
                        if (!isEnemyF_)
                        {
                            isEnemyF_ = pnlCenterUI.GetMulligun(PnlMulligun.WINDOW.ENEMY_OUT);
                        }
                        //プレイヤーの準備が終わっていなければ再移動
                        if (!isPlayerF_)
                        {
                            // If the player has not finished but the button window has already
                            // closed, and both connection coroutines are idle, control returns to
                            // step 2 with the retry flag. Because nowCount_ changes, initF_ is
                            // reset and step 2's setup runs again.
                            bool isButtonOutF_ = pnlCenterUI.GetMulligun(PnlMulligun.WINDOW.BUTTON_OUT);
                            if (isButtonOutF_)
                            {
                                bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                                bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                                if (isMainCor_ && isCommond_Cor_)
                                {
                                    nowCount_ = 2;
                                    isErrorRetlyF_ = true;
                                }
                            }
                        }
                        //両者の選択が終わっていれば次へ
                        if (isPlayerF_ && isEnemyF_)
                        {
                            // When both sides are done, step 5 follows and step 4 is skipped. Step
                            // 4 is reached only from the local branch below.
                            nowCount_ = 5;
                        }
                    }
                    else
                    {
                        // With no remote player, the enemy is counted as done at once. The step
                        // therefore advances as soon as the local player's window has closed.
                        isEnemyF_ = true;
                        if (isPlayerF_ && isEnemyF_)
                        {
                            nowCount_ = 4;
                        }
                    }
                    break;
                case 4:
                    // Step 4, reached only on the local path, requests BATTLE_RETLY_CARD for the
                    // enemy side with arguments 0 and true. Besides the usual three checks, it
                    // also waits for DownLoadManager.self.GetLoadEnd() before going on.
                    if (!initF_)
                    {
                        //敵
                        StartApi(ConnectConfig.ApiType.BATTLE_RETLY_CARD, 0, true);
                        initF_ = true;
                    }
                    {
                        bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                        bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                        bool isCor_ = GetCorEnd();
                        bool isDownload_ = DownLoadManager.self.GetLoadEnd();
                        if (isMainCor_ && isCommond_Cor_ && isCor_ && isDownload_)
                        {
                            nowCount_++;
                        }
                    }
                    break;
                // Step 5 waits until everything is idle, then shows MULLIGUN_END. The networked
                // path goes on to the step 7 sync, and the local path goes to the step 6 tutorial
                // command.
                case 5:
                    if (!initF_)
                    {
                        startTime_ = Time.realtimeSinceStartup;
                        initF_ = true;
                    }
                    {
                        bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                        bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                        bool isCor_ = GetCorEnd();
                        if (isMainCor_ && isCommond_Cor_ && isCor_)
                        {
                            SwitchUI(UI_STATE.MULLIGUN_END);
                            if (rpcF_)
                            {
                                nowCount_ = 7;
                            }
                            else
                            {
                                nowCount_ = 6;
                            }
                        }
                    }
                    break;
                case 6:
                    if (!initF_)
                    {
                        // Step 6 runs only locally. It starts the TUTORIAL_03 command on the
                        // center UI and then jumps straight to step 8 once GetCorEnd() reports it
                        // finished, skipping the sync in step 7.
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.TUTORIAL_03);
                        initF_ = true;
                    }

                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    //最後
                    if (isCenterCor_)
                    {
                        nowCount_ = 8;
                    }
                    break;

                case 7:
                    if (rpcF_)
                    {
                        // The yield suspends this coroutine until MainConnectWaitCor("PhaseRPC")
                        // finishes. The flag is checked afterwards, and each frame in which it is
                        // not yet END starts another such wait.
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                    }
                    //最後
                    bool isFlag__ = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag__)
                    {
                        nowCount_++;
                    }
                    break;
                case 8:
                    //WindowOut
                    if (!initF_)
                    {
                        // Step 8 closes the caution dialog, brings in the battle-log button and
                        // adds PON for both players. It then stamps the time for the delay below.
                        SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_OUT, PnlBattleCaution_Dialog.MAINSTATUS.MULLIGUN_SELECT_END);
                        topUI_.SwitchUI(UI_STATE.BATTLELOG_BUTTON_IN);
                        centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.PLAYER);
                        centerUI_.SwitchUI(UI_STATE.PON_ADD, ConnectControl.STATUS.ENEMY);
                        startTime_ = Time.realtimeSinceStartup;
                        initF_ = true;
                    }
                    // realtimeSinceStartup ignores Time.timeScale. For example, with startTime_
                    // stamped at 10.0 seconds, the step moves on in the first frame after 11.0
                    // seconds.
                    bool isTimeF_ = ((Time.realtimeSinceStartup - startTime_) > 1f) ? true : false;
                    if (isTimeF_)
                    {
                        //resetが終わったら検索状況をリセット
                        DownLoadManager.ResetDic();
                        // Once the download search state has been reset, the networked path goes
                        // to the second sync in step 10. The local path goes to step 9 for the
                        // BATTLE_START navigation text.
                        if (rpcF_)
                        {
                            nowCount_ = 10;
                        }
                        else
                        {
                            nowCount_++;
                        }
                    }

                    break;
                case 9:
                    //マリガン終了の告知
                    if (!initF_)
                    {
                        // Step 9 runs only locally. It shows the BATTLE_START navigation and, when
                        // GetNaviCor() reports it done, jumps to step 11, skipping the sync in
                        // step 10.
                        topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.BATTLE_START);
                        initF_ = true;
                    }

                    if (topUI_.GetNaviCor())
                    {
                        nowCount_ = 11;
                    }
                    break;
                case 10:
                    if (rpcF_)
                    {
                        // Step 10 repeats the PhaseRPC wait of step 7, so the networked path
                        // synchronises once before the window closes and once after it.
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                    }
                    //最後
                    bool isFlag = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag)
                    {
                        nowCount_++;
                    }
                    break;
                case 11:
                    //最後
                    endF_ = true;
                    break;

                case 12:
                    // This is the abort exit. It skips the debug cleanup, the main sound and the
                    // phase hand-off that follow the loop.
                    phaseCor = null;
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                // Resetting initF_ whenever the step changes is what makes each step's one-time
                // block run on its first frame. This includes re-running step 2 after a retry jump
                // from step 3.
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            // A step change made during this pass takes effect on the next frame, so every step
            // spends at least one frame in the switch.
            yield return null;
        }
        ConnectControl.self.DebugGUI7(string.Empty);
        ConnectControl.self.DebugGUI9(string.Empty);
        phaseCor = null;
        // The main sound starts on a normal exit only. If connectF_ is false, no next phase is
        // started, and control stays with whatever calls SwichPhase next.
        ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MAIN);
        //Next
        if (connectF_)
        {
            // GetTurnMID(-1, false, false) decides whose turn comes first. When it is true the
            // player's CHARGE phase starts, otherwise the ENEMY phase starts.
            if (ConnectControl.self.GetTurnMID(-1, false, false))
            {
                SwichPhase(PHASE.CHARGE, false);
            }
            else
            {
                SwichPhase(PHASE.ENEMY, false);
            }
        }
        yield break;
    }
    /// <summary> チャージ </summary>
    private IEnumerator CHARGE(bool connectF_, bool rpcF_)
    {
        // CHARGE has four steps: 0 requests BATTLE_CHARGE_PHASE and waits for it, 1 is the
        // networked PhaseRPC sync, 2 ends and 3 aborts. The charge skip and command flags are
        // cleared when the request is sent, so any value DRAW later reads through GetChargeSkipF()
        // was set after this point.
        SetDebugName("CHARGE::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 3;
            }
            ConnectControl.self.DebugGUI5("PHASE::CHARGE::" + nowCount_);
            switch (nowCount_)
            {
                case 0:
                    //自分処理
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_CHARGE_PHASE);
                        SetChargeSkipF(false);
                        SetChargeCmdF(false);
                        initF_ = true;
                    }
                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor_ = GetCorEnd();
                    // UpdateFrame runs once the request has settled. Then +1 leads to the sync in
                    // step 1, while the local +2 goes from 0 straight to the end step 2.
                    if (isMainCor_ && isCommond_Cor_ && isCor_)
                    {
                        UpdateFrame();
                        if (rpcF_)
                        {
                            nowCount_++;
                        }
                        else
                        {
                            nowCount_ += 2;
                        }
                    }
                    break;
                case 1:
                    //相手通信
                    if (rpcF_)
                    {
                        // The nested wait is started again on each frame until GetPhaseWait
                        // reports END for PhaseRPC.
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                    }
                    //最後
                    bool isFlag_ = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag_)
                    {
                        nowCount_++;
                    }
                    break;
                case 2:
                    //最後
                    endF_ = true;
                    break;
                case 3:
                    // The abort exit leaves phaseCor null and starts no next phase.
                    phaseCor = null;
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                // The reset of initF_ on a step change is what lets a step's one-time block run
                // again if that step is entered anew.
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            yield return null;
        }
        // On a normal exit CHARGE hands over to DRAW regardless of connectF_ or rpcF_.
        phaseCor = null;
        //Next
        SwichPhase(PHASE.DRAW, false);
        yield break;
    }
    /// <summary> ドロー </summary>
    private IEnumerator DRAW(bool connectF_, bool rpcF_)
    {
        // DRAW follows the same four-step layout as CHARGE: BATTLE_DRAW_CARD in step 0, the
        // optional PhaseRPC sync in step 1, the end in step 2 and the abort in step 3.
        SetDebugName("DRAW::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 3;
            }
            ConnectControl.self.DebugGUI5("PHASE::DRAW::" + nowCount_);
            switch (nowCount_)
            {
                case 0:
                    //自分処理
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_DRAW_CARD);
                        initF_ = true;
                    }
                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor_ = GetCorEnd();
                    if (isMainCor_ && isCommond_Cor_ && isCor_)
                    {
                        // For example, on the local path step 0 moves to step 2 and the loop ends
                        // on the next frame. On the networked path it passes through step 1 first.
                        UpdateFrame();
                        if (rpcF_)
                        {
                            nowCount_++;
                        }
                        else
                        {
                            nowCount_ += 2;
                        }
                    }
                    break;
                case 1:
                    //相手通信
                    if (rpcF_)
                    {
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                    }
                    //最後
                    bool isFlag_ = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag_)
                    {
                        nowCount_++;
                    }
                    break;
                case 2:
                    //最後
                    endF_ = true;
                    break;
                case 3:
                    phaseCor = null;
                    // The abort exit skips the charge-skip decision below, so no next phase is
                    // started.
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            yield return null;
        }
        phaseCor = null;
        // The charge skip flag, cleared in CHARGE, picks the route. When it is set, REBOOT is
        // skipped and MAIN follows directly, otherwise REBOOT comes next.
        bool isChargeSkipF_ = GetChargeSkipF();
        //Next
        if (isChargeSkipF_)
        {
            SwichPhase(PHASE.MAIN, false);
        }
        else
        {
            SwichPhase(PHASE.REBOOT, false);
        }
        yield break;
    }
    /// <summary> 再起動 </summary>
    private IEnumerator REBOOT(bool connectF_, bool rpcF_)
    {
        // REBOOT waits for the player in step 0, for the connection to go idle in step 1, syncs
        // over PhaseRPC in step 2 when rpcF_ is set, ends in step 3 and aborts in step 4.
        SetDebugName("REBOOT::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 4;
            }
            ConnectControl.self.DebugGUI5("PHASE::REBOOT::" + nowCount_);
            switch (nowCount_)
            {
                case 0:
                    //初期処理
                    if (!initF_)
                    {
                        // The setup turns on the REBOOT send coroutine in the top UI, starts the
                        // turn timer and limit time, and brings the hand cards in, all once per
                        // entry.
                        topUI_.SwitchSendCor(TOP_STATE.REBOOT_ON);
                        centerUI_.SwitchUI(UI_STATE.TURN_TIME_START);
                        //残り時間
                        SwitchUI(UI_STATE.LIMIT_TIME_IN);
                        //手札
                        SwitchUI(UI_STATE.HANDCARD_IN);
                        initF_ = true;
                    }
                    //終了判定
                    bool isPhaseF_ = GetPhaseF(PHASE.REBOOT);
                    // The step ends when GetPhaseF(PHASE.REBOOT) reports true, and the timer and
                    // limit-time display are closed at that moment.
                    if (isPhaseF_)
                    {
                        centerUI_.SwitchUI(UI_STATE.TURN_TIME_END);
                        //残り時間
                        SwitchUI(UI_STATE.LIMIT_TIME_OUT);
                        nowCount_++;
                    }
                    break;
                case 1:
                    //最後
                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    // Unlike the other wait steps, this one checks only the main connection and
                    // command coroutines and does not check GetCorEnd(). The local path then jumps
                    // from 1 to the end step 3.
                    if (isMainCor_ && isCommond_Cor_)
                    {
                        if (rpcF_)
                        {
                            nowCount_++;
                        }
                        else
                        {
                            nowCount_ += 2;
                        }
                    }
                    break;
                case 2:
                    //相手通信
                    if (rpcF_)
                    {
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                    }
                    //最後
                    bool isFlag_ = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag_)
                    {
                        nowCount_++;
                    }
                    break;
                case 3:
                    //最後
                    endF_ = true;
                    break;
                case 4:
                    phaseCor = null;
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            yield return null;
        }
        phaseCor = null;
        //Next
        SwichPhase(PHASE.MAIN, false);
        yield break;
    }
    /// <summary> メイン </summary>
    private IEnumerator MAIN(bool connectF_, bool rpcF_)
    {
        // The networked path of MAIN runs 0,1,2,5,3 and the local path runs 0,1,5,3, with 4 as the
        // abort step. Both paths pass through step 5, which resets the per-turn synchro data
        // before the end.
        SetDebugName("MAIN::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 4;
            }
            ConnectControl.self.DebugGUI5("PHASE::MAIN::" + nowCount_);
            switch (nowCount_)
            {
                case 0:
                    //初期処理
                    if (!initF_)
                    {
                        // The setup shows the turn timer and turn button, refreshes the frame and
                        // calls EndCommond, once per entry to step 0.
                        centerUI_.SwitchUI(UI_STATE.TURN_TIME_START);
                        centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_IN);
                        UpdateFrame();
                        EndCommond();
                        initF_ = true;
                    }

                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    // While a command is still running and no card is being selected, the end
                    // checks are skipped for this frame. A turn end or timeout is therefore acted
                    // on only once the command finishes or a selection is active.
                    if (!isCommond_Cor_ && !GetUI_F(UI_F.SELECT_CARD))
                    {
                        //コマンド処理中かつ選択中でなければスキップ
                        break;
                    }

                    //終了判定
                    bool isPhase_ = GetPhaseF(PHASE.MAIN);
                    //時間切れ判定
                    bool isLimitTime_ = ConnectControl.self.GetLimitPhaseF(PHASE.MAIN);
                    bool isErrorF_ = ConnectControl.self.GetErrorTypeF(0);
                    // Either an explicit end or the phase time limit can end the turn. If
                    // GetErrorTypeF(0) is true, the step stays at 0 and both checks run again on
                    // the next frame.
                    if (isPhase_ || isLimitTime_)
                    {
                        if (!isErrorF_)
                        {
                            //時間切れ回数
                            if (isLimitTime_)
                            {
                                // This counter tracks consecutive timeouts: each timeout adds one,
                                // and a turn ended explicitly resets it to 0. For example, two
                                // timeouts and then a manual end give 1, 2, then 0.
                                ConnectControl.self.SetTimeUpCount(ConnectControl.self.GetTimeUpCount() + 1);
                            }
                            else
                            {
                                ConnectControl.self.SetTimeUpCount(0);
                            }
                            // If GetTimeUpLimitF() reports false, the turn-end UI is closed here.
                            // Otherwise this UI is left as it is, and step 1 sends BATTLE_GIVE_UP
                            // instead of BATTLE_TURN_END.
                            if (!ConnectControl.self.GetTimeUpLimitF())
                            {
                                centerUI_.SwitchUI(UI_STATE.TURN_TIME_END);
                                bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.TURN_END);
                                if (GetUI_F(UI_F.HAND))
                                {
                                    // The overheat UI is switched out and straight back in only
                                    // while the hand UI flag is set.
                                    SwitchUI(UI_STATE.OVERHEAT_OUT);
                                    SwitchUI(UI_STATE.OVERHEAT_IN);
                                }
                                SwitchUI(UI_STATE.SOULBURST_OUT);
                                SwitchUI(UI_STATE.SELECT_END);
                                SwitchUI(UI_STATE.CHOICE_OUT);
                            }
                            nowCount_++;
                        }
                    }
                    break;
                case 1:
                    //自分処理
                    if (!initF_)
                    {
                        // Whether the turn is ended or given up depends on the same
                        // GetTimeUpLimitF() result, which is read again here after the counter
                        // update in step 0.
                        UpdateFrame();
                        if (!ConnectControl.self.GetTimeUpLimitF())
                        {
                            StartApi(ConnectConfig.ApiType.BATTLE_TURN_END);
                        }
                        else
                        {
                            StartApi(ConnectConfig.ApiType.BATTLE_GIVE_UP);
                        }
                        initF_ = true;
                    }

                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor__ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor_ = GetCorEnd();
                    if (isMainCor_ && isCommond_Cor__ && isCor_)
                    {
                        // After the request settles, the charge flags and isTurnEnd are cleared
                        // for the next turn. The networked path goes to the TurnChangeRPC sync in
                        // step 2, and the local path goes to step 5.
                        SetChargeSkipF(false);
                        SetChargeCmdF(false);
                        isTurnEnd = false;
                        if (rpcF_)
                        {
                            nowCount_++;
                        }
                        else
                        {
                            nowCount_ = 5;
                        }
                    }
                    break;
                case 2:
                    //相手通信
                    if (rpcF_)
                    {
                        // This phase waits on TurnChangeRPC and GetTurnChangeWait, unlike the
                        // other phases, which wait on PhaseRPC and GetPhaseWait.
                        yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("TurnChangeRPC"));
                    }
                    //最後
                    bool isFlag_ = ConnectControl.self.GetTurnChangeWait(ConnectControl.SYNCHRO_STATE.END);
                    if (isFlag_)
                    {
                        // After the sync, ChangeErrorMID is called and +3 moves from step 2 to the
                        // reset in step 5.
                        ConnectControl.self.ChangeErrorMID();
                        nowCount_ += 3;
                    }
                    break;
                case 5:
                    // Step 5 resets the player's synchro data with TYPE.RESET, clears the saved
                    // damage list at index 0 and zeroes the soul-add flag. It then goes to step 3.
                    BattleData.SynchroData sData = ConnectControl.self.GetSynchroData(ConnectControl.STATUS.PLAYER);
                    ConnectControl.self.SetSynhroData(sData, BattleData.SynchroData.TYPE.RESET);
                    ConnectControl.self.DeleteSaveDamageList(new BattleData.SaveDamageData(), 0);
                    ConnectControl.self.SetSoulAddF(0);
                    nowCount_ = 3;
                    break;
                case 3:
                    // Unused assets are unloaded once per turn end, just before the loop exits.
                    Resources.UnloadUnusedAssets();
                    endF_ = true;
                    break;
                case 4:
                    //終了
                    phaseCor = null;
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            yield return null;
        }
        phaseCor = null;
        //ターンエンド時にエモート使用数初期化
        ConnectControl.self.SetEmotesCount(2);
        //Next
        if (ConnectControl.self.GetTurnMID(-1, false, false))
        {
            SwichPhase(PHASE.CHARGE, false);
        }
        else
        {
            SwichPhase(PHASE.ENEMY, false);
        }
        yield break;
    }
    /// <summary> エネミー </summary>
    private IEnumerator ENEMY(bool connectF_, bool rpcF_)
    {
        // The networked path of ENEMY runs 0,2,3,4,7,5, and the local path runs 0,1,then 3 or
        // 2,3,7,5, with 6 as the abort step. The local path plays the opponent through Enemy_Com,
        // while the networked path waits for the remote player's turn end and then for
        // TurnChangeRPC.
        SetDebugName("ENEMY::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        //LocalStart
        bool enemyCorF_ = false;
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 6;
            }
            ConnectControl.self.DebugGUI5("PHASE::ENEMY::" + nowCount_);
            switch (nowCount_)
            {
                case 0:
                    //初期処理
                    if (!initF_)
                    {
                        // The setup hides the turn button, clears the charge flags and resets the
                        // navigation text.
                        centerUI_.SwitchUI(UI_STATE.TURN_BUTTON_OUT);
                        SetChargeSkipF(false);
                        SetChargeCmdF(false);
                        pnlTopUI.NaviTextReset();
                        initF_ = true;
                    }
                    // Step 0 leaves on its first frame: the networked path goes straight to step 2
                    // with no local opponent logic, and the local path goes to step 1.
                    if (rpcF_)
                    {
                        nowCount_ = 2;
                    }
                    else
                    {
                        nowCount_++;
                    }
                    break;
                case 1:
                    //初期処理
                    if (!initF_)
                    {
                        // Enemy_Com is started but not yielded on, so it runs alongside this loop,
                        // which keeps polling enemyCorF_ each frame.
                        StartCoroutine(Enemy_Com((bool f_) => enemyCorF_ = f_));
                        initF_ = true;
                    }
                    if (enemyCorF_)
                    {
                        // A pending isTurnEnd is consumed here and the phase wait is marked END.
                        // If Enemy_Com finished without it, the step moves to step 2 to keep
                        // waiting.
                        if (isTurnEnd)
                        {
                            isTurnEnd = false;
                            nowCount_ = 3;
                            ConnectControl.self.SetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                        }
                        else
                        {
                            nowCount_ = 2;
                        }
                    }
                    break;
                case 2:
                    //初期処理
                    if (!initF_)
                    {
                        initF_ = true;
                    }
                    //ターンエンドされていれば相手処理へ
                    if (isTurnEnd)
                    {
                        isTurnEnd = false;
                        nowCount_ = 3;
                        ConnectControl.self.SetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                    }
                    else if (rpcF_)
                    {
                        //ターンエンド時の同期開始
                        ConnectControl.self.SetPhaseWait(ConnectControl.SYNCHRO_STATE.WAIT);
                        if (ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.RECIVE))
                        {
                            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                            rpc_.SetRpcName("PhaseRPC");
                            photonControl.StartRpc(rpc_);
                            ConnectControl.self.SetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                        }
                    }
                    break;
                case 3:
                    //最後
                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor_ = GetCorEnd();
                    // Once everything is idle, the networked path goes to the turn-change sync in
                    // step 4. The local path goes to step 7, which leads to the end step.
                    if (isMainCor_ && isCommond_Cor_ && isCor_)
                    {
                        if (rpcF_)
                        {
                            //ターン切り替えの同期へ
                            nowCount_++;
                        }
                        else
                        {
                            nowCount_ = 7;
                        }
                    }
                    break;
                case 4:
                    //初期処理
                    if (!initF_)
                    {
                        //待機
                        ConnectControl.self.SetTurnChangeWait(ConnectControl.SYNCHRO_STATE.WAIT);
                        // The yield inside the setup block pauses this coroutine for
                        // debugWaitConnect seconds between setting WAIT and sending TurnChangeRPC.
                        // initF_ is set only after the RPC has gone out.
                        yield return new WaitForSeconds(ConnectControl.self.debugWaitConnect);
                        BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                        rpc_.SetRpcName("TurnChangeRPC");
                        photonControl.StartRpc(rpc_);
                        initF_ = true;
                    }
                    bool isTurnWait_ = ConnectControl.self.GetTurnChangeWait(ConnectControl.SYNCHRO_STATE.RECIVE);
                    // When the turn-change wait reports RECIVE, it is marked END, ChangeErrorMID
                    // is called, and +3 moves from step 4 to step 7.
                    if (isTurnWait_)
                    {
                        ConnectControl.self.SetTurnChangeWait(ConnectControl.SYNCHRO_STATE.END);
                        ConnectControl.self.ChangeErrorMID();
                        nowCount_ += 3;
                    }
                    break;
                case 7:
                    // Step 7 only forwards to step 5, which adds one frame before the loop ends.
                    nowCount_ = 5;
                    break;
                case 5:
                    endF_ = true;
                    break;
                case 6:
                    //終了
                    phaseCor = null;
                    yield break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }
            if (endF_)
            {
                break;
            }
            // The enemy caution state is checked with false on every frame the loop continues, and
            // with true once after a normal exit. Neither check runs on the abort path.
            CheckCautionState(ConnectControl.STATUS.ENEMY, false);
            yield return null;
        }
        CheckCautionState(ConnectControl.STATUS.ENEMY, true);
        phaseCor = null;

        //ターンエンド時にエモート使用数初期化
        ConnectControl.self.SetEmotesCount(2);
        //Next
        if (ConnectControl.self.GetTurnMID(-1, false, false))
        {
            SwichPhase(PHASE.CHARGE, false);
        }
        else
        {
            SwichPhase(PHASE.ENEMY, false);
        }
        yield break;
    }

    /// <summary>
    /// 相手のメイン処理
    /// </summary>
    private IEnumerator Enemy_Com(UnityAction<bool> callback)
    {
        // Enemy_Com plays the opponent's turn on the local path by issuing API requests with
        // arguments 0 and true. Step 0 requests the charge and draw phases, step 1 the reboot
        // phase, and step 2 repeats the COM_ACTION request until isTurnEnd is set. An abort sends
        // it to step 3, so it still ends and reports through the callback.
        SetDebugName("Enemy_Com::START");
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        //Local

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        while (true)
        {
            //Error
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 3;
            }
            switch (nowCount_)
            {
                case 0:
                    //初期処理
                    if (!initF_)
                    {
                        // Both requests are issued on the same frame, and the step then waits
                        // until all three coroutine checks report idle.
                        StartApi(ConnectConfig.ApiType.BATTLE_CHARGE_PHASE, 0, true);
                        StartApi(ConnectConfig.ApiType.BATTLE_DRAW_CARD, 0, true);
                        initF_ = true;
                    }

                    //MainCor通信
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor_ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor_ = GetCorEnd();
                    if (isMainCor_ && isCommond_Cor_ && isCor_)
                    {
                        //チャージをスルーしていればDRAWへ
                        if (!GetChargeSkipF())
                        {
                            nowCount_ += 1;
                        }
                        else
                        {
                            nowCount_ += 2;
                        }
                    }
                    break;
                case 1:
                    //初期処理
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_REBOOT_PHASE, 0, true);
                        initF_ = true;
                    }
                    //MainCor通信
                    bool isMainCorReboot_ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_CorReboot = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCorReboot = GetCorEnd();
                    if (isMainCorReboot_ && isCommond_CorReboot && isCorReboot)
                    {
                        nowCount_++;
                    }
                    break;

                case 2:
                    //初期処理
                    if (!initF_)
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_COM_ACTION, 0, true);
                        initF_ = true;
                    }
                    //MainCor通信
                    bool isMainCor__ = ConnectControl.self.GetMainCorEnd();
                    //Commond Cor
                    bool isCommond_Cor__ = ConnectControl.self.GetCommondEnd();
                    //Cor
                    bool isCor__ = GetCorEnd();
                    // A finished COM_ACTION either ends the turn, when isTurnEnd is set, or clears
                    // initF_. Because the step number is unchanged, the bookkeeping below would
                    // not reset initF_ by itself, so this line is what makes the request repeat on
                    // the next frame.
                    if (isMainCor__ && isCommond_Cor__ && isCor__)
                    {
                        //ターンエンドで終了、待機で再開
                        if (isTurnEnd)
                        {
                            nowCount_ += 1;
                        }
                        else
                        {
                            initF_ = false;
                        }
                    }
                    break;

                //最後
                case 3:
                    // Step 3 is reached both after a turn end and after an abort, and leads to the
                    // same callback.
                    endF_ = true;
                    break;
                //Null
                case 4:
                    endF_ = true;
                    break;
            }
            //カウント切り替わり
            if (nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if (endF_)
            {
                break;
            }
            yield return null;

        }
        // The callback receives true on every exit of the loop, including an abort. isTurnEnd is
        // left set here, and ENEMY is the one that clears it.
        callback(true);
        yield break;
    }
}
