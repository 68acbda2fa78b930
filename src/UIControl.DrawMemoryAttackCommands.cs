/*
 * Plays the battle presentation for the command at the head of ConnectControl's command list
 * (index 0). SwitchCor picks a coroutine for the command, stores it in cor and runs it. Each
 * routine here is a small step machine that starts work on the top, center, underline or bottom
 * panels and polls their GetCorEnd or GetSendCorEnd until they finish. A routine sets cor back to
 * null when it ends, so GetCorEnd reports completion. Each routine here also checks GetNowPhase
 * every pass and jumps to its final step once the phase is PHASE.END. The phaseF and chargeCmdF
 * flags carry state between commands; Memory_Charge reads and sets chargeCmdF, and Draw sets the
 * mulligan phase flag.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using BattleData;
using static TCGCommon;

public partial class UIControl : MonoBehaviour
{
    #region state
    /// <summary>
    /// Stores a per-phase flag in phaseF, indexed by the enum's integer value, so phaseF needs a
    /// slot for each PHASE value passed in. Because f_ defaults to false, calling this with only a
    /// phase clears that phase's flag.
    /// </summary>
    public void SetPhaseF(PHASE phase_, bool f_ = false)
    {
        phaseF[(int)phase_] = f_;
    }
    /// <summary>
    /// Reads the flag written by SetPhaseF, using the same enum-to-index mapping; Draw sets the
    /// MULLIGUN entry to true when a draw arrives during the mulligan phase.
    /// </summary>
    public bool GetPhaseF(PHASE phase_)
    {
        return phaseF[(int)phase_];
    }

    // チャージスキップ
    public void SetChargeSkipF(bool f) { chargeSkipF = f; }
    /// <summary>
    /// Returns the flag last written by SetChargeSkipF; nothing in these routines reads or writes
    /// it.
    /// </summary>
    public bool GetChargeSkipF() { return chargeSkipF; }

    // チャージコマンド

    public void SetChargeCmdF(bool f) { chargeCmdF = f; }
    /// <summary>
    /// Memory_Charge reads this to decide whether to play the turn-change panels, and sets it to
    /// true when it finishes. A later Memory_Charge therefore skips the turn change until some
    /// other code sets the flag back to false.
    /// </summary>
    public bool GetChargeCmdF() { return chargeCmdF; }

    //リブートのターンかどうか
    public bool GetRebootCmdF()
    {
        // Looks only at the head command's API data, so the answer belongs to the command being
        // played now. It is true only when that API type is BATTLE_REBOOT_PHASE; Draw and
        // Memory_Add ask this during PHASE.ENEMY to decide whether to show the enemy reboot
        // screens first.
        BattleData.ApiData battleData_ = ConnectControl.self.GetCommondList(0).GetApiData();
        ConnectConfig.ApiType type_ = battleData_.GetApi();
        return (type_ == ConnectConfig.ApiType.BATTLE_REBOOT_PHASE) ? true : false;
    }


    /// <summary>
    /// Each coroutine in this file calls this on every pass of its loop, and a result of PHASE.END
    /// sends it straight to its last step.
    /// </summary>
    public PHASE GetNowPhase() { return phase; }
    #endregion

    //========================================
    // 制御用
    //========================================
    // 各フェイズに合ったルーチンに変更 
    public void SwitchCor(ConnectControl.COMMOND cmd_)
    {
        // Logs the command, then works out RPC and room flags from the game type (tutorials and
        // solo debug use neither, practice modes use RPC outside a room, other types follow
        // PhotonNetwork.inRoom), then starts the routine for the command.
        TCGCommon.BattleDebugLog("UiControl::SwitchCor::" + cmd_);
        ConnectControl.self.DebugGUI("UiControl::SwitchCor::" + cmd_, false);
        bool useRpcF_ = false;
        bool inRoomF_ = false;
        switch (ConnectControl.self.GetGameType(false))
        {
            case GAMETYPE.TUTORIAL_01:
            case GAMETYPE.TUTORIAL_02:
            case GAMETYPE.TUTORIAL_03:
            case GAMETYPE.TUTORIAL_04:
            case GAMETYPE.TUTORIAL_05:
            case GAMETYPE.DEBUG_SOLO:
                useRpcF_ = false;
                inRoomF_ = false;
                break;
            case GAMETYPE.PRACTICE:
            case GAMETYPE.DEBUG_QUARATOR_PRACTICE:
            case GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
                useRpcF_ = true;
                inRoomF_ = false;
                break;
            default:
                useRpcF_ = true;
                inRoomF_ = PhotonNetwork.inRoom ? true : false;
                break;
        }
        // Most cases start a coroutine and keep its handle in cor, so GetCorEnd is false until
        // that routine sets cor to null. A command with no case here starts nothing and leaves cor
        // as it was. StartCoroutine does not stop a routine that is already running; assigning cor
        // only replaces the stored reference.
        switch (cmd_)
        {
            // A normal draw and a hand revive share one routine; Draw picks its steps from the
            // current phase, not from the command.
            case ConnectControl.COMMOND.DRAW:
            case ConnectControl.COMMOND.REVIVE_HAND:
                cor = StartCoroutine(Draw());
                break;
            case ConnectControl.COMMOND.DRAW_OS:
                cor = StartCoroutine(Draw_OS());
                break;
            case ConnectControl.COMMOND.MULLIGAN:
                cor = StartCoroutine(Muliigun());
                break;
            case ConnectControl.COMMOND.MEMORY_CHARGE:
                cor = StartCoroutine(Memory_Charge());
                break;
            case ConnectControl.COMMOND.MEMORY_ADD:
                cor = StartCoroutine(Memory_Add());
                break;
            case ConnectControl.COMMOND.MEMORY_SUBTRACT:
                cor = StartCoroutine(Memory_Substract());
                break;
            case ConnectControl.COMMOND.MEMORY_BREAK:
                cor = StartCoroutine(Memory_Break());
                break;
            case ConnectControl.COMMOND.ATTACK_CHARGE:
                cor = StartCoroutine(Attack_Charge());
                break;
            case ConnectControl.COMMOND.ATTACK_UNIT:
                cor = StartCoroutine(Attack_Unit());
                break;
            case ConnectControl.COMMOND.DAMAGE_UNIT:
                cor = StartCoroutine(Damage_Unit());
                break;
            case ConnectControl.COMMOND.DAMAGE_USER:
                cor = StartCoroutine(Damage_User());
                break;
            case ConnectControl.COMMOND.RECOVER_USER:
                cor = StartCoroutine(Recover_User());
                break;
            case ConnectControl.COMMOND.RECOVER_UNIT:
                cor = StartCoroutine(Recover_Unit());
                break;
            case ConnectControl.COMMOND.SUMMON_UNIT:
                cor = StartCoroutine(Summon_Unit());
                break;
            case ConnectControl.COMMOND.SUMMON_UNIT_OS:
                cor = StartCoroutine(Summon_Unit_OS());
                break;
            case ConnectControl.COMMOND.SUMMON_UNIT_OS_SUB:
                cor = StartCoroutine(Summon_Unit_OS_SUB());
                break;
            case ConnectControl.COMMOND.SUMMON_UNIT_OS_TRS:
                cor = StartCoroutine(Summon_Unit_OS_TRS());
                break;
            case ConnectControl.COMMOND.ROB_UNIT:
                cor = StartCoroutine(Rob_Unit());
                break;
            case ConnectControl.COMMOND.BOOST_UNIT:
                cor = StartCoroutine(Boost_Unit());
                break;
            case ConnectControl.COMMOND.USE_PON:
                cor = StartCoroutine(Use_Pon());
                break;
            case ConnectControl.COMMOND.USE_SPELL:
                cor = StartCoroutine(Use_Spell());
                break;
            case ConnectControl.COMMOND.SET_TRAP:
                cor = StartCoroutine(Set_Trap());
                break;
            // The opponent's trap set reuses the same Set_Trap routine as the player's own trap
            // set.
            case ConnectControl.COMMOND.SET_TRAP_OS:
                cor = StartCoroutine(Set_Trap());
                break;
            case ConnectControl.COMMOND.BOOT_TRAP:
                cor = StartCoroutine(Boot_Trap());
                break;

            case ConnectControl.COMMOND.BOOT_SKILL:
                cor = StartCoroutine(Boot_Skill());
                break;
            case ConnectControl.COMMOND.BOOT_UNIT_CHARGE:
                cor = StartCoroutine(Boot_Unit_Charge());
                break;
            case ConnectControl.COMMOND.BOOT_TRIGGER:
                cor = StartCoroutine(Boot_Trigger());
                break;
            case ConnectControl.COMMOND.DUST_UNIT:
                cor = StartCoroutine(Dust_Unit());
                break;
            case ConnectControl.COMMOND.BACK_HAND:
                cor = StartCoroutine(Back_Hand());
                break;
            case ConnectControl.COMMOND.DUST_HAND_ALL:
                cor = StartCoroutine(Dust_Hand_All());
                break;
            case ConnectControl.COMMOND.DUST_TRAP:
                cor = StartCoroutine(Dust_Trap());
                break;
            case ConnectControl.COMMOND.PON_ADD:
                cor = StartCoroutine(Pon_Add());
                break;
            case ConnectControl.COMMOND.STATUS_ADD:
                cor = StartCoroutine(Status_Add());
                break;
            case ConnectControl.COMMOND.STATUS_DOWN:
                // STATUS_DOWN is handled by the routine named Status_Sub.
                cor = StartCoroutine(Status_Sub());
                break;
            case ConnectControl.COMMOND.STATUS_CHANGE:
                cor = StartCoroutine(Status_Change());
                break;
            case ConnectControl.COMMOND.STATUS_RESET:
                cor = StartCoroutine(Status_Reset());
                break;
            case ConnectControl.COMMOND.STATUS_CHANGE_USER:
                cor = StartCoroutine(Status_Change_User());
                break;
            case ConnectControl.COMMOND.STATUS_CHANGE_PAYMENT_METHOD_OF_COST:
                cor = StartCoroutine(Status_Change_Payment_Method_Of_Cost());//テストプレイヤー支払コスト設定
                break;
            case ConnectControl.COMMOND.KEY_ADD:
                cor = StartCoroutine(Key_Add());
                break;
            case ConnectControl.COMMOND.KEY_REM:
                cor = StartCoroutine(Key_Rem());
                break;
            case ConnectControl.COMMOND.REVIVE_UNIT:
                cor = StartCoroutine(Revive_Unit());
                break;
            case ConnectControl.COMMOND.TURN_COUNT:
                cor = StartCoroutine(Count_Turn());
                break;
            case ConnectControl.COMMOND.TURN_END:
                cor = StartCoroutine(Turn_End());
                break;
            case ConnectControl.COMMOND.GAME_END:
                // Game end switches the phase to PHASE.END and starts no coroutine, so cor is not
                // changed here. Any routine still running sees the END phase on its next pass and
                // finishes.
                SwichPhase(PHASE.END, false, 0);
                break;
            case ConnectControl.COMMOND.COM_ACT:
                cor = StartCoroutine(ComAct());
                break;
            case ConnectControl.COMMOND.ERROR_CMD:
                cor = StartCoroutine(ErrorCmd());
                break;
            case ConnectControl.COMMOND.PON_SUB:
                cor = StartCoroutine(Pon_Sub());
                break;
            case ConnectControl.COMMOND.PON_SET:
                cor = StartCoroutine(Pon_Set());
                break;
            case ConnectControl.COMMOND.RESET_UNIT_CHARGE:
                cor = StartCoroutine(Reset_Unit_Charge());
                break;
            case ConnectControl.COMMOND.PON_RESET:
                cor = StartCoroutine(Pon_Reset());
                break;
            case ConnectControl.COMMOND.SUMMON_UNIT_BOLT:
                cor = StartCoroutine(Summon_Unit_Bolt());
                break;
            case ConnectControl.COMMOND.MEMORY_SET:
                cor = StartCoroutine(Memory_Set());
                break;
            case ConnectControl.COMMOND.DUST_HAND:
                cor = StartCoroutine(Dust_Hand());
                break;
            case ConnectControl.COMMOND.SET_TRIGGER:
                cor = StartCoroutine(Set_Trigger());
                break;
            case ConnectControl.COMMOND.SELECT_CARD_START:
                cor = StartCoroutine(SelectCardStart());
                break;
            case ConnectControl.COMMOND.SELECT_CARD:
                // SELECT_CARD runs SelectCardEnd, the counterpart of the SelectCardStart routine
                // started for SELECT_CARD_START.
                cor = StartCoroutine(SelectCardEnd());
                break;
            case ConnectControl.COMMOND.UNIT_BACK_DECK:
                cor = StartCoroutine(UnitBackDeck());
                break;
            case ConnectControl.COMMOND.HAND_BACK_DECK:
                cor = StartCoroutine(HandBackDeck());
                break;
            case ConnectControl.COMMOND.NOT_USE_CARD:
                cor = StartCoroutine(NotUseCard());
                break;
            case ConnectControl.COMMOND.SPELL_COUNT:
                cor = StartCoroutine(SpellCount());
                break;
            case ConnectControl.COMMOND.USE_ABILITY:
                cor = StartCoroutine(Use_Ability());
                break;
            case ConnectControl.COMMOND.ABILITY_CHARGE:
                cor = StartCoroutine(Ability_Charge());
                break;
            case ConnectControl.COMMOND.VOICE:
                cor = StartCoroutine(Voice_Play());
                break;

        }
    }

    /// <summary>
    /// True once the routine started by SwitchCor has reached its end and cleared cor, or when none
    /// has been started.
    /// </summary>
    public bool GetCorEnd()
    {
        return cor == null;
    }
    #region Coroutine

    #region チャージゾーン

    /// <summary>
    /// Plays the memory charge. If chargeCmdF is false, the turn-change panels are shown first
    /// (step 1). After that, or directly if the flag is already true, the center panel's memory
    /// charge runs (step 2). The routine finishes when both the top and center panels report their
    /// coroutines done, and then sets chargeCmdF.
    /// </summary>
    IEnumerator Memory_Charge()
    {
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();
        MemoryData mem_ = (MemoryData)ConnectControl.self.GetCommondList(0);
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;

        // Step machine shared by every routine below: nowCount_ is the current step, oldCount_ the
        // step of the previous pass, initF_ marks that the step's one-time start has run. A step
        // change loops again in the same frame, while an unchanged step waits one frame.
        while (true)
        {
            // Jumping to the final step on PHASE.END lets the routine exit and still clear cor, so
            // callers polling GetCorEnd are not left waiting.
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_)
            {
                nowCount_ = 3;
            }

            switch (nowCount_)
            {
                case 0:
                    // Chooses the path: true goes straight to the charge animation (step 2), false
                    // shows the turn change first (step 1).
                    bool isChargeCmdF_ = GetChargeCmdF();
                    if (isChargeCmdF_)
                    {
                        nowCount_ = 2;
                    }
                    else
                    {
                        nowCount_ = 1;
                    }
                    break;
                    
                
                case 1:
                    // Starts the turn-change view on the top, center and underline panels together
                    // and moves on at once, without waiting for them. Step 2 waits for the top
                    // panel's coroutine to end, so the turn change still has to finish before the
                    // routine can end.
                    if (!initF_)
                    {
                        topUI_.SwitchCor(PnlTopUI.Top_UI.TURN_CHANGE, new CARDDATA());
                        centerUI_.SwitchUI(UIControl.UI_STATE.TURN_CHANGE, ConnectControl.STATUS.MAX, null, null);
                        underLineUI_.SwitchUI(UIControl.UI_STATE.TURN_CHANGE);
                        initF_ = true;
                    }
                    nowCount_ = 2;
                    break;
                case 2:
                    // initF_ was reset by the step change, so the center panel's charge animation
                    // starts on the same frame that step 1 finished.
                    if (!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MEMORY_CAHRGE);
                        initF_ = true;
                    }
                    bool isTopUI_ = topUI_.GetCorEnd();
                    bool isCenterUI_ = centerUI_.GetCorEnd();

                    // Both checks are needed because step 1 may have left the top panel's
                    // turn-change coroutine running; when step 1 was skipped, the top panel is
                    // presumably already idle.
                    if (isTopUI_ && isCenterUI_) { nowCount_ = 3; }
                    break;
                case 3:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }

            // Moving to a new step clears initF_ and runs the loop again without yielding, so the
            // next step's start code runs in the same frame. Only a frame where the step stays the
            // same yields.
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }
 
        // Runs even when the routine left early because of PHASE.END, so the next Memory_Charge
        // goes straight to the charge animation.
        SetChargeCmdF(true);
        cor = null;
        yield break;
    }

    #endregion

    #region ドローゾーン

    /// <summary>
    /// Plays a draw, adding enemy reboot screens before it when needed. For example, in PHASE.ENEMY
    /// with a BATTLE_REBOOT_PHASE head command the steps run 0→1 (send REBOOT_ENEMY_DRAW and wait
    /// for the send) →2 (send REBOOT_END) →3 (center DRAW, wait) →4 (end). In PHASE.REBOOT step 1
    /// is skipped, and in other phases both reboot steps are skipped.
    /// </summary>
    IEnumerator Draw()
    {
        DrawData data_ = (DrawData)ConnectControl.self.GetCommondList(0);
        Int64[] hnd_cdid_ = data_.GetHandCdid();
        Int64[] dst_cdid_ = data_.GetDustCdid();
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 4; }

            switch (nowCount_)
            {
                case 0:
                    switch (GetNowPhase())
                    {
                        // Marks that a draw arrived during the mulligan phase, then goes to the
                        // plain draw animation with no reboot screens.
                        case PHASE.MULLIGUN:
                            SetPhaseF(PHASE.MULLIGUN, true);
                            nowCount_ = 3;
                            break;

                        case PHASE.REBOOT:
                            nowCount_ = 2;
                            break;

                        case PHASE.ENEMY:
                            nowCount_ = 3;
                            bool isRebootF_ = GetRebootCmdF();
                            if (isRebootF_) { nowCount_ = 1; }
                            break;

                        // Only the player reboot state of the second tutorial sends REBOOT_END
                        // before drawing; any other tutorial state draws directly.
                        case PHASE.TUTORIAL_01:
                        case PHASE.TUTORIAL_02:
                            nowCount_ = 3;
                            switch (ConnectControl.self.GetTutorialState())
                            {
                                case TUTORIAL_STATE.TUTORIAL_02_PLAYER_61_REBOOT:
                                    nowCount_ = 2;
                                    break;
                            }
                            break;
                        default:
                            nowCount_ = 3;
                            break;
                    }
                    break;

                case 1:
                    if (!initF_)
                    {
                        initF_ = true;
                        topUI_.SwitchSendCor(TOP_STATE.REBOOT_ENEMY_DRAW);
                    }
                    bool isTopCor_ = topUI_.GetSendCorEnd();
                    if (isTopCor_) { nowCount_ = 2; }
                    break;

                case 2:
                    // Sends REBOOT_END and moves on in the same pass without checking
                    // GetSendCorEnd, so the draw animation starts while that send may still be
                    // running.
                    if (!initF_)
                    {
                        topUI_.SwitchSendCor(TOP_STATE.REBOOT_END);
                        initF_ = true;
                        nowCount_ = 3;
                    }
                    break;

                case 3:
                    if (!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.DRAW);
                        initF_ = true;
                    }
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 4; }
                    break;

                case 4:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }

            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    /// <summary>
    /// Plays the draw of the other side. If any card id in the drawn hand has card type VIRUS, the
    /// center panel first plays BOOT_VIRUS and waits for it to finish (step 1), then plays DRAW_OS
    /// (step 2). An empty hand array has no virus and goes straight to DRAW_OS.
    /// </summary>
    IEnumerator Draw_OS()
    {
        DrawData data_ = (DrawData)ConnectControl.self.GetCommondList(0);
        PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
        Int64[] hnd_cdid_ = data_.GetHandCdid();
        Int64[] dst_cdid_ = data_.GetDustCdid();
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 3; }

            switch (nowCount_)
            {
                case 0:
                    bool virusF_ = false;
                    // Checks every drawn card and does not stop at the first virus found, so one
                    // virus card or several give the same single BOOT_VIRUS animation.
                    for (int hnd_I_ = 0; hnd_I_ < hnd_cdid_.Length; hnd_I_++)
                    {
                        Int64 cdid_ = hnd_cdid_[hnd_I_];
                        BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData(cdid_);
                        switch ((TCGCommon.CARDTYPE)cData_.GetTypeID())
                        {
                            case TCGCommon.CARDTYPE.VIRUS:
                                virusF_ = true;
                                break;
                        }
                    }
                    if (virusF_)
                    {
                        nowCount_ = 1;
                    }
                    else
                    {
                        nowCount_ = 2;
                    }
                    break;
                case 1:
                    if (!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.BOOT_VIRUS);
                        initF_ = true;
                    }
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 2; }
                    break;
                case 2:
                    if (!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.DRAW_OS);
                        initF_ = true;
                    }
                    isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 3; }
                    break;

                case 3:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }

            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    #endregion

    #region マリガンゾーン

    /// <summary>
    /// Starts the center panel's mulligan before the loop, so step 0 only waits for that coroutine
    /// to end, or for PHASE.END, before the routine finishes.
    /// </summary>
    IEnumerator Muliigun()
    {
        PnlTopUI topUi_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MULLIGUN);

        int state_ = (int)ConnectControl.self.GetCommondUser();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    #endregion

    #region メモリーゾーン

    /// <summary>
    /// Plays a memory add, with the same reboot lead-in as Draw: REBOOT_ENEMY_MEMORY is sent and
    /// waited on (step 1), REBOOT_END is sent without waiting (step 2), then the center MEMORY_ADD
    /// animation is played and waited on (step 3). PHASE.REBOOT starts at step 2, and phases other
    /// than REBOOT, ENEMY and the tutorials start at step 3.
    /// </summary>
    IEnumerator Memory_Add()
    {
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 4; }

            switch (nowCount_)
            {
                case 0:
                    switch (GetNowPhase())
                    {
                        case PHASE.REBOOT:
                            nowCount_ = 2;
                            break;
                        case PHASE.ENEMY:
                            nowCount_ = 3;
                            bool isRebootF_ = GetRebootCmdF();
                            if (isRebootF_) { nowCount_ = 1; }
                            break;
                        case PHASE.TUTORIAL_01:
                        case PHASE.TUTORIAL_02:
                        case PHASE.TUTORIAL_03:
                        case PHASE.TUTORIAL_04:
                        case PHASE.TUTORIAL_05:
                            nowCount_ = 3;
                            switch (ConnectControl.self.GetTutorialState())
                            {
                                // Only these two enemy reboot states of the second tutorial take
                                // the full reboot path from step 1; any other tutorial state goes
                                // straight to the memory animation.
                                case TUTORIAL_STATE.TUTORIAL_02_ENEMY__37_REBOOT:
                                case TUTORIAL_STATE.TUTORIAL_02_ENEMY__52_REBOOT:
                                    nowCount_ = 1;
                                    break;
                            }
                            break;
                        default:
                            nowCount_ = 3;
                            break;
                    }
                    break;

                case 1:
                    if (!initF_)
                    {
                        initF_ = true;
                        topUI_.SwitchSendCor(TOP_STATE.REBOOT_ENEMY_MEMORY);
                    }
                    if (topUI_.GetSendCorEnd())
                    {
                        nowCount_ = 2;
                    }
                    break;

                case 2:
                    if (!initF_)
                    {
                        topUI_.SwitchSendCor(TOP_STATE.REBOOT_END);
                        initF_ = true;
                        nowCount_ = 3;
                    }
                    break;

                case 3:
                    if (!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MEMORY_ADD);
                        initF_ = true;
                    }
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 4; }
                    break;

                case 4:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }

            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    /// <summary>
    /// Starts the center panel's memory subtraction at once, then waits only for it to end or for
    /// PHASE.END.
    /// </summary>
    IEnumerator Memory_Substract()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MEMORY_SUBSTRACT);
        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    /// <summary>
    /// Same shape as Memory_Substract, using the center panel's MEMORY_BREAK coroutine.
    /// </summary>
    IEnumerator Memory_Break()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.MEMORY_BREAK);
        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }



    #endregion

    #region アタックゾーン

    /// <summary>
    /// Starts the bottom panel's attack charge at once and finishes when the bottom panel reports
    /// it done or the phase is PHASE.END.
    /// </summary>
    IEnumerator Attack_Charge()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.ATTACK_CHARGE);
        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if (isBottomCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }
    /// <summary>
    /// Same as Attack_Charge, with the bottom panel's ABILITY_CHARGE command.
    /// </summary>
    IEnumerator Ability_Charge()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.ABILITY_CHARGE);
        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if (isBottomCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    /// <summary>
    /// Plays a unit attack. When ConnectRpc returns 1 or 3, the attack data targets ENEMY and the
    /// command user is the enemy, the top navigation window first shows the attack text and is
    /// waited on (step 1). All other cases go straight to the bottom panel's ATTACK_UNIT animation
    /// (step 2).
    /// </summary>
    IEnumerator Attack_Unit()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 4; }

            switch (nowCount_)
            {
                case 0:
                    switch (ConnectRpc())
                    {
                        case 1:
                        case 3:
                            // The head command is cast to AttackData only on these two ConnectRpc
                            // results, so other results never read the target.
                            AttackData data_ = (AttackData)ConnectControl.self.GetCommondList(0);
                            if ((AttackData.TARGET)data_.GetSel() == AttackData.TARGET.ENEMY)
                            {
                                ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();
                                if (status_ == ConnectControl.STATUS.ENEMY)
                                {
                                    nowCount_ = 1;
                                }
                                else
                                {
                                    nowCount_ = 2;
                                }
                            }
                            else
                            {
                                nowCount_ = 2;
                            }
                            break;
                        default:
                            nowCount_ = 2;
                            break;
                    }
                    break;

                // 攻撃演出
                case 1:
                    if (!initF_)
                    {
                        initF_ = true;
                        // Uses the pnlTopUI field directly rather than GetPnlTopUI, and moves on
                        // when GetNaviCor reports true.
                        pnlTopUI.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.ATTACK);
                    }
                    bool isTopUI_ = pnlTopUI.GetNaviCor();
                    if (isTopUI_) { nowCount_ = 2; }
                    break;

                case 2:
                    if (!initF_)
                    {
                        initF_ = true;
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.ATTACK_UNIT);
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if (isBottomCor_) { nowCount_ = 3; }
                    break;

                case 3:
                    // Step 3 adds no work and passes straight to the end step, costing no frame
                    // because a step change loops without yielding.
                    nowCount_ = 4;
                    break;

                case 4:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }
        cor = null;
        yield break;
    }

    /// <summary>
    /// Plays damage to a unit on the bottom panel. When the head command's API is
    /// BATTLE_ATTACK_UNIT and the command user is the enemy, the saved damage entry matching the
    /// attack's cdid and sid is deleted first. The bottom DAMAGE_UNIT animation is then started and
    /// waited on.
    /// </summary>
    IEnumerator Damage_Unit()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        // テストプレイヤーへのダメージならダメージ履歴消す
        BattleData.ApiData apiData_ = ConnectControl.self.GetCommondList(0).GetApiData();
        BattleData.ReciveData reciveData_ = ConnectControl.self.GetCommondList(0).GetReciveData();
        if (apiData_.GetApi() == ConnectConfig.ApiType.BATTLE_ATTACK_UNIT)
        {
            BattleData.ReciveData.ATTACK attack_;
            ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();
            // Only the ENEMY case acts; any other command user leaves the saved damage list
            // unchanged.
            switch (status_)
            {
                case ConnectControl.STATUS.ENEMY:
                    attack_ = reciveData_.attack;
                    ConnectControl.self.DeleteSaveDamageList(new BattleData.SaveDamageData(attack_.GetCdid(), attack_.GetSid()), 1);
                    break;
            }
        }

        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.DAMAGE_UNIT);

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 1; }

            switch (nowCount_)
            {
                case 0:
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if (isBottomCor_) { nowCount_ = 1; }
                    break;

                case 1:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }

    /// <summary>
    /// Plays damage to a player. An enemy-side command under ConnectRpc 1 or 3 first shows the
    /// DAMAGE navigation text. Then the center panel's player damage animation plays to its end,
    /// and after that the HP change is shown on the bottom and center panels together, and both
    /// must finish.
    /// </summary>
    IEnumerator Damage_User()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while (true)
        {
            bool error_ = (GetNowPhase() == PHASE.END) ? true : false;
            if (error_) { nowCount_ = 6; }

            switch (nowCount_)
            {
                case 0:
                    switch (ConnectRpc())
                    {
                        case 1:
                        case 3:
                            ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();
                            if (status_ == ConnectControl.STATUS.ENEMY)
                            {
                                nowCount_ = 1;
                            }
                            else
                            {
                                nowCount_ = 2;
                            }
                            break;

                        default:
                            nowCount_ = 2;
                            break;
                    }
                    break;

                case 1:
                    // The navigation text is started but not waited on; the routine goes on to the
                    // center animation in the same frame.
                    pnlTopUI.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.DAMAGE);
                    nowCount_ = 2;
                    break;

                case 2:
                    // Steps 1, 2 and 4 have no initF_ guard but change the step right away, so
                    // each of them runs only once.
                    centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PLAYER_DMAGE);
                    nowCount_ = 3;
                    break;

                case 3:
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if (isCenterCor_) { nowCount_ = 4; }
                    break;

                case 4:
                    // Passes the command user as the status, so the HP change is shown for the
                    // side named by the command.
                    int state_ = (int)ConnectControl.self.GetCommondUser();
                    bottomUI_.SwitchUI(UIControl.UI_STATE.HP_CHANGE, (ConnectControl.STATUS)state_);
                    centerUI_.SwitchUI(UIControl.UI_STATE.HP_CHANGE, (ConnectControl.STATUS)state_, null, null);
                    nowCount_ = 5;
                    break;


                case 5:
                    // The local named isTopCor_ actually holds the center panel's state; the
                    // routine ends only after both the bottom and center HP changes are done.
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    bool isTopCor_ = centerUI_.GetCorEnd();
                    if ((isBottomCor_) && (isTopCor_)) { nowCount_ = 6; }
                    break;

                case 6:
                    endF_ = true;
                    break;
            }

            if (endF_) { break; }
            if (nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
            {
                yield return null;
            }
        }

        cor = null;
        yield break;
    }
    #endregion
    #endregion
}
