/*
 * Answers battle-state questions for ConnectControl and keeps its shared lists and caches up to
 * date. Lookups find player data by comparing stored MIDs with this client's MID, and scan
 * commondList for commands, their users and their target card IDs. Phase time limits are checked
 * against elapsed time that has the paused spans removed. apiList and reciveList are handled as a
 * pair: ErrorApiList moves or inserts entries in both at the same index, and SetReciveData later
 * fills a null reply slot. The Add methods skip keys already present, and the Delete methods
 * remove entries by index, by value or by card ID.
 */
using UnityEngine;
using System;

public partial class ConnectControl : AppBaseControl
{
    //チュートリアルのイメージテクスチャを取得する
    public Texture GetTutorialData(TCGCommon.TUTORIAL_STATE state_)
    {
        // Starts as null so that any state without a known key, or with a key missing from
        // tutorialDic, gives null.
        Texture retData = null;
        string tName = string.Empty;

        // Each listed tutorial state picks one string key into tutorialDic. States not listed here
        // leave tName unchanged.
        switch (state_)
        {
            //リトゥネンハウトの章============================================================//
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_02_DRAW_FIRST______WINDOW_END:
                tName = "111";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_07_DRAW____________WINDOW_END:
                tName = "112";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_10_MAIN_SUMMON_____WINDOW_END:
                tName = "113";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_16_DRAW____________WINDOW_END:
                tName = "114";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_19_OVERHEAT________WINDOW_END:
                tName = "05";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_22_MAIN_SUMMON_____WINDOW_END:
                tName = "06";
                break;
            //人工強化生命体の章============================================================//
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_01_START_______WINDOW_END:
                tName = "121";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_03_COINTOSS____WINDOW_END:
                tName = "131";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_05_DRAW_FIRST__WINDOW_END:
                tName = "141";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_08_DRAW________WINDOW_END:
                tName = "10";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__13_MAIN_SUMMON_WINDOW_END:
                tName = "151";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_16_DRAW________WINDOW_END:
                tName = "12";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_19_SPELL_______WINDOW_END:
                tName = "13";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_20_MAIN_ATTACK_WINDOW_END:
                tName = "14";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__25_MAIN_SUMMON_WINDOW_END:
                tName = "15";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_28_DRAW________WINDOW_END:
                tName = "16";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_30_REBOOT______WINDOW_END:
                tName = "17";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_32_MAIN_ATTACK_WINDOW_END:
                tName = "18";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_33_MAIN_ATTACK_WINDOW_END:
                tName = "19";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__40_SET_TRAP____WINDOW_END:
                tName = "20";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_41_DRAW________WINDOW_END:
                tName = "21";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_43_REBOOT______WINDOW_END:
                tName = "22";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_45_MAIN_ATTACK_WINDOW_END:
                tName = "23";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_46_MAIN_SUMMON_WINDOW_END:
                tName = "24";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_ENEMY__57_MAIN_SUMMON_WINDOW_END:
                tName = "25";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_60_REBOOT______WINDOW_END:
                tName = "26";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_62_BOOST_______WINDOW_END:
                tName = "27";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST___WINDOW_END:
                tName = "28";
                break;
            case TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_69_MAIN_ATTACK_WINDOW_END:
                tName = "29";
                break;
        }

        // Checking ContainsKey before indexing avoids the KeyNotFoundException that a direct
        // lookup of a missing key would throw.
        if (tutorialDic.ContainsKey(tName))
        {
            retData = tutorialDic[tName];
        }

        return retData;
    }

    //プレイヤーデータを取得する
    public BattleData.PCDATA GetPcData(STATUS state)
    {
        // A new PCDATA is the fallback when pcData is null or neither of its two entries meets the
        // condition. Callers therefore always get an object back, never null.
        BattleData.PCDATA pData = new BattleData.PCDATA();

        switch (state)
        {
            case STATUS.PLAYER:
                // PLAYER takes the entry whose MID equals this client's MID. The search assumes
                // pcData holds at least two entries.
                long mid = GetMiD();
                for (int i = 0; i < 2; i++)
                {
                    if(pcData != null)
                    {
                        if (pcData[i].GetLong(BattleData.PCDATA.LONG.MID) == mid)
                        {
                            pData = pcData[i];
                            break;
                        }
                    }
                }
                break;
            case STATUS.ENEMY:
                // ENEMY takes the first of the two entries whose MID differs from this client's
                // MID. If both entries carry this client's MID, the fallback object is returned
                // instead.
                mid = GetMiD();
                for (int i = 0; i < 2; i++)
                {
                    if(pcData != null)
                    {
                        if (pcData[i].GetLong(BattleData.PCDATA.LONG.MID) != mid)
                        {
                            pData = pcData[i];
                            break;
                        }
                    }
                }
                break;
        }

        return pData;
    }

    //手番の相手が自分か調べる//
    public bool GetTurnMID(long mid_ = -1, bool first_ = false, bool error_ = false)
    {
        // Passing -1 for mid_ means this client's own MID. Any other value is compared as given.
        long savemid = (mid_ == -1) ? long.Parse(GetMiD().ToString()) : mid_;
        // A current-turn MID of 0 falls back to savemid, so the method returns true before a turn
        // owner has been set.
        long nowTurnMid = (gameData.GetNowMID() == 0) ? savemid : gameData.GetNowMID();
        // first_ takes priority over error_: when both are true, only the first-player MID is
        // compared.
        if (first_)
        {
            nowTurnMid = gameData.GetFirstMID();
        }
        else if (error_)
        {
            nowTurnMid = gameData.GetErrorMID();
        }
        return (nowTurnMid == savemid);
    }

    //MasterClientが自分か調べる//
    public bool GetMasterClientMID(long mid_ = -1)
    {
        // Same -1 convention as GetTurnMID. The result is true only when the checked MID equals
        // gameData's MID01.
        long savemid = (mid_ == -1) ? GetMiD() : mid_;
        long returnMid = gameData.GetMID01();
        return (returnMid == savemid);
    }

    //コマンドリスト内にある　コマンドを取得する
    public bool GetCommondCardData(long cdid_,COMMOND commond_)
    {
        bool retData = false;
        // Returns true as soon as any entry carrying commond_ lists cdid_ among its target card
        // IDs. Entries with other commands are skipped without reading their targets.
        for (int i = 0; i < GetCommondCount(); i++)
        {
            BattleData.CommondData cmData = GetCommondList(i);
            if (cmData.GetCommond() == commond_)
            {
                long[] cdids = cmData.GetTCDID();//対象のカードのIDを取得
                //対象のCDIDの配列に第一引数のCDIDがあるかを調査する
                for (int l = 0; l < cdids.Length; l++)
                {
                    if (cdids[l] == cdid_)//CDIDにぞんざいするかを調べる
                    {
                        retData = true;
                        break;
                    }
                }
                // Leaves the outer loop once the inner loop has found the card, so later entries
                // are not read.
                if (retData)
                {
                    break;
                }
            }
        }
        return retData;
    }

    //使用者が誰かを含めて、コマンドリスト内にある　コマンドを取得する
    public bool GetCommondUserCardData(COMMOND commond_, STATUS status_ = STATUS.MAX ,bool first_ = false)
    {
        bool retData = false;
        // STATUS.MAX means the command user stored on self is used. A cast value of 0 selects
        // "this client", and any other value selects "the other side".
        int s = (int)((status_ == STATUS.MAX) ? self.GetCommondUser() : status_);
        bool isUser = (s == 0) ? true : false;

        string deBugStr = "GetCommondUserCardData::STATE::" + self.GetCommondUser().ToString() + "\n";
        // With first_ false, startCount 0 makes the loop skip entry 0. With first_ true, -1
        // matches no index, so entry 0 is checked as well.
        int startCount = 0;
        if (first_)
        {
            startCount = -1;
        }
        for (int i = 0; i < GetCommondCount(); i++)
        {
            if(i != startCount)
            {
                BattleData.CommondData commondData = GetCommondList(i);
                deBugStr += "USERID::" + commondData.GetUSERID().ToString() + "\n";
                deBugStr += "COMMOND::" + commondData.GetCommond().ToString() + "\n";
                // In user mode a match needs this client's MID as the entry's USERID. In the
                // opposite mode it needs any other USERID. Both modes also need the same command.
                if (isUser && commondData.GetUSERID() == GetMiD() && commondData.GetCommond() == commond_)
                {
                    retData = true;
                    break;
                }
                if (!isUser && commondData.GetUSERID() != GetMiD() && commondData.GetCommond() == commond_)
                {
                    retData = true;
                    break;
                }
            }
        }
        deBugStr += "GetCommondUserCardData::END";
        // The collected trace is sent to the battle debug log whether or not a match was found.
        TCGCommon.BattleDebugLog(deBugStr);

        return retData;
    }

    //コマンドリスト内にある　コマンドを取得する
    public bool GetCommondData(COMMOND commond_,bool first_ = false)
    {
        bool retData = false;

        string deBugStr = "GetCommondData::STATE::" + self.GetCommondUser().ToString() + "\n";
        // Same skip rule as in GetCommondUserCardData: entry 0 is examined only when first_ is
        // true.
        int startCount = 0;
        if (first_)
        {
            startCount = -1;
        }
        for (int i = 0; i < GetCommondCount(); i++)
        {
            if(i != startCount)
            {
                BattleData.CommondData commondData = GetCommondList(i);
                deBugStr += "USERID::" + commondData.GetUSERID().ToString() + "\n";
                deBugStr += "COMMOND::" + commondData.GetCommond().ToString() + "\n";
                deBugStr+= "LASTF::" + commondData.GetLastF().ToString() + "\n";
                if (commondData.GetCommond() == commond_)
                {
                    retData = true;
                    break;
                }
                // The LastF test comes after the command test. An entry flagged LastF is therefore
                // still matched before the scan stops, and entries after it are never examined.
                if (commondData.GetLastF() == true)//一つ前のリストチェック時に繰り返しを終了する
                {
                    break;
                }
            }
        }
        deBugStr += "GetCommondData::END";
        TCGCommon.BattleDebugLog(deBugStr);

        return retData;
    }
    //自身のMIDを取得する
    public long GetMiD()
    {
        return UserConfig.GetMID();
    }

    public bool GetLimitPhaseF(TCGCommon.PHASE phase_)
    {
        // Elapsed phase time comes from GetTimeSubstract, so any span spent with the timer stopped
        // does not count toward the limit.
        double nowTime = GetTimeSubstract();
        double limitTime = GetLimitTime(phase_);

        bool retData = false;
        // Tutorial game types never time out. Every other type times out once elapsed time is
        // strictly greater than the limit. For example, a limit of 80 with 80.5 elapsed gives
        // true.
        switch (GetGameType(false))
        {
            case TCGCommon.GAMETYPE.TUTORIAL_01:
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
                break;
            default:
                if(limitTime < nowTime)
                {
                    retData = true;
                }
                break;
        }

        return retData;
    }

    //状態別時間制限取得関数
    public double GetLimitTime(TCGCommon.PHASE phase_)
    {
        // Both time sources in GetTimeSubstract count in seconds, so these limits are in seconds
        // too. The game type here comes from TCGCommon.connectData, not from GetGameType.
        double returnTime = 0f;

        switch (phase_)
        {
            case TCGCommon.PHASE.MAIN:
                // For MAIN, the four networked match types get 80 in every build. All other types
                // get 100 in a debug build and 300 otherwise.
                if (Debug.isDebugBuild)
                {
                    switch (TCGCommon.connectData.GetGame_Id(false))
                    {
                        case TCGCommon.GAMETYPE.CASUAL:
                        case TCGCommon.GAMETYPE.RANK:
                        case TCGCommon.GAMETYPE.ARENA:
                        case TCGCommon.GAMETYPE.ROOM_MATCHING:
                            returnTime = 80;
                            break;
                        default:
                            returnTime = 100;
                            break;
                    }                    
                }
                else
                {
                    switch (TCGCommon.connectData.GetGame_Id(false))
                    {
                        case TCGCommon.GAMETYPE.CASUAL:
                        case TCGCommon.GAMETYPE.RANK:
                        case TCGCommon.GAMETYPE.ARENA:
                        case TCGCommon.GAMETYPE.ROOM_MATCHING:
                            returnTime = 80;
                            break;
                        default:
                            returnTime = 300;
                            break;
                    }
                    
                }
                break;
            // REBOOT and MULLIGUN use the same split: 30 for the four networked match types and 60
            // for all others.
            case TCGCommon.PHASE.REBOOT:
                switch (TCGCommon.connectData.GetGame_Id(false))
                {
                    case TCGCommon.GAMETYPE.CASUAL:
                    case TCGCommon.GAMETYPE.RANK:
                    case TCGCommon.GAMETYPE.ARENA:
                    case TCGCommon.GAMETYPE.ROOM_MATCHING:
                        returnTime = 30;
                        break;
                    default:
                        returnTime = 60;
                        break;
                }
                break;
            case TCGCommon.PHASE.MULLIGUN:
                switch (TCGCommon.connectData.GetGame_Id(false))
                {
                    case TCGCommon.GAMETYPE.CASUAL:
                    case TCGCommon.GAMETYPE.RANK:
                    case TCGCommon.GAMETYPE.ARENA:
                    case TCGCommon.GAMETYPE.ROOM_MATCHING:
                        returnTime = 30;
                        break;
                    default:
                        returnTime = 60;
                        break;
                }
                break;
            default:

                // Any other phase, including tutorial phases, gets 300.
                returnTime = 300;
                break;
        }

        return returnTime;
    }

    /// <summary>
    /// タイムスケールを止めた場合の時間減少分
    /// photon網では、networkロジックタイム/ローカルでは、Time.SinceStartup
    /// </summary>
    public double GetTimeSubstract()
    {
        // ConnectRpc values 2 and 3 select Photon's shared network clock. Any other value uses the
        // local realtime clock, which keeps running while Time.timeScale is 0.
        bool connectStream = (uiControl.ConnectRpc() == 2 || uiControl.ConnectRpc() == 3);//photon網かをチェック

        double nowTime = (connectStream) ? PhotonNetwork.time : Time.realtimeSinceStartup;//ストリームによって時間の取得サーバーを変更する
        double subtractTime = 0;//非稼働分を入れるための変数
        //タイムスケールを停止する条件化を挿入
        if (gameData.GetStopTimeF())
        {
            // A stop time of 0 means "not stopped yet". The first call while stopped records the
            // current time, and later calls measure the paused span from it.
            if (gameData.GetStopTime() == 0)
            {
                gameData.SetStopTime(nowTime);//最初に停止した場合は現在の時間をストップタイムに入とする
            }
            else//既にストップタイム入っている場合は、減算分を割り出す
            {
                subtractTime = nowTime - gameData.GetStopTime();
            }
        }
        else//タイムスケールが動いていて、ストップタイムに値がある場合
        {
            // On the first call after the timer resumes, the whole paused span is moved into the
            // base time and the stop time is reset to 0. The span is then no longer subtracted
            // separately.
            if (gameData.GetStopTime() != 0)
            {
                subtractTime = nowTime - gameData.GetStopTime();
                gameData.SetBaseTime(gameData.GetBaseTime() + subtractTime);//ゲームの開始時間に非稼働時間分を足す
                subtractTime = 0;
                gameData.SetStopTime(subtractTime);//ストップタイムの時間をリセットする
            }
        }
        // Example: base 100, stopped at 150, now 170 while still stopped gives 170 - (100 + 20) =
        // 50. After resuming at 180, the base becomes 130 and the result is 180 - 130 = 50, so the
        // paused time is excluded in both cases.
        nowTime -= (gameData.GetBaseTime() + subtractTime);//ゲーム開始からの時間から非稼働分を差し引いて、時間を割り出す
        // Clamped at 0 so a base time later than the clock never yields negative elapsed time. The
        // value passes through float for Mathf.Max.
        nowTime = Mathf.Max(0f, (float)nowTime);//時間のマイナス化の防止
        return nowTime;
    }

    //コマンドリストの現在のデータを返す
    public COMMOND GetCommondType()
    {
        // Only the head of the command list is read. COMMOND.MAX is returned when
        // GetCommondList(0) gives null.
        BattleData.CommondData cData = GetCommondList(0);
        COMMOND retData = COMMOND.MAX;

        if (cData != null)
        {
            retData = cData.GetCommond();
        }
        return retData;
    }

    //ゲームタイプがルーム対戦タイプかを調べる関数
    public bool GetConnectGameTypeF()
    {
        bool retData = false;
        TCGCommon.GAMETYPE gameType = GetGameType(false);
        // Networked match types and their debug variants give true. Practice, tutorial and solo
        // types, and any type not listed, give false.
        switch (gameType)
        {
            case TCGCommon.GAMETYPE.CASUAL:
            case TCGCommon.GAMETYPE.RANK:
            case TCGCommon.GAMETYPE.ARENA:
            case TCGCommon.GAMETYPE.ROOM_MATCHING:
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_CASUAL:
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RANK:
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_ARENA:
                retData = true;
                break;
            case TCGCommon.GAMETYPE.PRACTICE:
            case TCGCommon.GAMETYPE.TUTORIAL_01:
            case TCGCommon.GAMETYPE.TUTORIAL_02:
            case TCGCommon.GAMETYPE.TUTORIAL_03:
            case TCGCommon.GAMETYPE.TUTORIAL_04:
            case TCGCommon.GAMETYPE.TUTORIAL_05:
            case TCGCommon.GAMETYPE.DEBUG_SOLO:
            case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
            case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
                retData = false;
                break;
        }
        return retData;
    }

    //エモートの使用回数が3回未満か
    public bool GetEmotesCountF()
    {
        bool retData = false;
        // True while fewer than 3 emotes have been used. For example, a count of 2 allows one more
        // and a count of 3 blocks.
        if (gameData.GetEmotesCount() < 3)
        {
            retData = true;
        }

        return retData;
    }



    public string GetKeyString(TCGCommon.CARDKEYWORD key_)
    {
        // Missing keywords and triggers give string.Empty rather than throwing.
        string retData = string.Empty;
        if (keyWordDic.ContainsKey(key_))
        {
            retData = keyWordDic[key_];
        }
        return retData;
    }
    public string GetTriggerString(TCGCommon.CARDTRIGGER trigger_)
    {
        string retData = string.Empty;
        if (triggerDic.ContainsKey(trigger_))
        {
            retData = triggerDic[trigger_];
        }
        return retData;
    }

    //SB使用可能か
    public int GetSoulBurstUse(STATUS status_)
    {
        int retData = 0;

        // In the TUTORIAL_01 and TUTORIAL_05 phases the answer depends only on whether the
        // scripted soul-burst step is currently selectable: 100 if it is, 101 if not. The checks
        // below are skipped.
        if (uiControl.GetNowPhase() == TCGCommon.PHASE.TUTORIAL_01
            || uiControl.GetNowPhase() == TCGCommon.PHASE.TUTORIAL_05)
        {
            if (TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_64_SOULBURST)
                || TutorialSelectOK(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_65_SOULBURST))
            {
                retData = 100; 
            }
            else
            {
                retData = 101;
            }
            return retData;
        }
        //ゲーム状態がメインでない場合
        if (uiControl.GetNowPhase() != TCGCommon.PHASE.MAIN)
        {
            retData = 1;
            return retData;
        }
        //エラー状態の場合
        if (self.GetErrorTypeF(0))
        {
            retData = 5;
            return retData;
        }
        //何かしらの選択画面を表示時
        if (uiControl.GetUI_F(UIControl.UI_F.SELECT_UI))
        {
            retData = 6;
            return retData;
        }
        BattleData.PCDATA pcData = self.GetPcData(status_);
        // Despite the names, nowMID holds the PON_COUNT count and nowUseMID holds the
        // PON_COUNT_USE value, which is read as a SPECIALSTATE.
        int nowMID = pcData.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);//現在のポン出し回数を格納
        int nowUseMID = pcData.GetInt(BattleData.PCDATA.INTGER.PON_COUNT_USE);//ポン出しの使用回数

        //ポン出しの初期化
        switch ((BattleData.PCDATA.SPECIALSTATE)nowUseMID)
        {
            // A player still in NONE with a positive PON_COUNT has its special state set through
            // SetSpecailState before the checks below.
            case BattleData.PCDATA.SPECIALSTATE.NONE:
                if (nowMID > 0)
                {
                    self.SetSpecailState((int)status_, 2, true);
                }
                break;
            case BattleData.PCDATA.SPECIALSTATE.USE_WAS:
            case BattleData.PCDATA.SPECIALSTATE.USE_OK:
            case BattleData.PCDATA.SPECIALSTATE.SELECT_PUSH:
            case BattleData.PCDATA.SPECIALSTATE.SELECT_WAS:
                break;
        }

        //ソウルバースト状態で使用不可
        pcData = self.GetPcData(status_);
        nowUseMID = pcData.GetInt(BattleData.PCDATA.INTGER.PON_COUNT_USE);
        // Remaining codes: 2 for USE_WAS, 3 while SOUL_F is set, and 4 for NONE. Any other state
        // returns 0.
        if (nowUseMID == (int)BattleData.PCDATA.SPECIALSTATE.USE_WAS)
        {
            retData = 2;
            return retData;
        }
        //ソウルバースト状態かどうか
        else if (pcData.GetBool(BattleData.PCDATA.BOOL.SOUL_F))
        {
            retData = 3;
            return retData;
        }
        //ポンだし回数がない
        else if (nowUseMID == (int)BattleData.PCDATA.SPECIALSTATE.NONE)
        {
            retData = 4;
            return retData;
        }

        return retData;
    }

    //コマンドリストを追加する
    public void AddCommondList(BattleData.CommondData commondData_)
    {
        commondList.Add(commondData_);//List末尾に追加
    }
    //動作リストを追加する
    public void AddApiList(BattleData.ApiData apiData_, int insert_ = -1)
    {
        // insert_ of -1 appends. An index below Count inserts there and shifts later entries back.
        // An index at or past Count also appends: with Count 2, insert_ 5 places the entry at
        // index 2.
        if(insert_ == -1)//引数無し
        {
            apiList.Add(apiData_);//List末尾に追加
        }
        else
        {
            if(apiList.Count > insert_)
            {
                apiList.Insert(insert_, apiData_);//Listの任意の位置に挿入
            }
            else
            {
                apiList.Add(apiData_);//List末尾に追加
            }
        }
    }
    //動作レスポンスを追加する
    public void AddReciveList(BattleData.ReciveData reData, ConnectConfig.ApiType api_, int insert_ = -1)
    {
        // Uses the same index rules as AddApiList, so both lists stay aligned when given matching
        // positions. A null reData is stored as an empty reply slot, which SetReciveData fills
        // later.
        if(insert_ == -1)//引数無し
        {
            reciveList.Add(reData);//List末尾に追加
        }
        else
        {
            if(reciveList.Count > insert_)
            {
                reciveList.Insert(insert_, reData);//Listの任意の位置に挿入
            }
            else
            {
                reciveList.Add(reData);//List末尾に追加
            }
        }
    }
    //カードデータを追加する
    public void AddCardData(long cdid_, BattleData.CARDDATA cData_)
    {
        // Nothing is stored if the CDID is already known. Otherwise the same CARDDATA object goes
        // into both cardDic and baseCardDic.
        if(!GetCardDataF(cdid_))
        {
            cardDic.Add(cdid_, cData_);//辞書型に追加
            baseCardDic.Add(cdid_, cData_);//検索用辞書型に追加
        }
    }
    //テクスチャデータを追加する
    public void AddTexData(long mid_)
    {
        // Stores a TEXDATA built on five empty texture slots. The slots are created even when the
        // MID is already present, in which case they are discarded.
        Texture[] texs_ = new Texture[5];
        BattleData.TEXDATA _txData = new BattleData.TEXDATA(texs_);
        if (!GetTexDataF(mid_))
        {
            texDic.Add(mid_, _txData);//辞書型に追加
        }
    }
    //ボイスデータを追加する
    public void AddVoiceData(long cdid_)
    {
        AudioClip[] audios_ = new AudioClip[7];
        BattleData.VOICEDATA _voData = new BattleData.VOICEDATA(audios_);
        // The presence check uses the card ID, but the entry is stored under the MID that
        // GetVoiceMiD derives from it. The seven audio slots start empty.
        long mid_ = GetVoiceMiD(cdid_);
        if (!GetVoiceDataF(cdid_))
        {
            voiceDic.Add(mid_, _voData);//辞書型に追加
        }
    }

    //Naviボイスデータを追加する
    public void AddVoiceNaviData(TCGCommon.COUNTRY country_)
    {
        int tutoAdd_ = 0;
        if(isTutorial())
        {
            // Tutorials reserve 40 extra clip slots, giving 53 instead of 13.
            tutoAdd_ = (40);
        }
        AudioClip[] audios_ = new AudioClip[13 + tutoAdd_];
        BattleData.VOICENAVIDATA _voData = new BattleData.VOICENAVIDATA(audios_);
        if (!GetVoiceNaviDataF(country_))
        {
            voiceNaviDic.Add(country_, _voData);//辞書型に追加
        }
    }

    //SEデータを追加する
    public void AddSeData(SoundConfig.SE_Type se_)
    {
        if(!GetSeDataF(se_))
        {
            // Stored with a null value as a placeholder; only the key is registered here.
            seDic.Add(se_, null);//辞書型に追加
        }
    }

    //BGMデータを追加する
    public void AddBgmData(SoundConfig.BGM_Type bgm_)
    {
        if(!GetBgmDataF(bgm_))
        {
            // BGM types without an entry in SoundConfig.BGM_Dic are not registered.
            if(SoundConfig.BGM_Dic.ContainsKey(bgm_))
            {
                bgmDic.Add(bgm_, null);//辞書型に追加
            }
        }
    }

    //BGM遷移保存データを追加する。
    public void AddBgmSaveList(SoundConfig.BGM_Type bgm_)
    {
        // Duplicates are allowed. DeleteBgmSaveList removes one occurrence per call.
        bgmSaveList.Add(bgm_);
    }

    //ログリストを追加する
    public void AddLogList(BattleData.LogData logData_)
    {
        // An entry already in the list is ignored, judged by List.Contains.
        if (!logList.Contains(logData_))
        {
            if (logData_.GetACT() == BattleData.LogData.ACT.BATTLE)//バトルの時だけ2行にする
            {
                // A BATTLE entry becomes two fresh copies with battle counts 1 and then 0. Both
                // are inserted at the front, so the count-0 copy ends up first and the count-1
                // copy second. The object passed in is not itself stored.
                for (int i = 0; i < 2; i++)
                {
                    long mid_ = logData_.GetMID();
                    long cdid_ = logData_.GetCDID();
                    long actmid_ = logData_.GetActMid();
                    int i_ = logData_.GetIndent();
                    int act_ = (int)logData_.GetACT();
                    long[] vals_ = logData_.GetValue();
                    logData_ = new BattleData.LogData(mid_, cdid_, actmid_, i_, act_, vals_);//コンストラク時用
                    logData_.SetBattleCount(1 - i);//アクションを行ったMIDと逆のバトルカウンタを挿入
                    logList.Insert(0, logData_);//リストの先頭に挿入
                }
            }
            else
            {
                // Entries are inserted at the front, which keeps the newest log entry at index 0.
                logList.Insert(0, logData_);//リストの先頭に挿入
            }
        }
    }

    //詳細データを追加する
    public void AddDetialData(long cdid_)
    {
        if (!GetDeialF(cdid_))
        {
            // Registers the CDID with a null value. A CDID that is already present is left as it
            // is.
            detialDic.Add(cdid_, null);//辞書型に追加
        }
    }

    //ダメージ情報を変更する
    public void SetSaveDamageList(BattleData.SaveDamageData saveData)
    {
        GetSaveDamageList_Log("SetSaveDamageList::START" + "\n");

        // Appended between two log calls that record the list state before and after the add.
        saveDamageList.Add(saveData);

        GetSaveDamageList_Log("SetSaveDamageList::END" + "\n");

    }

    //コスト情報を変更する
    public void SetSaveCostList(BattleData.SaveCostData saveData)
    {
        GetSaveCostList_Log("SetSaveCostList::START" + "\n");

        saveCostList.Add(saveData);

        GetSaveCostList_Log("SetSaveCostList::END" + "\n");

    }

    //エラー発生時の条件を格納する
    public void ErrorApiList()
    {
        BattleData.ApiData firstApiData = GetApiList(0);
        BattleData.ApiData errorApiData = GetErrorApi();
        bool errorF = false;
        bool nextErrorF = false;
        // Action is taken only when the error API has a nonzero MID that differs from the MID at
        // the head of apiList.
        if (errorApiData.GetMid() != 0 && errorApiData.GetMid() != firstApiData.GetMid())
        {
            errorF = true;
        }
        nextErrorF = true;
        if (errorF && nextErrorF)
        {
            int insert = 0;
            int last_ = 0;
            bool last_F = false;
            // The scan from index 1 sets last_F when some later entry has both the error MID and
            // the error API type.
            for (int i = 1; i < GetApiCount(); i++)
            {
                firstApiData = GetApiList(i);
                if (errorApiData.GetMid() == firstApiData.GetMid())
                {
                    insert = i;
                    if (errorApiData.GetApi() == firstApiData.GetApi())
                    {
                        last_F = true;
                    }
                }
            }
            // If a match exists, the head pair is removed from both lists and re-added at index 1.
            // For example, [A, B] becomes [B, A]. Because Count drops by one first, a two-entry
            // list appends at the end.
            if (last_F)
            {
                BattleData.ApiData _aData = GetApiList(0);
                BattleData.ReciveData _rData = GetReciveList(0);
                DeleteApiList();
                DeleteReciveList();
                AddApiList(_aData, 1);
                AddReciveList(_rData, _aData.GetApi(), 1);
            }
            else
            {
                // Otherwise the error API goes to the front of apiList, paired with a null reply
                // slot at the front of reciveList for SetReciveData to fill.
                BattleData.ApiData _aData = errorApiData;
                BattleData.ReciveData _rData = null;
                AddApiList(_aData, 0);
                AddReciveList(_rData, _aData.GetApi(), 0);
            }
        }
    }

    //コマンドリストを削除する
    public void DeleteCommondList(int itera_ = 0)
    {
        // Removes the head by default. The only check is that the list is not empty.
        if (commondList.Count != 0)
        {
            commondList.RemoveAt(itera_);
        }
    }
    //動作リストを削除する
    public void DeleteApiList(int itera_ = 0)
    {
        // An index at or past Count is ignored instead of throwing.
        if(apiList.Count > itera_)
        {
            apiList.RemoveAt(itera_);
        }
    }
    //レスポンスリストを削除する
    public void DeleteReciveList(int itera_ = 0, bool error_ = false)
    {
        if(reciveList.Count > itera_)
        {
            reciveList.RemoveAt(itera_);
        }
    }

    //遷移前のBGMを削除する
    public void DeleteBgmSaveList(SoundConfig.BGM_Type bgm_)
    {
        int loop_ = bgmSaveList.Count;
        int count_ = -1;
        // The backward scan keeps overwriting count_, so it ends on the lowest matching index.
        // Only the earliest occurrence is removed: [X, Y, X] minus X gives [Y, X].
        for(int i = loop_ -1; i >= 0; i--)
        {
            if(bgmSaveList[i] == bgm_)
            {
                count_ = i;
            }
        }
        if(count_ != -1)
        {
            bgmSaveList.RemoveAt(count_);
        }
    }

    //ダメージ情報データを削除する
    public void DeleteSaveDamageList(BattleData.SaveDamageData saveData_, int type_ = 0)
    {
        GetSaveDamageList_Log("DeleteSaveDamageList::START" + "\n");
        int count = 0;

        switch (type_)
        {
            // type_ selects the removal mode. Values other than 0, 1 and 2 change nothing.
            case 0://全て削除
                saveDamageList.Clear();
                break;

            case 1://特定値から
                // count starts at Count, so if nothing matches both Cdid and ECdid, the RemoveAt
                // guard below skips removal. Otherwise only the first match is removed.
                count = saveDamageList.Count;
                for (int i = 0; i < saveDamageList.Count; i++)
                {
                    if(saveDamageList[i].GetCdid() == saveData_.GetCdid() && saveDamageList[i].GetECdid() == saveData_.GetECdid())
                    {
                        count = i;
                        break;
                    }
                }
                if (saveDamageList.Count > count)
                {
                    saveDamageList.RemoveAt(count);
                }
                break;

            // Removes every entry with the same Cdid, whatever its ECdid. Stepping i back after
            // RemoveAt makes the entry that moved into slot i get checked.
            case 2:
                int foreachCount = 0;
                for (int i = 0; i < saveDamageList.Count; i++)
                {
                    if (saveDamageList[i].GetCdid() == saveData_.GetCdid())
                    {
                        int rCount = i;//減算ごとのカウント
                        if (saveDamageList.Count > rCount)
                        {
                            saveDamageList.RemoveAt(rCount);
                            i--;
                        }
                        foreachCount++;
                    }
                }
                break;
        }

        GetSaveDamageList_Log("DeleteSaveDamageList::END" + "\n");
    }

    //コストデータを削除する
    public void DeleteSaveCostList(BattleData.SaveCostData saveData_, int type_ = 0)
    {
        GetSaveCostList_Log("DeleteSaveCostList::START" + "\n");
        int count = 0;

        switch (type_)
        {
            case 0://全て削除
                saveCostList.Clear();
                break;
            case 1://特定値から
                long cdid_ = saveData_.GetCdid();
                BattleData.CARDDATA cardData = GetCardData(cdid_);
                // A cost entry with CDID 0 takes its card ID from the reply of the head command,
                // for summon, boost, trap and spell APIs. For any other API, cdid_ stays 0.
                if (cdid_ == 0)
                {
                    BattleData.ApiData a = GetCommondList(0).GetApiData();
                    BattleData.ReciveData r = GetCommondList(0).GetReciveData();
                    switch (a.GetApi())
                    {
                        case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:
                            BattleData.ReciveData.SUMMON summon_ = r.summon;
                            cdid_ = summon_.GetCdid();
                            break;
                        case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:
                            BattleData.ReciveData.BOOST boost_ = r.boost;
                            cdid_ = boost_.GetCdid();
                            break;
                        case ConnectConfig.ApiType.BATTLE_SET_TRAP:
                            BattleData.ReciveData.TRAP trap_ = r.trap;
                            cdid_ = trap_.GetCdid();
                            break;
                        case ConnectConfig.ApiType.BATTLE_USE_SPELL:
                            BattleData.ReciveData.SPELL spell_ = r.spell;
                            cdid_ = spell_.GetCdid();
                            break;
                    }
                }
                // A CDID left at 0 (ability, card pick, charge) takes the first entry.
                count = cdid_ == 0 ? 0 : saveCostList.Count;
                for (int i = 0; i < saveCostList.Count; i++)
                {
                    if (saveCostList[i].GetCdid() == cdid_)
                    {
                        count = i;
                        break;
                    }
                }
                // A nonzero CDID with no matching entry leaves count at Count, so nothing is
                // removed.
                if (saveCostList.Count > count)
                {
                    saveCostList.RemoveAt(count);
                }
                break;
        }

        GetSaveCostList_Log("DeleteSaveCostList::END" + "\n");
    }

    //レスポンスのデータを保存する
    public void SetReciveData(BattleData.ReciveData.MULLIGUN mData, BattleData.ReciveData.REBOOT rData,
                              BattleData.ReciveData.SUMMON sData, BattleData.ReciveData.ATTACK aData,
                              BattleData.ReciveData.BOOST bData, BattleData.ReciveData.SPELL spData,
                              BattleData.ReciveData.TRAP tData, BattleData.ReciveData.ABILITY abData)
    {
        // The new reply goes into the first null slot, matching a placeholder added by
        // AddReciveList or ErrorApiList. With no null slot the data is not stored.
        for(int i = 0;i < GetReciveCount(); i++)//空っぽの部分にいれる
        {
            if(reciveList[i] == null)
            {
                reciveList[i] = new BattleData.ReciveData(mData, rData, sData, aData, bData, spData, tData, abData);
                break;
            }
        }

        DebugReciveList();
    }

    //シンクロ情報を更新する
    public void SetSynhroData(BattleData.SynchroData sData_,BattleData.SynchroData.TYPE type_)
    {
        // synchroData index 0 belongs to this client when GetUser_1P(-1) is true, and index 1
        // otherwise. enemy is always the other index.
        bool user_ = GetUser_1P(-1);
        int user = (user_) ? 0 : 1;
        int enemy = (user_) ? 1 : 0;
        switch (type_)
        {
            // NONE, SEND and SEND_AFTER update this client's slot. RECIEVE updates the opponent's
            // slot. RESET passes this client's own slot back into itself along with the type.
            case BattleData.SynchroData.TYPE.NONE:
            case BattleData.SynchroData.TYPE.SEND:
            case BattleData.SynchroData.TYPE.SEND_AFTER:
                synchroData[user].SetSynchroData(sData_, type_);
                break;
            case BattleData.SynchroData.TYPE.RECIEVE:
                synchroData[enemy].SetSynchroData(sData_, type_);
                break;
            case BattleData.SynchroData.TYPE.RESET:
                synchroData[user].SetSynchroData(synchroData[user], type_);
                break;
        }
        // Checked after every type, not only RECIEVE. The enemy-hand UI refresh runs whenever the
        // opponent slot's receive flag is set.
        if (synchroData[enemy].GetReciveF())
        {
            uiControl.SwitchUI(UIControl.UI_STATE.ENEMY_HAND_UPDATE);
        }
    }

    //ゲーム放棄かをセットする
    public void SetGiveUpF(bool giveUpF_)
    {
        gameData.SetGiveF(giveUpF_);
    }

    //ソウル加算をセットする
    public void SetSoulAddF(int soul_Add_)
    {
        // Read-modify-write: the player's PCDATA is fetched, SOUL_ADD is changed, and the record
        // is stored back through SetPcData. This also covers the case where GetPcData returned a
        // new object.
        BattleData.PCDATA pcData = GetPcData(STATUS.PLAYER);
        pcData.SetInt(BattleData.PCDATA.INTGER.SOUL_ADD, soul_Add_);
        SetPcData(STATUS.PLAYER, pcData);
    }

    //ボイス読み込みチェックをセットする
    public void SetCheckVoiceData(BattleData.VOICECHECKDATA voiceData_)
    {
        checkVoiceData = voiceData_;
    }

}
