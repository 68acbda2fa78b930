/*
 * Coroutines run a two-player handshake over Photon RPCs after a connection problem, and helpers
 * classify the resulting error state and build the API post for the current request. Each
 * confirmation coroutine records the error state on entry and sets the confirmation wait to WAIT.
 * Depending on its side, it may send an opening RPC, then polls once per frame until
 * GetErrorConfrimationWait reports RECIVE. Every poll first calls CofrimationError, which can
 * change ErrorConnectState; any change from the recorded value ends the coroutine early with the
 * wait set to END. Peer data is read back through GetConnectErrorData, and results are passed on
 * as update flags on that data, which Last_Confrimation reads on entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ConnectControl : AppBaseControl {
    /// <summary>
    /// Compares API counts with the peer. The turn side opens with its count as the maximum and the
    /// other side answers with its own count. On the reply, it decides whether the connect update
    /// flag must be set on the shared error data.
    /// </summary>
    IEnumerator Connect_Confrimation(bool remain_, bool isTurnMid_)
    {
        // Baseline for the loop: any later difference from this value means CofrimationError or
        // other code reported a failure, and the coroutine stops.
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nConnect_Confrimation::IN::", true);
        bool isTurn_ = GetTurnMID(-1, false, isTurnMid_);
        bool isPlayer_1p_ = GetUser_1P(-1);
        bool isFirst_ = true;
        // The non-turn side keeps this early value and sends it back in
        // ConnectConfrimation_ReturnRPC; the turn side reads the count again just before sending.
        int apiCount_ = GetApiCount();
        // Real-time start used by CofrimationError for its 20 second timeout, so it keeps counting
        // even if Time.timeScale is changed.
        float startTime_ = Time.realtimeSinceStartup;
        // Set to WAIT before any RPC goes out, so that only a reply arriving after this point can
        // turn the state into RECIVE.
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Connect_Confrimation::Start::");
        // Only the side whose turn it is opens the exchange; the other side just waits for this
        // RPC to arrive.
        if (isTurn_)
        {
            DebugGUI2("isTurn_::", true);
            apiCount_ = GetApiCount();
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("ConnectConfrimation_StartRPC");
            rpc_.SetSynchroState((int)connectWait);
            rpc_.SetSynchroApiMax(apiCount_);
            photonControl.StartRpc(rpc_);
        }
        while ((true))
        {
            // Read before the error check. If a reply and a failure land in the same frame, the
            // failure branch below runs first and the reply is ignored.
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            // Error exit: the wait is closed with END and none of the peer data is applied.
            if ((connect_ != GetErrorConnectState()))
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Connect_Confrimation::Error::");
                break;
            }
            if ((isEndF_))
            {
                DebugGUI2("isEndF_::", true);
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Connect_Confrimation::OK::");
                BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
                // True when the peer reported that its connect wait was still WAIT at the time it
                // answered.
                bool isEnemyWait_ = ((errorData_.GetConnectWait() == SYNCHRO_STATE.WAIT) ? true : false);
                bool isApiF_ = false;
                bool isApiChangeF_ = false;
                bool isApiEndF_ = errorData_.GetApiEndF();
                if (isTurn_)
                {
                    DebugGUI2("isTurn_::", true);
                    // Example: the turn side sent 3 and the peer answered 2, so isApiF_ is true.
                    // If the peer answered 3 but GetApiCount() is still 3, isApiChangeF_ is true.
                    // Only matching counts with an empty local list leave both false.
                    isApiF_ = ((errorData_.GetApiCount() != apiCount_) ? true : false);
                    isApiChangeF_ = ((GetApiCount() != 0) ? true : false);
                }
                if ((isTurn_ == false))
                {
                    DebugGUI2("!isTurn_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("ConnectConfrimation_ReturnRPC");
                    rpc_.SetSynchroState((int)connectWait);
                    rpc_.SetSynchroApiCount(apiCount_);
                    photonControl.StartRpc(rpc_);
                    // The non-turn side compares its own count with the maximum the turn side
                    // sent. Any non-zero maximum alone is enough to request an update.
                    isApiF_ = ((apiCount_ != errorData_.GetApiMax()) ? true : false);
                    isApiChangeF_ = ((errorData_.GetApiMax() != 0) ? true : false);
                }
                // Only the non-1P side clears its connect bytes. It does so when the peer has no
                // connect bytes, both data counts match, the peer is still waiting and the local
                // connect has not ended.
                if ((isPlayer_1p_ == false))
                {
                    DebugGUI2("!isPlayer_1p_::", true);
                    if ((errorData_.GetIsConnectByteF() == false))
                    {
                        DebugGUI2("!GetIsConnectByteF::", true);
                        bool isDataF_ = ((GetEnemyDataCount() == GetDataCount()) ? true : false);
                        if ((isDataF_))
                        {
                            DebugGUI2("isDataF_::", true);
                            bool isEnemyConnectF_ = ((isEnemyWait_ && (GetConnectEnd() == false)) ? true : false);
                            if ((isEnemyConnectF_))
                            {
                                DebugGUI2("isEnemyConnectF_::", true);
                                SetConnectByte(new byte[] { }, false);
                            }
                        }
                    }
                }
                // Both branches set the same flag. The update is requested when the counts differ
                // or when any API count is non-zero, so Last_Confrimation will run its connect
                // exchange.
                if ((isApiF_))
                {
                    DebugGUI2("isApiF_::", true);
                    errorData_.SetConnectUpdateF(true);
                }
                else if ((isApiChangeF_))
                {
                    DebugGUI2("isApiChangeF_::", true);
                    errorData_.SetConnectUpdateF(true);
                }
                // Writes the modified copy back so Last_Confrimation sees the flag when it reads
                // the error data.
                SetConnectErrorData(errorData_);
                break;
            }
            // Yields one frame between polls, so the peer's RPC can arrive and change the wait
            // state.
            yield return null;
        }
    }

    /// <summary>
    /// Exchanges RPC wait states. The 1P side sends first and the other side replies on receipt.
    /// Only the non-1P side can set the RPC update flag.
    /// </summary>
    IEnumerator Rpc_Confrimation(bool remain_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nRpc_Confrimation::IN::", true);
        bool isPlayer_1p_ = GetUser_1P(-1);
        float startTime_ = Time.realtimeSinceStartup;
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Rpc_Confrimation::Start::");
        // The 1P side opens with its rpcWait; the non-1P side sends the same RPC only after it has
        // received this one.
        if ((isPlayer_1p_))
        {
            DebugGUI2("isPlayer_1p_::", true);
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("RpcConfrimationRPC");
            rpc_.SetSynchroState((int)rpcWait);
            photonControl.StartRpc(rpc_);
        }
        while ((true))
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if ((connect_ != GetErrorConnectState()))
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Rpc_Confrimation::Error::");
                break;
            }
            if ((isEndF_))
            {
                DebugGUI2("isEndF_::", true);
                // The reply goes out before the error data is inspected, so the 1P side is
                // released whether or not a flag is set here.
                if ((isPlayer_1p_ == false))
                {
                    DebugGUI2("!isPlayer_1p_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("RpcConfrimationRPC");
                    rpc_.SetSynchroState((int)rpcWait);
                    photonControl.StartRpc(rpc_);
                    BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
                    bool isEnemyWait_ = (errorData_.GetRpcWait() == SYNCHRO_STATE.WAIT) ? true : false;
                    // Compares the mid of the first entry in the API list with the local mid from
                    // GetMiD.
                    bool isRpcF_ = (GetApiList(0).GetMid() == GetMiD()) ? true : false;
                    // The RPC update flag is set only when the peer was still waiting and the
                    // first API matches the local mid.
                    if ((isEnemyWait_))
                    {
                        DebugGUI2("isEnemyWait_::", true);
                        if ((isRpcF_))
                        {
                            DebugGUI2("isRpcF_::", true);
                            errorData_.SetRpcUpdateF(true);
                            SetConnectErrorData(errorData_);
                        }
                    }
                }
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Rpc_Confrimation::OK::");
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Exchanges connect bytes and data counts. The 1P side sends first. The non-1P side answers
    /// with its own bytes and count, and may take over the peer's bytes.
    /// </summary>
    IEnumerator Data_Confrimation(bool remain_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nData_Confrimation::IN::", true);
        bool isPlayer_1p_ = GetUser_1P(-1);
        bool isInitF_ = false;
        bool isCommondF_ = false;
        float startTime_ = Time.realtimeSinceStartup;
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Data_Confrimation::Start::");
        while ((true))
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            bool isConnectStr_ = ((connectStr == string.Empty) ? false : true);
            bool isUpdata_ = ((GetConnectState() == CONNECT.API_WAIT) ? true : false);
            CofrimationError(remain_, startTime_);
            if ((connect_ != GetErrorConnectState()))
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Data_Confrimation::Error::");
                break;
            }
            // The first pass only does setup. A reply is acted on from the next frame on, when the
            // flag is read again at the top of the loop.
            if ((isInitF_ == false))
            {
                // Only 1P opens the exchange with its current connect bytes and data count; the
                // non-1P side just marks setup done and waits.
                if ((isPlayer_1p_))
                {
                    DebugGUI2("!isInitF_::isPlayer_1p_::isUpdate_::isConnectStr_::", true);
                    isInitF_ = true;
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("DataConfrimationRPC");
                    rpc_.SetConnectByte(GetConnectByte());
                    rpc_.SetDataCount(GetDataCount());
                    photonControl.StartRpc(rpc_);
                    isInitF_ = true;
                }
                else
                {
                    DebugGUI2("!isInitF_::!isPlayer_1p_::", true);
                    isInitF_ = true;
                }
            }
            else if ((isCommondF_))
            {
                bool connectF_ = GetConnectEnd();
                if ((isPlayer_1p_))
                {
                    bool isTurnEndF_ = GetCommondData(COMMOND.TURN_END, true);
                    if ((isTurnEndF_ == false))
                    {
                        DebugGUI2("isCommondF_::isPlayer_1p_::connectF_::!isTurnEndF_", true);
                        SetErrorConfrimationWait(SYNCHRO_STATE.END, "Data_Confrimation::OK::");
                        break;
                    }
                }
                else if ((isPlayer_1p_ == false))
                {
                    bool isTurnEndF_ = GetCommondData(COMMOND.TURN_END, true);
                    if ((isTurnEndF_ == false))
                    {
                        DebugGUI2("isCommondF_::!isPlayer_1p_::connectF_::!isTurnEndF_", true);
                        SetErrorConfrimationWait(SYNCHRO_STATE.END, "Data_Confrimation::OK::");
                        break;
                    }
                }
            }
            else if ((isEndF_))
            {
                DebugGUI2("isEndF_::", true);
                // On receipt, 1P only records the peer's data count; Last_Confrimation later
                // compares it with the local count.
                if ((isPlayer_1p_))
                {
                    BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
                    DebugGUI2("isPlayer_1p_::", true);
                    SetEnemyDataCount(errorData_.GetDataCount());
                    SetErrorConfrimationWait(SYNCHRO_STATE.END, "Data_Confrimation::OK::");
                    break;
                }
                // The non-1P side replies with its own bytes and count before it applies the
                // peer's values, so the reply carries its state from before the exchange.
                if ((isPlayer_1p_ == false))
                {
                    BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
                    DebugGUI2("!isPlayer_1p_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("DataConfrimationRPC");
                    rpc_.SetConnectByte(GetConnectByte());
                    rpc_.SetDataCount(GetDataCount());
                    photonControl.StartRpc(rpc_);
                    // The peer's data bytes are adopted only when the peer's connect-byte flag is
                    // false; otherwise the local bytes are kept.
                    if ((errorData_.GetIsConnectByteF() == false))
                    {
                        DebugGUI2("!isConnectByte::", true);
                        SetConnectByte(errorData_.GetDataByte(), false);
                    }
                    else
                    {
                        DebugGUI2("isConnectByte::", true);
                    }
                    SetEnemyDataCount(errorData_.GetDataCount());
                    SetErrorConfrimationWait(SYNCHRO_STATE.END, "Data_Confrimation::OK::");
                    break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Works through the update flags collected by the earlier confirmations, one step per frame in
    /// a fixed order: phase, connect, RPC, turn change. It ends once every flag has been cleared.
    /// The connect step is a loop of RPCs that can take several frames.
    /// </summary>
    IEnumerator Last_Confrimation(bool remain_, bool isTurnMid_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nLast_Confrimation::IN::", true);
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Last_Confrimation::Start::");
        // The flags are snapshotted here. Changes made to the error data after entry do not add
        // work to this run.
        BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
        BattleData.ConnectErrorData connecrErrorData_ = GetConnectErrorData();
        bool isRpcF_ = errorData_.GetRpcUpdateF();
        bool isPhaseF_ = errorData_.GetPhaseUpdateF();
        bool isConnectF_ = errorData_.GetConnectUpdateF();
        bool isConnectLog_ = false;
        bool isTurnChangeF_ = errorData_.GetTurnChangeUpdateF();
        bool isTurn_ = GetTurnMID(-1, false, isTurnMid_);
        bool initF_ = false;
        float startTime_ = Time.realtimeSinceStartup;
        int apiCount_ = 0;
        while ((true))
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if ((connect_ != GetErrorConnectState()))
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Error::");
                break;
            }
            // The phase step only needs one frame: the phase wait is moved to RECIVE and the flag
            // is cleared.
            if ((isPhaseF_))
            {
                DebugGUI2("\nLast_Confrimation::isPhaseF_::", true);
                SetPhaseWait(SYNCHRO_STATE.RECIVE, false);
                isPhaseF_ = false;
            }
            else if ((isConnectF_))
            {
                // The peer's data is read again every frame, because each reply RPC updates it
                // during the connect loop.
                connecrErrorData_ = GetConnectErrorData();
                bool isWaitF_ = GetConnectWait(SYNCHRO_STATE.WAIT);
                bool isEnemyWaitF_ = (connecrErrorData_.GetConnectWait() == SYNCHRO_STATE.WAIT) ? true : false;
                // The turn side drives the connect loop and the other side answers. isConnectLog_
                // limits the header log to once per reply cycle.
                if ((isTurn_))
                {
                    if ((isConnectLog_ == false))
                    {
                        DebugGUI2("\nLast_Confrimation::isConnectF_::isTurn::", true);
                        isConnectLog_ = true;
                    }
                    // The opening RPC is sent only once, carrying the local API count as the
                    // maximum that the other side checks against.
                    if ((initF_ == false))
                    {
                        DebugGUI2("!initF_::", true);
                        apiCount_ = GetApiCount();
                        BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                        rpc_.SetRpcName("ConnectConfrimation_StartRPC");
                        rpc_.SetSynchroState((int)connectWait);
                        rpc_.SetSynchroApiMax(apiCount_);
                        photonControl.StartRpc(rpc_);
                        initF_ = true;
                    }
                    if ((isEndF_))
                    {
                        DebugGUI2("isEndF_::", true);
                        // Example: the turn side holds 3 APIs. A peer count of 1 goes to the else
                        // branch and sends API index 1. Once the peer reports 3 or more, the loop
                        // finishes.
                        bool isApiF_ = ((connecrErrorData_.GetApiCount() >= apiCount_) ? true : false);
                        if ((isApiF_))
                        {
                            DebugGUI2("isApiF_::", true);
                            SetErrorConfrimationWait(SYNCHRO_STATE.END, "Last_Confrimation::TURN::OK");
                            if ((isWaitF_))
                            {
                                DebugGUI2("isWaitF_::", true);
                                // The local connect wait is released only when it is still WAIT
                                // and the local data count does not exceed the peer's.
                                if ((GetDataCount() <= GetEnemyDataCount()))
                                {
                                    DebugGUI2("GetDataCount() <= GetEnemyDataCount ()::", true);
                                    SetConenctWait(SYNCHRO_STATE.RECIVE);
                                }
                            }
                            isConnectF_ = false;
                            // Tells the other side the connect loop is over, then hands the first
                            // queued API to SetErrorApi.
                            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                            rpc_.SetRpcName("ConnectConfrimation_EndRPC");
                            photonControl.StartRpc(rpc_);
                            DebugApiList();
                            DebugReciveList();
                            BattleData.ApiData data_ = GetApiList(0);
                            SetErrorApi(data_);
                        }
                        else
                        {
                            DebugGUI2("!isApiF_::", true);
                            SetErrorConfrimationWait(SYNCHRO_STATE.END, "Last_Confrimation::TURN::ONCE");
                            connecrErrorData_ = GetConnectErrorData();
                            // END then WAIT clears the received state, so the next RECIVE can only
                            // come from the peer's next reply.
                            SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Last_Confrimation::TURN::ONCE_END");
                            // The peer's reported count is used as an index, so the API sent is
                            // the first one the peer has not counted yet.
                            BattleData.ApiData apiData_ = GetApiList(connecrErrorData_.GetApiCount());
                            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                            rpc_.SetRpcName("ConnectConfrimation_ApiRPC");
                            rpc_.SetApiType((int)apiData_.GetApi());
                            rpc_.SetApiMid(apiData_.GetMid().ToString());
                            photonControl.StartRpc(rpc_);
                        }
                        isConnectLog_ = false;
                    }
                }
                else
                {
                    if ((isConnectLog_ == false))
                    {
                        DebugGUI2("\nLast_Confrimation::isConnectF_::!isTurn::", true);
                        isConnectLog_ = true;
                    }
                    // The non-turn side acts only when a turn-side RPC has arrived.
                    if ((isEndF_))
                    {
                        DebugGUI2("isEndF_::", true);
                        SetErrorConfrimationWait(SYNCHRO_STATE.END, "Last_Confrimation::!TURN::ONCE");
                        if ((initF_ == false))
                        {
                            DebugGUI2("!initF_::", true);
                            // First receipt: the count starts at 1 if the local data count is
                            // ahead of the peer's, else at 0. All local API and receive entries
                            // are then removed from the end.
                            if ((GetDataCount() > GetEnemyDataCount()))
                            {
                                DebugGUI2("GetDataCount () > GetEnemyDataCount () ::", true);
                                apiCount_ = 1;
                            }
                            // Removes one entry from the end of each list per pass; Mathf.Max
                            // keeps the receive index at 0 or above when that list is shorter.
                            while ((GetApiCount() > 0))
                            {
                                DeleteApiList(Mathf.Max(0, GetApiCount() - 1));
                                DeleteReciveList(Mathf.Max(0, GetReciveCount() - 1), true);
                            }
                            initF_ = true;
                        }
                        else
                        {
                            // Each later receipt counts one more API taken from the turn side;
                            // this value is sent back in ConnectConfrimation_ReturnRPC.
                            apiCount_++;
                        }
                        // GetApiEndF on the peer's data decides when the non-turn side stops.
                        // Until then it keeps answering with its count.
                        bool isApiF_ = connecrErrorData_.GetApiEndF();
                        if ((isApiF_))
                        {
                            DebugGUI2("isApiF_::", true);
                            SetErrorConfrimationWait(SYNCHRO_STATE.END, "Last_Confrimation::!TURN::OK");
                            if ((isEnemyWaitF_))
                            {
                                DebugGUI2("isEnemyWaitF_::", true);
                                SetConenctWait(SYNCHRO_STATE.RECIVE);
                            }
                            isConnectF_ = false;
                            DebugApiList();
                            DebugReciveList();
                            BattleData.ApiData data_ = GetApiList(0);
                            SetErrorApi(data_);
                        }
                        else
                        {
                            // Reset to WAIT before replying, so the turn side's next
                            // ConnectConfrimation_ApiRPC can be detected as a new receipt.
                            SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Last_Confrimation::!TURN::NEXT");
                            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                            rpc_.SetRpcName("ConnectConfrimation_ReturnRPC");
                            rpc_.SetSynchroState((int)connectWait);
                            rpc_.SetSynchroApiCount(apiCount_);
                            photonControl.StartRpc(rpc_);
                        }
                        isConnectLog_ = false;
                    }
                }
            }
            else if ((isRpcF_))
            {
                DebugGUI2("\nLast_Confrimation::isRpcF_::", true);
                // If the local RPC wait is still WAIT it is only released to RECIVE; otherwise
                // SelectRPC is called. The flag is cleared in either case.
                bool isWaitF_ = GetRpcWait(SYNCHRO_STATE.WAIT);
                if ((isWaitF_))
                {
                    DebugGUI2("isWaitF_::", true);
                    SetRpcWait(SYNCHRO_STATE.RECIVE);
                }
                else
                {
                    DebugGUI2("!isWaitF_::", true);
                    SelectRPC();
                }
                isRpcF_ = false;
            }
            else if ((isTurnChangeF_))
            {
                DebugGUI2("\nLast_Confrimation::isTurnChangeF_::", true);
                // Turn change: a pending wait is released. Otherwise, in the middle of a turn the
                // wait is also just set to RECIVE, and outside it TurnChangeRPC is sent.
                bool isWaitF_ = GetTurnChangeWait(SYNCHRO_STATE.WAIT);
                if ((isWaitF_))
                {
                    DebugGUI2("isWaitF_::", true);
                    SetTurnChangeWait(SYNCHRO_STATE.RECIVE);
                }
                else
                {
                    DebugGUI2("!isWaitF_::", true);
                    if (isTurnMid_)
                    {
                        DebugGUI2("isTurnMid_::", true);
                        SetTurnChangeWait(SYNCHRO_STATE.RECIVE);
                    }
                    else
                    {
                        DebugGUI2("!isTurnMid_::", true);
                        BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                        rpc_.SetRpcName("TurnChangeRPC");
                        photonControl.StartRpc(rpc_);
                    }
                }
                isTurnChangeF_ = false;
            }
            else if ((isRpcF_ == false) && (isPhaseF_ == false) && (isConnectF_ == false) && (isTurnChangeF_ == false))
            {
                // Reached only after every flag has been cleared in earlier frames; this closes
                // the confirmation wait.
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Last_Confrimation::END::");
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Asks again whether an RPC is still pending. 1P sends a check of 0. The non-1P side answers
    /// with 1 and calls SelectRPC when the peer's RPC wait was WAIT, otherwise it answers with 0.
    /// </summary>
    IEnumerator RpcReUpdate_Confrimation(bool remain_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nRpcReUpdate_Confrimation::IN::", true);
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "RpcReUpdate_Confrimation::Start::");
        float startTime_ = Time.realtimeSinceStartup;
        bool isPlayer_1P_ = GetUser_1P(-1);
        // Only 1P opens; the non-1P side sends its ReRpcConfrimationRPC only after this one has
        // arrived.
        if ((isPlayer_1P_))
        {
            DebugGUI2("isPlayer_1p::", true);
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("ReRpcConfrimationRPC");
            rpc_.SetSynchroState((int)rpcWait);
            rpc_.SetRpcCheck(0);
            photonControl.StartRpc(rpc_);
        }
        while ((true))
        {
            // The error data is read again every frame so the values the peer sent are current
            // when the reply is detected.
            BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if ((connect_ != GetErrorConnectState()))
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Error::");
                break;
            }
            if ((isEndF_))
            {
                DebugGUI2("isEndF_::", true);
                // Once the reply arrives, 1P only closes the wait.
                if ((isPlayer_1P_))
                {
                    bool isRpcF_ = ((errorData_.GetRpcCheck() == 1) ? true : false);
                    SetErrorConfrimationWait(SYNCHRO_STATE.END, "RpcReUpdate_Confrimation::END::");
                    break;
                }
                else if ((isPlayer_1P_ == false))
                {
                    DebugGUI2("!isPlayer_1P_::", true);
                    bool isRpcF_ = ((errorData_.GetRpcWait() == SYNCHRO_STATE.WAIT) ? true : false);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("ReRpcConfrimationRPC");
                    rpc_.SetSynchroState((int)rpcWait);
                    // The check value tells 1P whether the non-1P side called SelectRPC for a
                    // pending RPC.
                    if ((isRpcF_))
                    {
                        DebugGUI2("isRpcF_::", true);
                        rpc_.SetRpcCheck(1);
                        SelectRPC();
                    }
                    else
                    {
                        DebugGUI2("!isRpcF_::", true);
                        rpc_.SetRpcCheck(0);
                    }
                    photonControl.StartRpc(rpc_);
                    SetErrorConfrimationWait(SYNCHRO_STATE.END, "RpcReUpdate_Confrimation::END::");
                    break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Checks one frame for a failure and sets ErrorConnectState. The checks run in order (fewer
    /// than 2 players, then lost Photon connection, then more than 20 seconds since starTime_) and
    /// only the first match applies. remain_ picks the state for each case; when nothing matches
    /// the state is left unchanged.
    /// </summary>
    void CofrimationError(bool remain_, float starTime_)
    {
        // Fewer than two players has the highest priority, even if the connection and the timer
        // are fine.
        bool isPlayerCountF_ = ((GetPlayerCount() > 1) ? true : false);
        bool isConnectedF_ = ((PhotonNetwork.connected) ? true : false);
        bool isTimeOver_ = ((Time.realtimeSinceStartup - starTime_ > 20) ? true : false);
        // Missing opponent: with remain_ the state becomes REMAIN_WAIT, without it DROP.
        if ((isPlayerCountF_ == false))
        {
            if ((remain_))
            {
                SetErrorConnectState(ERROR_CONNECT.REMAIN_WAIT);
                DebugGUI2("\nCofrimationError:: !(GetPlayerCount () > 1)::remain_", true);
            }
            else
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                DebugGUI2("\nCofrimationError:: !(GetPlayerCount () > 1)::!remain_", true);
            }
        }
        else if ((isConnectedF_ == false))
        {
            // Local Photon connection lost: with remain_ the state becomes DROP, without it
            // DROP_WAIT.
            if ((remain_))
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                DebugGUI2("\nCofrimationError:: !(PhotonNetwork.connected) ::remain_", true);
            }
            else
            {
                SetErrorConnectState(ERROR_CONNECT.DROP_WAIT);
                DebugGUI2("\nCofrimationError:: !(PhotonNetwork.connected) ::!remain_", true);
            }
        }
        else if ((isTimeOver_))
        {
            // Timeout: with remain_ the state becomes REMAIN, without it DROP. Example: a
            // coroutine started at 100.0 s that is still waiting at 120.5 s gives 20.5 > 20.
            if ((remain_))
            {
                SetErrorConnectState(ERROR_CONNECT.REMAIN);
                DebugGUI2("\nCofrimationError:: isTimeOver_ ::remain_", true);
            }
            else
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                DebugGUI2("\nCofrimationError:: isTimeOver_ ::!remain_", true);
            }
        }
    }

    /// <summary>
    /// Any value written here that differs from a coroutine's recorded state ends that coroutine on
    /// its next poll.
    /// </summary>
    void SetErrorConnectState(ERROR_CONNECT state_)
    {
        ErrorConnectState = state_;
    }

    public ERROR_CONNECT GetErrorConnectState()
    {
        return ErrorConnectState;
        // 接続エラー種類
    }
    /// <summary>
    /// Classifies the current error state. Type 0 is true for any REMAIN or DROP state, type 1 only
    /// for the four DROP states, type 2 only for the three REMAIN states. Any other type_ returns
    /// false.
    /// </summary>
    public bool GetErrorTypeF(int type_ = 0)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        bool isTypeF_ = false;
        switch ((type_))
        {
        case 0:
            switch ((connect_))
            {
            case ERROR_CONNECT.REMAIN:
            case ERROR_CONNECT.REMAIN_WAIT:
            case ERROR_CONNECT.REMAIN_CONFRIMATION:
            case ERROR_CONNECT.DROP:
            case ERROR_CONNECT.DROP_WAIT:
            case ERROR_CONNECT.DROP_RECONNECT:
            case ERROR_CONNECT.DROP_CONFRIMATION:
                isTypeF_ = true;
                break;
            }
            break;
        case 1:
            switch ((connect_))
            {
            case ERROR_CONNECT.DROP:
            case ERROR_CONNECT.DROP_WAIT:
            case ERROR_CONNECT.DROP_RECONNECT:
            case ERROR_CONNECT.DROP_CONFRIMATION:
                isTypeF_ = true;
                break;
            }
            break;
        case 2:
            switch ((connect_))
            {
            case ERROR_CONNECT.REMAIN:
            case ERROR_CONNECT.REMAIN_WAIT:
            case ERROR_CONNECT.REMAIN_CONFRIMATION:
                isTypeF_ = true;
                break;
            }
            break;
        }
        return isTypeF_;
    }

    /// <summary>
    /// Builds a WaitForPost for the current api value and stores it in the post field as well as
    /// returning it. Every case uses a JSON result, the same two flags and 3f; only the callback
    /// differs. For an api value without a case, post is returned unchanged from its previous
    /// value.
    /// </summary>
    public Connect.WaitForPost SelectApi()
    {
        // Logs the requested API before the switch, so the log also shows values that have no
        // case.
        TCGCommon.BattleDebugLog("SelectApi::" + api.ToString());
        switch (api)
        {
        case ConnectConfig.ApiType.BATTLE_CREATE_GAME:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_CREATE_GAME, Connect.ResultType.JSON, true, false, CREATE_GAME, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_GET_INIT:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_GET_INIT, Connect.ResultType.JSON, true, false, GET_BATTLE_INIT, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_GET_DECKS:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_GET_DECKS, Connect.ResultType.JSON, true, false, GET_BATTLE_DECKS, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_DRAW_CARD_FIRST:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_DRAW_CARD_FIRST, Connect.ResultType.JSON, true, false, DRAW_CRAD_FIRST, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_RETLY_CARD:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_RETLY_CARD, Connect.ResultType.JSON, true, false, RETLY_CARD, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_CHARGE_PHASE:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_CHARGE_PHASE, Connect.ResultType.JSON, true, false, CHARGE_PHASE, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_DRAW_CARD:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_DRAW_CARD, Connect.ResultType.JSON, true, false, DRAW_CARD, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_REBOOT_PHASE:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_REBOOT_PHASE, Connect.ResultType.JSON, true, false, REBOOT_PHASE, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_SUMMON_UNIT, Connect.ResultType.JSON, true, false, SUMMON_UNIT, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_ATTACK_UNIT, Connect.ResultType.JSON, true, false, ATTACK, null, 3f);
            break;


        case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_BOOST_UNIT, Connect.ResultType.JSON, true, false, BOOST_UNIT, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_USE_SPELL:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_USE_SPELL, Connect.ResultType.JSON, true, false, USE_SPELL, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_USE_PON:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_USE_PON, Connect.ResultType.JSON, true, false, USE_PON, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_SET_TRAP:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_SET_TRAP, Connect.ResultType.JSON, true, false, SET_TRAP, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_TURN_END:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_TURN_END, Connect.ResultType.JSON, true, false, TURN_END, null, 3f);
            break;

        case ConnectConfig.ApiType.DEBUG_BATTLE_DRAW:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.DEBUG_BATTLE_DRAW, Connect.ResultType.JSON, true, false, DEBUG_DRAW_OS, null, 3f);
            break;

        case ConnectConfig.ApiType.DEBUG_BATTLE_STATUS:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.DEBUG_BATTLE_STATUS, Connect.ResultType.JSON, true, false, DEBUG_STATUS, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_GIVE_UP:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_GIVE_UP, Connect.ResultType.JSON, true, false, GIVE_UP, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_DISCONNECT:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_DISCONNECT, Connect.ResultType.JSON, true, false, DIS_CONNECT, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_COM_ACTION:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_COM_ACTION, Connect.ResultType.JSON, true, false, COM_ACTION, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_USE_ABILITY:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_USE_ABILITY, Connect.ResultType.JSON, true, false, USE_ABILITY, null, 3f);
            break;

        case ConnectConfig.ApiType.BATTLE_SELECT_CARD:
            post = new Connect.WaitForPost(ConnectConfig.ApiType.BATTLE_SELECT_CARD, Connect.ResultType.JSON, true, false, SELECT_CARD, null, 3f);
            break;

        }
        // Returns the field rather than a local, so callers and later reads of post see the same
        // object.
        return post;
    }
}
