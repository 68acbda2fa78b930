/*
 * Coroutines that each play one battle command on the UI panels and finish once the panels report
 * that they are done. They all use the same small step machine. nowCount_ is the current step, and
 * initF_ guards that step's one-time setup. oldCount_ detects a step change: the loop then runs
 * again in the same frame with initF_ cleared, and otherwise yields one frame. A game phase of END
 * forces the final step, which for most commands calls UpdateFrame(UI.MAX, STATUS.MAX). Every
 * coroutine clears the shared cor field as it ends. Several first write detail data or read entry
 * 0 of the command list through ConnectControl.self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UIControl : MonoBehaviour
{
    /// <summary>
    /// Starts the bottom panel's DUST_TRAP coroutine and waits for it to end; step 0 starts and
    /// polls the panel, step 1 ends. Trace: on frame 1 step 0 calls SwitchCor, GetCorEnd is false
    /// and the loop yields. On a later frame GetCorEnd is true and the step becomes 1. The change
    /// is seen, so there is no yield, and step 1 ends the coroutine in that same frame.
    /// </summary>
    private IEnumerator
    Dust_Trap()
    {
        // The panel is fetched once before the loop, and the same reference is polled on every
        // frame.
        PnlBottomUI buttonUI_ = GetPnlBottomUI();

        // Keeps SwitchCor from being called again on every frame the step is polled. It is reset
        // to false at each step change, so each step gets its own one-time setup.
        bool initF_ = false;
        // Set inside a case so the loop can leave after that case's work is done, before the
        // step-change check.
        bool endF_ = false;
        // The step being run; oldCount_ holds the step from the last pass, so a differing value
        // means the step has just changed.
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            // Checked on every pass, before the switch. If the phase is already END on the first
            // pass, the bottom panel is never started and the coroutine ends at once.
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        buttonUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.DUST_TRAP);
                        initF_ = true;
                    }
                    // Polled on every frame after the start, until the panel says its coroutine is
                    // over.
                    bool isBottomUI_ = buttonUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    endF_ = true;
                break;
            }
            if(endF_) break;
            // On a change the loop repeats without yielding, so the new step runs in the same
            // frame; with no change it waits one frame and polls again.
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        // Runs only after the loop breaks on endF_, whether the step was reached normally or
        // forced by END.
        cor = null;
    }

    /// <summary>
    /// Same two-step shape as Dust_Trap, driving the bottom panel's BOOT_SKILL command; unlike the
    /// later commands it does not call UpdateFrame before ending.
    /// </summary>
    private IEnumerator
    Boot_Skill()
    {
        PnlBottomUI buttonUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            // As in every coroutine here, END jumps to the last step, so this ends even if the
            // panel never reports its end.
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        buttonUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.BOOT_SKILL);
                        initF_ = true;
                    }
                    bool isBottomUI_ = buttonUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Same shape as Dust_Trap for the BOOT_UNIT_CHARGE bottom-panel command, ending without
    /// UpdateFrame.
    /// </summary>
    private IEnumerator
    Boot_Unit_Charge()
    {
        PnlBottomUI buttonUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        buttonUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.BOOT_UNIT_CHARGE);
                        initF_ = true;
                    }
                    // The step advances only on the frame GetCorEnd returns true, and the switch
                    // to step 1 is handled in that same frame.
                    bool isBottomUI_ = buttonUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Same shape as Dust_Trap for the BOOT_TRIGGER bottom-panel command, ending without
    /// UpdateFrame.
    /// </summary>
    private IEnumerator
    Boot_Trigger()
    {
        PnlBottomUI buttonUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        buttonUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.BOOT_TRIGGER);
                        initF_ = true;
                    }
                    bool isBottomUI_ = buttonUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Plays DUST_UNIT on the bottom panel. Before that, it may remove a saved damage entry for the
    /// card in the current command, and it refreshes the frame at the end.
    /// </summary>
    private IEnumerator
    Dust_Unit()
    {
        PnlBottomUI buttonUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        // Runs once, when the coroutine is first advanced, and before the END check, so it happens
        // even when the phase is already END. The is test skips the removal when entry 0 is null
        // or of any other type.
        if(ConnectControl.self.GetCommondList(0) is BattleData.DustData)
        {
            // Entry 0 is read a second time for the cast; the SaveDamageData passed in is built
            // from that entry's cdid and 0.
            BattleData.DustData dData_ = (BattleData.DustData)ConnectControl.self.GetCommondList(0);
            ConnectControl.self.DeleteSaveDamageList(new BattleData.SaveDamageData(dData_.GetCdid(), 0), 2);
        }

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        buttonUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.DUST_UNIT);
                        initF_ = true;
                    }
                    bool isBottomUI_ = buttonUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    // The final step refreshes with UpdateFrame(MAX, MAX) before ending, and this
                    // also happens when END forces the step.
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs BACK_HAND on the center and bottom panels at the same time and moves on only after both
    /// have finished.
    /// </summary>
    private IEnumerator
    Back_Hand()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // Writes the detail data with the two MAX values before either panel
                        // coroutine is started, so it is set when they begin.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.MAX, BattleData.DetialData.SAVESTATUS.MAX);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.BACK_HAND);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.BACK_HAND);
                        initF_ = true;
                    }
                    bool isCenterUI_ = centerUI_.GetCorEnd();
                    bool isBottomUI_ = bottomUI_.GetCorEnd();
                    // Both flags must be true in the same frame. If one panel finishes first, the
                    // loop keeps yielding and polling both until the other is done too.
                    if(isCenterUI_ && isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    // Refresh the frame, then end; the END phase also lands here.
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Plays UNIT_BACK_DECK on the bottom panel only, after setting the detail data with the MAX
    /// pair, and refreshes the frame when done.
    /// </summary>
    private IEnumerator
    UnitBackDeck()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.MAX, BattleData.DetialData.SAVESTATUS.MAX);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.UNIT_BACK_DECK);
                        initF_ = true;
                    }
                    // Only the bottom panel is awaited; no other panel is started by this command.
                    bool isBottomUI_ = bottomUI_.GetCorEnd();
                    if(isBottomUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Center-panel counterpart of UnitBackDeck: it sets the detail data with the MAX pair, runs
    /// HAND_BACK_DECK and waits on the center panel.
    /// </summary>
    private IEnumerator
    HandBackDeck()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.MAX, BattleData.DetialData.SAVESTATUS.MAX);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.HAND_BACK_DECK);
                        initF_ = true;
                    }
                    bool isCenterUI_ = centerUI_.GetCorEnd();
                    if(isCenterUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs DUST_HAND_ALL on the center panel with no detail-data write, waits on it, then
    /// refreshes the frame.
    /// </summary>
    private IEnumerator
    Dust_Hand_All()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.DUST_HAND_ALL);
                        initF_ = true;
                    }
                    bool isCenterUI_ = centerUI_.GetCorEnd();
                    if(isCenterUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs PON_ADD on the center panel. It may first call SetSoulAddF(1), then waits on the panel
    /// and refreshes the frame.
    /// </summary>
    private IEnumerator
    Pon_Add()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // The command user is read once, inside the one-time block, so the check
                        // is made only when step 0 starts.
                        ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();
                        // The && short-circuits, so GetTurnMID(-1, false, false) is called only
                        // when the user is PLAYER; SetSoulAddF(1) runs only when both are true.
                        if(status_ == ConnectControl.STATUS.PLAYER && ConnectControl.self.GetTurnMID(-1, false, false))
                        {
                            ConnectControl.self.SetSoulAddF(1);
                        }
                        // Started after the soul flag is set, so that flag is already in place
                        // when PON_ADD begins.
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PON_ADD);
                        initF_ = true;
                    }
                    bool isCenterUI_ = centerUI_.GetCorEnd();
                    if(isCenterUI_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs STATUS_BONUS on both panels after writing STATUS / ADD as the detail data. Its steps
    /// are numbered the other way: 1 is the working step and 0 is the end step.
    /// </summary>
    private IEnumerator
    Status_Add()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        // Read once, when the coroutine is first advanced, before the loop and the END check.
        ConnectControl.STATUS state_ = ConnectControl.self.GetCommondUser();
        // The explicit cast needs entry 0 to be a StatusBonusData (or null); any other type throws
        // here, before any panel starts.
        BattleData.StatusBonusData cData_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);

        bool initF_ = false;
        bool endF_ = false;
        // Starts at step 1, and oldCount_ starts at the same value, so the first pass is not taken
        // as a step change and does not skip its yield.
        int nowCount_ = 1;
        int oldCount_ = 1;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            // In this layout END forces step 0, the end step, not step 1.
            if(error_) nowCount_ = 0;

            switch(nowCount_)
            {
                case 0:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;

                case 1:
                    if(!initF_)
                    {
                        // The detail data is written with STATUS and ADD before the two panels
                        // start their STATUS_BONUS coroutines.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.ADD);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.STATUS_BONUS);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.STATUS_BONUS);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    // Both panels must be done before the step moves to 0, which refreshes the
                    // frame and ends in that same frame.
                    if(isBottomCor_ && isCenterCor_)
                        nowCount_ = 0;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Same as Status_Add, but it writes STATUS / SUB as the detail data before both panels run
    /// STATUS_BONUS.
    /// </summary>
    private IEnumerator
    Status_Sub()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        ConnectControl.STATUS state_ = ConnectControl.self.GetCommondUser();
        // As in Status_Add, entry 0 must cast to StatusBonusData, and the cast runs before the
        // loop.
        BattleData.StatusBonusData cData_ = (BattleData.StatusBonusData)ConnectControl.self.GetCommondList(0);

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 1;
        int oldCount_ = 1;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            // END sends this to step 0, which refreshes the frame and ends.
            if(error_) nowCount_ = 0;

            switch(nowCount_)
            {
                case 0:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;

                case 1:
                    if(!initF_)
                    {
                        // Only the SAVESTATUS value differs from Status_Add; the panel commands
                        // are the same.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.SUB);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.STATUS_BONUS);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.STATUS_BONUS);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    if(isBottomCor_ && isCenterCor_)
                        nowCount_ = 0;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs STATUS_CHANGE on both panels after writing STATUS / CHANGE as the detail data, with the
    /// same reversed step numbering as Status_Add.
    /// </summary>
    private IEnumerator
    Status_Change()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        ConnectControl.STATUS state_ = ConnectControl.self.GetCommondUser();
        // Here entry 0 must cast to StatusChangeData, not StatusBonusData.
        BattleData.StatusChangeData cData_ = (BattleData.StatusChangeData)ConnectControl.self.GetCommondList(0);

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 1;
        int oldCount_ = 1;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 0;

            switch(nowCount_)
            {
                case 0:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;

                case 1:
                    if(!initF_)
                    {
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.CHANGE);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.STATUS_CHANGE);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.STATUS_CHANGE);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    // Waits for both the bottom and the center panel before going to the end step.
                    if(isBottomCor_ && isCenterCor_)
                        nowCount_ = 0;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Center-panel-only variant of Status_Change: it writes STATUS / CHANGE_PAYMENT_METHOD_OF_COST
    /// as the detail data and reads no command entry.
    /// </summary>
    private IEnumerator
    Status_Change_Payment_Method_Of_Cost()
    {
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        // Reversed numbering as in Status_Add: 1 works, 0 ends, and both counters start equal.
        int nowCount_ = 1;
        int oldCount_ = 1;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 0;

            switch(nowCount_)
            {
                case 0:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;

                case 1:
                    if(!initF_)
                    {
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.CHANGE_PAYMENT_METHOD_OF_COST);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.STATUS_CHANGE_PAYMENT_METHOD_OF_COST);
                        initF_ = true;
                    }
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    // Only the center panel is awaited, because the bottom panel is never started
                    // here.
                    if(isCenterCor_)
                        nowCount_ = 0;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Returns to the usual numbering (0 works, 1 ends). It writes STATUS / RESET as the detail
    /// data and runs STATUS_RESET on the bottom panel only.
    /// </summary>
    private IEnumerator
    Status_Reset()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // The detail data is written before the panel starts, as in the other
                        // status commands.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.RESET);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.STATUS_RESET);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if(isBottomCor_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Puts the bottom panel into the HP_CHANGE state and runs PLAYER_STATUS_CHANGE on the center
    /// panel, waiting only on the center.
    /// </summary>
    private IEnumerator
    Status_Change_User()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // SwitchUI is used here instead of SwitchCor, so there is no bottom-panel
                        // coroutine to wait on, and only the center panel's end is polled.
                        bottomUI_.SwitchUI(UIControl.UI_STATE.HP_CHANGE, ConnectControl.STATUS.MAX);
                        centerUI_.SwitchCor(PnlCenterUI.CenterUI_CMD.PLAYER_STATUS_CHANGE);
                        initF_ = true;
                    }
                    bool isCenterCor_ = centerUI_.GetCorEnd();
                    // When the center panel is done, step 1 refreshes with UpdateFrame(MAX, MAX)
                    // and ends in the same frame.
                    if(isCenterCor_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Writes STATUS / ADD_KEY as the detail data, runs KEY_ADD on the bottom panel, waits for it
    /// and refreshes the frame.
    /// </summary>
    private IEnumerator
    Key_Add()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // The detail data is written before the panel starts, so it is in place
                        // when KEY_ADD begins.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.ADD_KEY);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.KEY_ADD);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if(isBottomCor_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Mirror of Key_Add: it writes STATUS / SUB_KEY and runs KEY_REM on the bottom panel.
    /// </summary>
    private IEnumerator
    Key_Rem()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // Only the SAVESTATUS value and the panel command differ from Key_Add.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.STATUS, BattleData.DetialData.SAVESTATUS.SUB_KEY);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.KEY_REM);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if(isBottomCor_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Runs REVIVE_UNIT on the bottom panel and, in the same setup, gives the top panel a card to
    /// bring in with FROM_IN; only the bottom panel is awaited.
    /// </summary>
    private IEnumerator
    Revive_Unit()
    {
        PnlTopUI pnlTopUI_ = GetPnlTopUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        // As in the hand and deck commands, the detail data is written with the
                        // MAX pair first.
                        ConnectControl.self.SetDetialData(TCGCommon.CARDDETIAL.MAX, BattleData.DetialData.SAVESTATUS.MAX);
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.REVIVE_UNIT);
                        // The cast runs inside the one-time block, so entry 0 is read only if step
                        // 0 is reached; when END is already set on the first pass, no cast or
                        // lookup happens.
                        BattleData.ReviveData data_ = (BattleData.ReviveData)ConnectControl.self.GetCommondList(0);
                        // The card is looked up by the cdid that the revive entry carries.
                        BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData(data_.GetCdid());
                        // A new battle-card record is built with the revive entry's user id,
                        // PLACESTATE.HAND and true, and zeros for the other values.
                        BattleData.BATTLECARDDATA bData_= new BattleData.BATTLECARDDATA(data_.GetUSERID(), 0, 0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0, 0);
                        // The record is attached to the card data before the top panel gets that
                        // card data.
                        cData_.SetBattleCardData(bData_);
                        // The top panel's FROM_IN coroutine is started but never polled; the step
                        // advances only on the bottom panel's GetCorEnd.
                        pnlTopUI_.SwitchFromCor(UIControl.TOP_STATE.FROM_IN, cData_);
                        initF_ = true;
                    }
                    bool isBottomCor_ = bottomUI_.GetCorEnd();
                    if(isBottomCor_)
                        nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Starts TRAP_COUNT on the bottom panel without waiting for it, then refreshes the frame and
    /// ends.
    /// </summary>
    private IEnumerator
    Count_Turn()
    {
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            if(error_) nowCount_ = 1;

            switch(nowCount_)
            {
                case 0:
                    if(!initF_)
                    {
                        bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.TRAP_COUNT);
                        initF_ = true;
                    }
                    // Set every time, with no GetCorEnd check. Trace: on the first pass SwitchCor
                    // runs and the step becomes 1. The change means no yield, so step 1 calls
                    // UpdateFrame and the coroutine ends in the same frame it began.
                    nowCount_ = 1;
                break;

                case 1:
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

    /// <summary>
    /// Ends the turn in four steps. Step 0 picks the route from ConnectRpc, step 1 may show the
    /// turn-change notice, step 2 moves to the next MID, and step 3 refreshes the frame.
    /// </summary>
    private IEnumerator
    Turn_End()
    {
        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlUnderLineUI underLineUI_ = GetPnlUnderLineUI();

        bool initF_ = false;
        bool endF_ = false;
        int nowCount_ = 0;
        int oldCount_ = 0;

        while(true)
        {
            bool error_ = (GetNowPhase() == TCGCommon.PHASE.END) ? true : false;
            // END only moves a step below 2 up to 2, so the move to the next MID and the refresh
            // still happen when the phase is END.
            if(error_ && nowCount_ < 2) nowCount_ = 2;

            switch(nowCount_)
            {
                case 0:
                    // Step 0 always sets a new step, so ConnectRpc is called only once per run.
                    // Trace: a result of 2 goes to default and step 2. Steps 2 and 3 follow
                    // without a yield, so the whole coroutine ends in its first frame.
                    switch(ConnectRpc())
                    {
                        case 1:
                        case 3:
                            ConnectControl.STATUS status_ = ConnectControl.self.GetCommondUser();
                            // The turn-change notice is shown only when the command user is ENEMY
                            // and ConnectRpc is 1 or 3. Every other case skips
                            // straight to step 2.
                            if(status_ == ConnectControl.STATUS.ENEMY)
                                nowCount_ = 1;
                            else
                                nowCount_ = 2;
                        break;

                        default:
                            nowCount_ = 2;
                        break;
                    }
                break;

                case 1:
                    if(!initF_)
                    {
                        // The notice is started once, and the step then waits frame by frame until
                        // GetNaviCor returns true.
                        topUI_.SwitchNaviCor(PnlBattleNaviWindow.NAVITEXT.TURN_CHANGE);
                        initF_ = true;
                    }
                    // Under END this step is left at once, because the check above moves step 1 to
                    // step 2 before the switch runs.
                    if(topUI_.GetNaviCor())
                        nowCount_ = 2;
                break;

                case 2:
                    if(!initF_)
                    {
                        // The next MID is read and written as the current MID in a single pass,
                        // before isTurnEnd is set.
                        long nextMid = ConnectControl.self.GetNextMID();

                        ConnectControl.self.SetNowMID(nextMid);

                        // This sets the shared isTurnEnd field on UIControl as part of ending the
                        // turn.
                        isTurnEnd = true;
                        // Step 3 is set inside the one-time block. The step change makes the loop
                        // go round again without yielding, so steps 2 and 3 run in the same frame.
                        nowCount_ = 3;
                        initF_ = true;
                    }
                break;

                case 3:
                    // As in the other commands, the last step refreshes with UpdateFrame(MAX,
                    // MAX), and the loop then breaks and cor is cleared.
                    UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
                    endF_ = true;
                break;
            }
            if(endF_) break;
            if(nowCount_ != oldCount_)
            {
                oldCount_ = nowCount_;
                initF_ = false;
            }
            else
                yield return null;
        }
        cor = null;
    }

}
