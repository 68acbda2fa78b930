/*
 * Runs one networked action at a time, plays queued battle commands one by one, and recovers a
 * two-client battle after a connection problem. The connect step is a chain of states: RPC start
 * and wait, then API start, wait and end. In that chain, the apiF_ client calls the API and sends
 * the raw result to the peer. Both clients then apply the result string. Commands play through a
 * coroutine that loads resources first when needed and restarts itself for the next queued entry.
 * On an error, Error_Connect runs a state machine that waits, reconnects, runs a multi-step
 * confirmation handshake with the peer and then either restarts the main flow or hands the failure
 * to uiControl.DisConnect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ConnectControl:AppBaseControl
{
//CONNECT
    void RpcStart(bool apiF_)
    {
        // This is the first connect step. With apiF_ set, this client moves to RPC_WAIT and resets
        // the RPC wait flag to WAIT. Otherwise it calls SelectRPC, but only when the first queued
        // API carries this client's member id, and then goes straight to API_WAIT.
        if(apiF_)
        {
            SetConnectState(CONNECT.RPC_WAIT);
            SetRpcWait(SYNCHRO_STATE.WAIT);
        }
        else
        {
            if(GetApiList(0).GetMid() == GetMiD())
                SelectRPC();
            SetConnectState(CONNECT.API_WAIT);
        }
    }
    void RpcWait(bool apiF_)
    {
        if(apiF_)
        {
            // When the first queued API belongs to the other client, the API call waits until the
            // RPC wait flag reaches RECIVE. For this client's own API nothing is awaited. Both
            // paths end in API_START with the RPC wait flag at END.
            if(GetApiList(0).GetMid() != GetMiD())
            {
                if(GetRpcWait(SYNCHRO_STATE.RECIVE))
                {
                    SetConnectState(CONNECT.API_START);
                    SetRpcWait(SYNCHRO_STATE.END);
                }
            }
            else
            {
                SetConnectState(CONNECT.API_START);
                SetRpcWait(SYNCHRO_STATE.END);
            }
        }
    }
    void ApiStart(bool ApiF_)
    {
        // The enumerator returned by SelectApi is kept in post, so ApiWait can poll isDone and
        // step it by hand on later frames.
        post = SelectApi();
        SetConnectState(CONNECT.API_WAIT);
    }
    void ApiWait(bool ApiF_)
    {
        if(ApiF_)
        {
            // This runs every frame on the calling client. While the request is not done, it is
            // advanced with MoveNext. Once it is done, the HTTP error type picks ERROR or API_END.
            // The error checks later in this class turn a connect state of ERROR into DROP.
            if(post.isDone)
            {
                if(post.con.errorType != HTTP.Request.ErrorType.Success)
                {
                    post.MoveNext();
                    SetConnectState(CONNECT.ERROR);

                }
                else
                {
                    SetConnectState(CONNECT.API_END);
                }
            }
            else if(post != null)
            {
                post.MoveNext();
            }
        }
        else if(connectStr != string.Empty)
        {
            // On the client that did not call the API, the step ends as soon as connectStr is
            // non-empty. While it is empty, the state stays API_WAIT.
            SetConnectState(CONNECT.API_END);
        }
    }
    void ApiEnd(bool ApiF_)
    {
        if(ApiF_)
        {
            // Only the calling client forwards connectByte to the peer through the
            // SendDataRPC_Byte RPC, and the three practice game types listed here skip the send.
            // Both clients then apply connectStr through UpdataBaseData before the chain reaches
            // END.
            switch(GetGameType(false))
            {
                case TCGCommon.GAMETYPE.PRACTICE                :
                case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE     :
                case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE     :
                    break;
                default                                                :
                    BattleData.SaveRpc rpc = new BattleData.SaveRpc();
                    rpc.SetRpcName("SendDataRPC_Byte");
                    rpc.SetConnectByte(connectByte);
                    photonControl.StartRpc(rpc);
                    break;
            }
        }
        UpdataBaseData(connectStr);

        SetConnectState(CONNECT.END);
    }

    public bool GetConnectEnd()
    {
        // Completion is judged by the coroutine handle alone, whatever the connect state is at
        // that moment.
        return connectCor == null;
    }

//COMMOND
    void StartCommondCor()
    {
        // A command coroutine starts only when none is running and the queue is non-empty, so
        // calling this during playback does nothing. debugCount rises here and falls at the end of
        // CommondCor. CommondCor calls this method again as it finishes, which plays the queue one
        // command at a time.
        if(GetCommondEnd() && GetCommondCount() != 0)
        {
            debugCount++;
            commondCor = StartCoroutine(CommondCor());
        }
    }
    IEnumerator CommondCor()
    {
        long efid_ = 0;
        long cmid_ = 0;
        long[] cdid_ = new long[0];
        bool load_ = false;

        // Only the head of the command list is read. Its EFID, VCDID and TCDID values go to
        // SetLoadResource, and the result decides whether a download pass must finish before the
        // command starts.
        BattleData.CommondData data_ = GetCommondList(0);
        efid_ = data_.GetEFID();
        cmid_ = data_.GetVCDID();
        cdid_ = data_.GetTCDID();
        load_ = SetLoadResource(efid_, cmid_, cdid_);
        if(load_)
        {
            yield return StartCoroutine(CommondLoad_Cor(efid_, cmid_, cdid_));
        }

        // GetCommondWait is checked once right after the command starts. If it already reports
        // done, the wait coroutine is skipped and EndCommond runs in the same frame.
        CommondStart_Cor();
        bool isWait   = GetCommondWait();
        if(!isWait)
        {
            yield return StartCoroutine(CommondWait_Cor());
        }
        CommondEnd_Cor();
        
        // The handle is cleared and the counter lowered before StartCommondCor is called. Without
        // this, its GetCommondEnd check would fail and the next queued command would not start.
        commondCor = null;
        debugCount--;
        StartCommondCor();
        yield break;
    }
    IEnumerator CommondLoad_Cor(long efid_, long cmid_, long[] cdid_)
    {
        // This starts the download and polls GetLoadEnd once per frame, with no time limit.
        // Download errors are picked up separately by the error checks through
        // DownLoadManager.isError.
        DownLoadManager.self.LoadStart();
        while(true)
        {
            bool isLoadF_ = DownLoadManager.self.GetLoadEnd();
            if(isLoadF_)
            {
                break;
            }
            yield return null;
        }
        // The loaded resources are collected for the same ids first, and only then is the download
        // manager's dictionary reset.
        GetLoadResource(efid_, cmid_, cdid_);
        DownLoadManager.ResetDic();
        yield break;
    }
    void CommondStart_Cor()
    {
        // When the charge skip flag is set and the head command's API is BATTLE_DRAW_CARD, the
        // give-up flag is also set before StartCommond runs. Any other API starts unchanged.
        if(uiControl.GetChargeSkipF())
        {
            ConnectConfig.ApiType api = GetCommondList(0).GetApiData().GetApi();
            if(api == ConnectConfig.ApiType.BATTLE_DRAW_CARD)
            {
                SetGiveUpF(true);
            }
        }
        StartCommond();
    }
    IEnumerator CommondWait_Cor()
    {
        while(true)
        {
            bool isWaitF_ = GetCommondWait();
            if(isWaitF_)
            {
                break;
            }
            yield return null;
        }
    }
    void CommondEnd_Cor()
    {
        EndCommond();
    }
    public bool GetCommondEnd()
    {
        // Both conditions are needed. debugCount is raised before the coroutine starts and lowered
        // just before the next one is started.
        return (commondCor == null) && (debugCount == 0);
    }


//-----------------------
    public void StartErrorConnect()
    {
        // This resets the once-only log flag and the debug text panels, then starts a new
        // Error_Connect monitor. Error_Connect calls this again on GAME_RESTART and then exits, so
        // each restart hands over to a new monitor.
        debugIsOnce         = false;
        DebugGUI6(DebugguiText2, false);
        DebugGUI2("StartErrorConnect_START", false);
        DebugGUI7(String.Empty, false);
        DebugGUI9(String.Empty, false);
        StartCoroutine(Error_Connect());
    }
    IEnumerator Error_Connect()
    {
        // Every run starts in CHECK with new error data, so flags from an earlier episode do not
        // carry over.
        SetErrorConnectState(ERROR_CONNECT.CHECK);
        SetConnectErrorData(new BattleData.ConnectErrorData());

        bool isPhoton_ = true;
        bool isStop_   = false;

        // The listed practice, tutorial and solo types skip the Photon checks and watch only API
        // and download errors. Every other game type uses Error_Check_Photon.
        switch(GetGameType(false))
        {
            case TCGCommon.GAMETYPE.PRACTICE                         :
            case TCGCommon.GAMETYPE.TUTORIAL_01                      :
            case TCGCommon.GAMETYPE.TUTORIAL_02                      :
            case TCGCommon.GAMETYPE.TUTORIAL_03                      :
            case TCGCommon.GAMETYPE.TUTORIAL_04                      :
            case TCGCommon.GAMETYPE.TUTORIAL_05                      :
            case TCGCommon.GAMETYPE.DEBUG_SOLO                       :
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE        :
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE          :
                isPhoton_ = false;
                break;
        }

        // isFirstF_ is shared by DROP_WAIT and REMAIN_WAIT, so the start time is taken on the
        // first wait only. A failed reconnect that returns to DROP_WAIT keeps the original start,
        // which means TCGCommon.errorTime bounds the whole episode rather than each attempt. For
        // example, if errorTime were 30 and a retry began 20 seconds in, that retry would have
        // about 10 seconds left.
        bool isFirstF_      = true;
        float startTime_    = Time.realtimeSinceStartup;

       while(true)
       {
            ERROR_CONNECT connect_ = GetErrorConnectState();
            // Each sub-coroutine runs until the state differs from the one it started in, so every
            // pass through this switch handles one state change.
            switch(connect_)
            {
                case ERROR_CONNECT.CHECK                    :
                    if(isPhoton_)
                    {
                        yield return StartCoroutine(Error_Check_Photon());
                    }
                    else
                    {
                        yield return StartCoroutine(Error_Check_NoPhoton());
                    }
                break;
                case ERROR_CONNECT.DROP_WAIT                :
                    {
                        if(isFirstF_)
                        {
                            isFirstF_ = false;
                            startTime_ = Time.realtimeSinceStartup;
                            // isStop_ records whether game time was already paused when the first
                            // wait began. The restart path unpauses time unless it was. When no
                            // wait state was entered, isStop_ stays false, so time is unpaused on
                            // restart.
                            isStop_ = gameData.GetStopTimeF();
                            if(!isStop_)
                            {
                                gameData.SetStopTimeF(true);
                            }
                        }
                        yield return StartCoroutine(Error_Drop_Wait(startTime_));
                    }
                    break;
                case ERROR_CONNECT.DROP_RECONNECT           :
                    yield return StartCoroutine(Error_Drop_Reconnect());
                    break;
                case ERROR_CONNECT.DROP_CONFRIMATION        :
                    yield return StartCoroutine(Error_Confrimation(false));
                        break;
                case ERROR_CONNECT.REMAIN_WAIT              :
                    {
                        if(isFirstF_)
                        {
                            isFirstF_ = false;
                            startTime_ = Time.realtimeSinceStartup;
                            isStop_ = gameData.GetStopTimeF();
                            if(!isStop_)
                            {
                                gameData.SetStopTimeF(true);
                            }
                        }
                        yield return StartCoroutine(Error_Remain_Wait(startTime_));
                    }
                    break;
                case ERROR_CONNECT.REMAIN_CONFRIMATION    :
                    yield return StartCoroutine(Error_Confrimation(true));
                    break;
                case ERROR_CONNECT.REMAIN:
                case ERROR_CONNECT.DROP                     :
                    // Both final outcomes pass the current state to uiControl.DisConnect and then
                    // end the monitor through GAME_END.
                    uiControl.DisConnect(GetErrorConnectState());
                    SetErrorConnectState(ERROR_CONNECT.GAME_END);
                    break;
            }
            if(GetErrorConnectState() == ERROR_CONNECT.GAME_RESTART)
            {
                // After a confirmed recovery, the pause is lifted as described above, the main
                // flow resumes through ReturnMainCor, and a new monitor replaces this one before
                // the loop exits.
                if(!isStop_)
                {
                    gameData.SetStopTimeF(false);
                }
                // The actions still queued go on, on both sides.
                ReturnMainCor();
                StartErrorConnect();
                break;
            }
            if(GetErrorConnectState() == ERROR_CONNECT.GAME_END)
            {
                break;
            }
        }
        yield break;
    }
    IEnumerator Error_Check_Photon()
    {
        // This polls every frame until the state changes. The branches are ordered: a lost Photon
        // connection first, then a player count of one or less, then the peer's reported drop or
        // stay flags, and last the API and download errors.
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nError_Check_Photon::IN::", true);
        while(true)
        {
            BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
            // While connected, Platform.NetworkDisConnectOff is called every frame. After a
            // disconnection, NetworkDisConnectOn is called unless the phase is END.
            if(PhotonNetwork.connected)
            {
                Platform.NetworkDisConnectOff();
            }
            if(!PhotonNetwork.connected)
            {
                bool isBegin_  = (uiControl.GetNowPhase() == TCGCommon.PHASE.BEGIN);
                bool isEnd_  = (uiControl.GetNowPhase() == TCGCommon.PHASE.END);
                if(!isEnd_)
                {
                    Platform.NetworkDisConnectOn();
                }

                // A disconnection during the BEGIN phase goes straight to DROP, with no reconnect
                // attempt. Outside BEGIN and END it goes to DROP_WAIT. In the END phase the state
                // is left alone and polling continues.
                if(!isBegin_)
                {
                    if(!isEnd_)
                    {
                        DebugGUI2("!PhotonNetwork.connected::!isRoomF_::!isBegin_::!isEnd_", true);
                        SetErrorConnectState(ERROR_CONNECT.DROP_WAIT);
                    }
                }
                else
                {
                    DebugGUI2("!PhotonNetwork.connected::!isRoomF_::isBegin_", true);
                    SetErrorConnectState(ERROR_CONNECT.DROP);
                }
            }
            else if(GetPlayerCount() <= 1)
            {
                DebugGUI2("GetPlayerCount() <= 1", true);
                // With one player or fewer, the BEGIN phase or a queued BATTLE_GIVE_UP API leads
                // straight to REMAIN. Otherwise REMAIN_WAIT is chosen, unless the player's
                // GAME_END command is found. In that case the state is unchanged and polling
                // continues.
                bool isApiF_     = true;
                bool isBegin_  = (uiControl.GetNowPhase() == TCGCommon.PHASE.BEGIN);
                for(int i = 0; i < GetApiCount(); i ++)
                {
                    BattleData.ApiData data_ = GetApiList(i);
                    if(data_.GetApi() == ConnectConfig.ApiType.BATTLE_GIVE_UP)
                    {
                        isApiF_ = false;
                        break;
                    }
                }
                if(isBegin_)
                {
                    DebugGUI2("isBegin_::", true);
                    SetErrorConnectState(ERROR_CONNECT.REMAIN);
                }
                else
                {
                    DebugGUI2("!isBegin_::", true);
                    if(isApiF_)
                    {
                        DebugGUI2("isApiF_::", true);
                        if(!GetCommondUserCardData(COMMOND.GAME_END, STATUS.PLAYER, true))
                        {
                            DebugGUI2("!GetCommondUserCardData (COMMOND.GAME_END, STATUS.PLAYER, true)", true);
                            SetErrorConnectState(ERROR_CONNECT.REMAIN_WAIT);
                        }
                    }
                    else
                    {
                        DebugGUI2("!isApiF_", true);
                        SetErrorConnectState(ERROR_CONNECT.REMAIN);
                    }
                }
            }
            else if(errorData_.GetIsEnemyDropF())
            {
                // A reported enemy drop makes this client the remaining side, and a reported enemy
                // stay makes it the dropping side. This matches the remain_ argument that
                // Error_Confrimation later receives.
                DebugGUI2("isEnemyDropF_::", true);
                SetErrorConnectState(ERROR_CONNECT.REMAIN_CONFRIMATION);
            }
            else if(errorData_.GetIsEnemyRemainF())
            {
                DebugGUI2("isEnemyRemainF_::", true);
                SetErrorConnectState(ERROR_CONNECT.DROP_CONFRIMATION);
            }
            else 
            {
                // Both checks may set DROP in the same frame, and the outcome is the same either
                // way.
                if(GetConnectState() == CONNECT.ERROR)
                {
                    DebugGUI2("GetConnectState() == CONNECT.ERROR", true);
                    SetErrorConnectState(ERROR_CONNECT.DROP);
                }
                if(DownLoadManager.isError())
                {
                    DebugGUI2("DownLoadManager.isError()", true);
                    SetErrorConnectState(ERROR_CONNECT.DROP);
                }
            }
            if(connect_ != GetErrorConnectState())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Error_Check_NoPhoton()
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nError_Check_NoPhoton::IN::", true);
        while(true)
        {
            // Without Photon there is no waiting or reconnect path. Either error leads to DROP and
            // then to uiControl.DisConnect.
            if(GetConnectState() == CONNECT.ERROR)
            {
                DebugGUI2("GetConnectState() == CONNECT.ERROR", true);
                SetErrorConnectState(ERROR_CONNECT.DROP);
            }
            if(DownLoadManager.isError())
            {
                DebugGUI2("DownLoadManager.isError()", true);
                SetErrorConnectState(ERROR_CONNECT.DROP);
            }
            if(connect_ != GetErrorConnectState())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Error_Drop_Wait(float startTime_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        // debugIsOnce stays false until the first failed reconnect. After that, the repeated
        // drop-wait and reconnect cycles stop writing these logs.
        if(!debugIsOnce)
        {
            DebugGUI2("\nError_Drop_Wait::IN::", true);
        }
        while(true)
        {
            ReachabilityStatus w     = Platform.GetCurrentReachabilityStatus();
            // The time limit is tested before reachability, so once errorTime has passed since the
            // first wait, the state becomes DROP even if the network is back. Any reachability
            // other than None counts as a chance to reconnect.
            bool limitF_    = (((Time.realtimeSinceStartup - startTime_) > TCGCommon.errorTime) ? true : false);
            bool reConenctF_    = ((w == ReachabilityStatus.None)                       ? false: true );
            if(limitF_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                if(!debugIsOnce)
                {
                    DebugGUI2("limitF_", true);
                }
            }
            else if(reConenctF_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP_RECONNECT);
                if(!debugIsOnce)
                {
                    DebugGUI2("reConenctF_", true);
                }
            }
            if(connect_ != GetErrorConnectState())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Error_Drop_Reconnect()
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        if(!debugIsOnce)
        {
            DebugGUI2("\nError_Drop_Reconnect::IN::", true);
        }
        // The reconnect is requested once on entry, and then the PhotonControl flags are polled
        // every frame. A FAILED end returns to DROP_WAIT for another try within the same time
        // limit. A plain END gives up with DROP. A successful room join moves to confirmation as
        // the dropping side. FAILED is tested first, so it wins if several flags are set in the
        // same frame.
        photonControl.ReConnect_Photon();
        while(true)
        {
            bool isRetlyF_    = photonControl.GetPhotonF (PhotonControl.PHOTON.END        , PhotonControl.TYPE.FAILED);
            bool isEndF_    = photonControl.GetPhotonF (PhotonControl.PHOTON.END        , PhotonControl.TYPE.END);
            bool inRoom_    = photonControl.GetPhotonF (PhotonControl.PHOTON.ROOM_JOIN  , PhotonControl.TYPE.SUCCESS);
            if(isRetlyF_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP_WAIT);
                if(!debugIsOnce)
                {
                    DebugGUI2("isRetlyF_", true);
                    debugIsOnce = true;
                }
            }
            else if(isEndF_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                DebugGUI2("isEndF_", true);
            }
            else if(inRoom_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP_CONFRIMATION);
                DebugGUI2("inRoom_", true);
            }
            if(connect_ != GetErrorConnectState())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Error_Remain_Wait(float startTime_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        DebugGUI2("\nError_Remain_Wait::IN::", true);
        while(true)
        {
            // The checks are ordered. A timeout gives REMAIN and a lost Photon connection gives
            // DROP. Either a player count above one or a reported enemy drop moves on to
            // confirmation as the remaining side.
            bool limitF_            = (((Time.realtimeSinceStartup - startTime_) > TCGCommon.errorTime) ? true : false);
            bool isConnectF_        = PhotonNetwork.connected ? true : false;
            bool isPlayerF_         = (GetPlayerCount() > 1) ? true : false;
            BattleData.ConnectErrorData errorData_ = GetConnectErrorData();
            bool isEnemyDropF_      = errorData_.GetIsEnemyDropF();
            if(limitF_)
            {
                SetErrorConnectState(ERROR_CONNECT.REMAIN);
                DebugGUI2("limitF_", true);
            }
            else if(!isConnectF_)
            {
                SetErrorConnectState(ERROR_CONNECT.DROP);
                DebugGUI2("!isConnectF_", true);
            }
            else if(isPlayerF_)
            {
                SetErrorConnectState(ERROR_CONNECT.REMAIN_CONFRIMATION);
                DebugGUI2("isPlayerF_", true);
            }
            else if(isEnemyDropF_)
            {
                SetErrorConnectState(ERROR_CONNECT.REMAIN_CONFRIMATION);
                DebugGUI2("isEnemyDropF_", true);
            }
            if(connect_ != GetErrorConnectState())
            {
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Error_Confrimation(bool remain_)
    {
        ERROR_CONNECT connect_ = GetErrorConnectState();
        // remain_ is false when this is entered from DROP_CONFRIMATION and true when entered from
        // REMAIN_CONFRIMATION. Each client announces its role by RPC unless the peer has already
        // reported the matching flag, and then runs the shared handshake sequence.
        bool isErrorF_ = false;
        DebugGUI2("\nError_Confrimation::IN::REMAIN::"   + remain_, true);

        if(!remain_)
        {
            DebugGUI2("!remain_::", true);
            BattleData.ConnectErrorData connectErrorData_ = GetConnectErrorData();

            bool isEnemyRemainF_ = connectErrorData_.GetIsEnemyRemainF();
            if(!isEnemyRemainF_)
            {
                DebugGUI2("!isEnemyRemainF_::", true);
                BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                rpc_.SetRpcName("ErrorStartDropRPC");
                photonControl.StartRpc(rpc_);
            }
        }
        else if(remain_)
        {
            DebugGUI2("remain_::", true);
            BattleData.ConnectErrorData connectErrorData_ = GetConnectErrorData();

            bool isEnemyDropF_ = connectErrorData_.GetIsEnemyDropF();
            if(!isEnemyDropF_)
            {
                DebugGUI2("isEnemyDropF_::", true);
                BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                rpc_.SetRpcName("ErrorStartRemainRPC");
                photonControl.StartRpc(rpc_);
            }
        }
        DebugGUI2("\nMainConnect::" + GetMainConnectState() + "_Connect::" + GetConnectState(), true);
        DebugGUI2("\nPHASE::" + phaseWait + "_CONNECT::" + connectWait + "_RPC::" + rpcWait + "_TURN::" + turnChangeWait, true);
        // Each step runs only while the state still equals the one on entry. If a step changes it,
        // through CofrimationError or otherwise, every later step is skipped and GAME_RESTART is
        // not set. Synchro_Confrimation runs between the other steps so that both clients pass
        // each step together.
        yield return StartCoroutine(Photon_MasterChange  (remain_));
        if(connect_  == GetErrorConnectState())
        {
            yield return StartCoroutine(Synchro_Confrimation (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Rpc_Confrimation     (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Synchro_Confrimation (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Data_Confrimation    (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Synchro_Confrimation (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
            // GetTurnMID is asked about the turn member id the peer reported, and the negated
            // answer is passed on as isTurnMid_. The value is read again before Last_Confrimation,
            // because the steps in between may update the error data.
            isErrorF_ = GetTurnMID(errorData_.GetEnemyTurnMid(), false, false);
            yield return StartCoroutine(Connect_Confrimation (remain_, !isErrorF_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Synchro_Confrimation (remain_));
        }
        if(connect_ == GetErrorConnectState())
        {
            BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
            isErrorF_ = GetTurnMID(errorData_.GetEnemyTurnMid(), false, false);
            yield return StartCoroutine(Last_Confrimation    (remain_, !isErrorF_));
        }
        if(connect_ == GetErrorConnectState())
        {
            yield return StartCoroutine(Synchro_Confrimation (remain_));
        }
        // A one-second pause comes before the restart. If the state changes during that second,
        // Error_Connect sees the new state instead of GAME_RESTART.
        yield return new WaitForSeconds(1.0f);
        if(connect_ == GetErrorConnectState())
        {
            SetErrorConnectState(ERROR_CONNECT.GAME_RESTART);
        }
        yield break;
    }
    IEnumerator Synchro_Confrimation(bool remain_)
    {
        // This works as a barrier between the two clients. The 1P client sends ErrorRPC with the
        // value of GetNowMID first. The other client waits for it and answers with its own, and
        // each side leaves once it has received the peer's message. The wait flag is reset to WAIT
        // before sending, so an earlier RECIVE cannot end this round at once.
        ERROR_CONNECT connect_  = GetErrorConnectState();
        bool isPlayer_1p_       = GetUser_1P(-1);
        float startTime_        = Time.realtimeSinceStartup;

        SetErrorWait(SYNCHRO_STATE.WAIT, string.Empty);

        DebugGUI2("\nSynchro_Confrimation::IN::", true);
        if(isPlayer_1p_)
        {
            DebugGUI2("isPlayer_1p_::", true);
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("ErrorRPC");
            rpc_.SetTurnMID(GetGameData().GetNowMID());
            photonControl.StartRpc(rpc_);
        }
        while(true)
        {
            // The received flag is sampled before CofrimationError runs. A state change still
            // takes priority and closes the round with END.
            bool isEndF_ = GetErrorWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if(connect_ != GetErrorConnectState())
            {
                SetErrorWait(SYNCHRO_STATE.END, string.Empty);
                break;
            }
            if(isEndF_)
            {
                DebugGUI2("isEndF_::", true);
                if(!isPlayer_1p_)
                {
                    DebugGUI2("!isPlayer_1p_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("ErrorRPC");
                    rpc_.SetTurnMID(GetGameData().GetNowMID());
                    photonControl.StartRpc(rpc_);
                }

                SetErrorWait(SYNCHRO_STATE.END, string.Empty);
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Photon_MasterChange(bool remain_)
    {
        ERROR_CONNECT connect_  = GetErrorConnectState();
        bool isPlayer_1p_       = GetUser_1P(-1);
        float startTime_        = Time.realtimeSinceStartup;

        // This is the same barrier as Synchro_Confrimation, but it uses the separate confirmation
        // wait flag. The 1P client also calls photonControl.Photon_Master before sending
        // PhotonConfrimationRPC, so that call happens before the peer is asked to confirm.
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Photon_MasterChange_Start::");

        DebugGUI2("\nPhoton_MasterChange::IN::", true);
        if(isPlayer_1p_)
        {
            DebugGUI2("isPlayer_1p_::", true);
            photonControl.Photon_Master();
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("PhotonConfrimationRPC");
            photonControl.StartRpc(rpc_);
        }
        while(true)
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if(connect_ != GetErrorConnectState())
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Photon_MasterChange_Error::");
                break;
            }
            if(isEndF_)
            {
                DebugGUI2("isEndF_::", true);
                if(!isPlayer_1p_)
                {
                    DebugGUI2("!isPlayer_1p_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("PhotonConfrimationRPC");
                    photonControl.StartRpc(rpc_);
                }
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Photon_MasterChange_OK::");
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator TurnChange_Confrimation(bool remain_, bool isTurnMid_)
    {
        ERROR_CONNECT connect_  = GetErrorConnectState();
        bool isPlayer_1p_       = GetUser_1P(-1);
        float startTime_        = Time.realtimeSinceStartup;

        // The 1P client sends its turn change wait state first, and the other client replies with
        // its own after receiving it. On receipt, the 1P client marks a turn change update only
        // when its own turn change wait is not at RECIVE while the peer reports WAIT. The other
        // client marks the update whenever the peer reports WAIT and then stores the error data
        // back.
        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "TurnChange_Confrimation_START::");
        DebugGUI2("\nTurnChange_Confrimation::IN::", true);
        if(isPlayer_1p_)
        {
            DebugGUI2("isPlayer_1p_::", true);
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("TurnChangeConfrimationRPC");
            rpc_.SetSynchroState((int)turnChangeWait);
            photonControl.StartRpc(rpc_);
        }
        while(true)
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if(connect_ != GetErrorConnectState())
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "TurnChange_Confrimation_Error::");
                break;
            }
            if(isEndF_)
            {
                DebugGUI2("isEndF_::", true);
                if(isPlayer_1p_)
                {
                    BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
                    bool isWait_ = GetTurnChangeWait(SYNCHRO_STATE.RECIVE);
                    bool isEnemyWait_ = ((errorData_.GetTurnChange() == SYNCHRO_STATE.WAIT) ? true : false );
                    if(!isWait_ && isEnemyWait_)
                    {
                        DebugGUI2("isEnemyWait_", true);
                        errorData_.SetTurnChangeUpdateF(true);
                    }
                }
                if(!isPlayer_1p_)
                {
                    DebugGUI2("!isPlayer_1p_::", true);
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("TurnChangeConfrimationRPC");
                    rpc_.SetSynchroState((int)turnChangeWait);
                    photonControl.StartRpc(rpc_);
                    BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
                    bool isEnemyWait_ = ((errorData_.GetTurnChange() == SYNCHRO_STATE.WAIT) ? true : false );
                    if(isEnemyWait_)
                    {
                        DebugGUI2("isEnemyWait_", true);
                        errorData_.SetTurnChangeUpdateF(true);
                    }
                    SetConnectErrorData(errorData_);
                }
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "TurnChange_Confrimation_END::");
                break;
            }
            yield return null;
        }
        yield break;
    }
    IEnumerator Phase_Confrimation(bool remain_, bool isTurnMid_)
    {
        ERROR_CONNECT connect_  = GetErrorConnectState();
        DebugGUI2("\nPhase_Confrimation::IN::", true);
        // Unlike the other handshakes, the first sender here is the client that GetTurnMID reports
        // as holding the turn, not the 1P client.
        bool isTurn_         = GetTurnMID(-1, false, isTurnMid_);
        float startTime_        = Time.realtimeSinceStartup;

        SetErrorConfrimationWait(SYNCHRO_STATE.WAIT, "Phase_Confrimation_Start::");

        if(isTurn_)
        {
            DebugGUI2("isTurn_::", true);
            BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
            rpc_.SetRpcName("PhaseConfrimationRPC");
            rpc_.SetSynchroState((int)phaseWait);
            photonControl.StartRpc(rpc_);
        }

        while(true)
        {
            bool isEndF_ = GetErrorConfrimationWait(SYNCHRO_STATE.RECIVE);
            CofrimationError(remain_, startTime_);
            if(connect_ != GetErrorConnectState())
            {
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Phase_Confrimation_Error::");
                break;
            }
            if(isEndF_)
            {
                DebugGUI2("isEndF_::", true);
                // Both clients mark a phase update when the peer reports WAIT. The turn holder
                // skips this during the MAIN phase, while the other client replies with its own
                // phase wait state before checking.
                if(isTurn_)
                {
                    DebugGUI2("isTurn_", true);

                    BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
                    bool isEnemyWait_ = errorData_.GetPhaseWait() == SYNCHRO_STATE.WAIT;
                    if(isEnemyWait_)
                    {
                        DebugGUI2("isEnemyWait_", true);
                        bool isMainPhase_ = (uiControl.GetNowPhase() == TCGCommon.PHASE.MAIN);
                        if(!isMainPhase_)
                        {
                            DebugGUI2("!isMainPhase_", true);
                            errorData_.SetPhaseUpdateF(true);
                        }
                    }
                    SetConnectErrorData(errorData_);
                }
                else if(!isTurn_)
                {
                    BattleData.SaveRpc rpc_ = new BattleData.SaveRpc();
                    rpc_.SetRpcName("PhaseConfrimationRPC");
                    rpc_.SetSynchroState((int)phaseWait);
                    photonControl.StartRpc(rpc_);
                    DebugGUI2("!isTurn_", true);
                    BattleData.ConnectErrorData errorData_ =  GetConnectErrorData();
                    bool isEnemyWait_ = ((errorData_.GetPhaseWait() == SYNCHRO_STATE.WAIT) ? true : false);
                    if(isEnemyWait_)
                    {
                        DebugGUI2("isEnemyWait_", true);
                        errorData_.SetPhaseUpdateF(true);
                    }
                    SetConnectErrorData(errorData_);
                }
                SetErrorConfrimationWait(SYNCHRO_STATE.END, "Phase_Confrimation::OK::");
                break;
            }
            yield return null;
        }
        yield break;
    }
}
