/*
 * Drives the battle screen's phase flow. SwichPhase records the requested phase, derives
 * connection and RPC flags from ConnectRpc, and starts the matching phase coroutine, keeping its
 * handle in phaseCor, or in cor for the end phase. BEGIN is a per-frame state machine that plays
 * the pre-match access and VS presentation, loads the battle map, voice, BGM, SE and start-of-game
 * effects through DownLoadManager, issues the battle init and deck APIs, loads both players'
 * avatar, rank and title textures, and finally hands control to SwichPhase for the mulligan phase.
 * Every load follows the same order: queue assets, call LoadStart, poll GetLoadEnd once per frame,
 * then fetch the results and call ResetDic. DebugSolo runs the same loading sequence straight
 * through, without the network and presentation steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BattleData;
using static SoundConfig;
using static ConnectConfig;

/// <summary>
///-UIの流れ制御
/// </summary>
public partial class UIControl : MonoBehaviour 
{
    /// <summary>
    /// Stores the phase through phase and SetPhaseF before any coroutine is started. endF_ and
    /// nonTitle_ are passed only to Game_End, and every other phase ignores them. A phase with no
    /// case starts nothing and leaves phaseCor as it was.
    /// </summary>
    public void SwichPhase(TCGCommon.PHASE phase_,bool endF_ = false,int nonTitle_ = 0)
    {
        TCGCommon.BattleDebugLog("-----------------------SwichPhase::"+phase_.ToString());
        // フェイズ設定
        phase = phase_;
        SetPhaseF(phase_);
        bool connectF_ = false;
        bool rpcF_ = false;

        // Both flags stay false unless ConnectRpc returns 1, 2 or 3. A result of 1 means connected
        // without RPC synchronisation, while 2 and 3 both turn on connection and RPC, so this
        // method treats those two the same.
        switch (ConnectRpc())
        {
            case 0:
                connectF_ = false;
                rpcF_ = false;
                break;
            case 1:
                connectF_ = true;
                rpcF_ = false;
                break;
            case 2:
                connectF_ = true;
                rpcF_ = true;
                break;
            case 3:
                connectF_ = true;
                rpcF_ = true;
                break;
        }


        // フェイズ起動
        switch(phase_)
        {
            case TCGCommon.PHASE.BEGIN:
                // フェイズ
                phaseCor = StartCoroutine(BEGIN(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.MULLIGUN:
                phaseCor = StartCoroutine(MULLIGUN(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.CHARGE:
                phaseCor = StartCoroutine(CHARGE(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.DRAW:
                phaseCor = StartCoroutine(DRAW(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.REBOOT:
                phaseCor = StartCoroutine(REBOOT(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.MAIN:
                phaseCor = StartCoroutine(MAIN(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.ENEMY:
                phaseCor = StartCoroutine(ENEMY(connectF_,rpcF_));
                break;

            case TCGCommon.PHASE.TUTORIAL_01:
                phaseCor = StartCoroutine(TUTORIAL_01());
                break;

            // TUTORIAL_02 through TUTORIAL_05 all run the TUTORIAL_02 coroutine with the step
            // number 2 to 5 as its argument, while TUTORIAL_01 runs its own coroutine without one.
            case TCGCommon.PHASE.TUTORIAL_02:
                phaseCor = StartCoroutine(TUTORIAL_02(2));
                break;
            case TCGCommon.PHASE.TUTORIAL_03:
                phaseCor = StartCoroutine(TUTORIAL_02(3));
                break;
            case TCGCommon.PHASE.TUTORIAL_04:
                phaseCor = StartCoroutine(TUTORIAL_02(4));
                break;
            case TCGCommon.PHASE.TUTORIAL_05:
                phaseCor = StartCoroutine(TUTORIAL_02(5));
                break;

            case TCGCommon.PHASE.END:
                // The end phase is kept in cor rather than phaseCor, so a phase coroutine that is
                // still running keeps its handle. This is the only case that receives endF_ and
                // nonTitle_.
                cor = StartCoroutine(Game_End(connectF_,rpcF_,endF_,nonTitle_));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs the BEGIN loading sequence in one straight pass: battle map, voice, three BGM sets, SE
    /// and start-of-game effects, each one queued, started, polled every frame, then fetched. It
    /// skips the network waits, the API calls, the avatar, rank and title textures and the VS
    /// presentation, and it clears phaseCor at the end without moving to another phase.
    /// </summary>
    IEnumerator DebugSolo()
    {
        List<TCGCommon.EFFECT_ID> idList_ = new List<TCGCommon.EFFECT_ID>();
        Init();

        PnlTopUI topUI_ = GetPnlTopUI();
        PnlCenterUI centerUI_ = GetPnlCenterUI();
        PnlBottomUI bottomUI_ = GetPnlBottomUI();

        // ユーザー情報反映
        centerUI_.SwitchUI(UI_STATE.INIT);

        //-----------------------------テクスチャ読み込み

        // バトルマップの読み込み
        DownLoadManager.ResetDic();
        // アセット呼び出し
        SwitchUI(UI_STATE.TOP_MASK_START);

        // The map is queued with BATTLEBG_ID.MAX, the same value BEGIN uses. The player and enemy
        // access animations start while the download runs.
        EffectControl.self.SetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);
        DownLoadManager.self.LoadStart();
        SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.PLAYER);
        SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.ENEMY);
        centerUI_.SwitchUI(UI_STATE.CENTER_MASK_START);
        // Polls once per frame until the queued batch reports finished. There is no timeout, so a
        // download that never ends keeps this coroutine waiting.
        while (true)
        {
            bool isF_ = DownLoadManager.self.GetLoadEnd();
            if (isF_ == true)
            {
                break;
            }
            yield return null;
        }
        EffectControl.self.GetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);
        DownLoadManager.ResetDic();

        EffectControl.self.SetCameraBattleMap(TCGCommon.BATTLEBG_ID.MAX, null);
        EffectControl.self.DebugLoad();
        SwitchUI(UI_STATE.TOP_MASK_END);

        // Waits until the top mask flag clears after TOP_MASK_END, so voice loading begins only
        // once the top mask has finished closing.
        while (true)
        {
            bool isF_ = GetUI_F(UI_F.TOP_MASK_UI);
            if (isF_ == false)
            {
                break;
            }
            yield return null;
        }

        // BEGING
        SetDebugName("BEGIN::VOICE::LOADSTART");

        DownLoadManager.ResetDic();
        ConnectControl.self.SetLoadVoice(0, true);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadVoice(0, true);
        DownLoadManager.ResetDic();
        SetDebugName("BEGIN::VOICE::LOADEND");

        SetDebugName("BEGIN::BGM::LOADSTART");
        DownLoadManager.ResetDic();
        // The last argument selects which BGM set is loaded: 1 here, then 2 and 3 below, which the
        // debug names label WIN and LOSE.
        ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
        DownLoadManager.ResetDic();
        SetDebugName("BEGIN::BGM::LOADEND");

        SetDebugName("BEGIN::BGM::UN_LOADSTART::WIN");
        DownLoadManager.ResetDic();
        ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
        DownLoadManager.ResetDic();
        SetDebugName("BEGIN::BGM::UN_LOADEND::WIN");

        SetDebugName("BEGIN::BGM::UN_LOADSTART::LOSE");
        DownLoadManager.ResetDic();
        ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 3);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 3);
        DownLoadManager.ResetDic();
        // Here sound starts in the MULLIGUN state once, after the third BGM set is fetched. BEGIN
        // instead calls StartSound after each of its three BGM fetches.
        ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
        SetDebugName("BEGIN::BGM::UN_LOADEND::LOSE");

        SetDebugName("BEGIN::SE::LOADSTART");
        DownLoadManager.ResetDic();
        ConnectControl.self.SetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        ConnectControl.self.GetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
        DownLoadManager.ResetDic();
        SetDebugName("BEGIN::SE::LOADEND");



        TCGCommon.EFFECT_ID id_ = TCGCommon.EFFECT_ID.ATTACK_NORMAL_001;
        // Each start-of-game effect is queued both as an effect and as its sound effect, and a
        // single LoadStart downloads them together. After the wait, both are fetched for the same
        // ids.
        idList_ = TCGCommon.GetGameStartLoadEffect();
        for (int i = 0; i < idList_.Count; ++i)
        {
            TCGCommon.SetLoadEffect(idList_[i]);
            ConnectControl.self.SetLoadSE(idList_[i]);
        }
        DownLoadManager.self.LoadStart();
        while (true)
        {
            if (DownLoadManager.self.GetLoadEnd() == true)
            {
                break;
            }
            yield return null;
        }
        for (int i = 0; i < idList_.Count; ++i)
        {
            EffectControl.self.GetLoadEffect(idList_[i]);
            ConnectControl.self.GetLoadSE(idList_[i]);
        }

        // Closing the access animations and the centre mask and initialising both frames leaves
        // the board ready, but no further phase is started from here.
        SwitchUI(UI_STATE.ACCESS_OUT, ConnectControl.STATUS.PLAYER);
        SwitchUI(UI_STATE.ACCESS_OUT,ConnectControl.STATUS.ENEMY);
        centerUI_.SwitchUI(UI_STATE.CENTER_MASK_END);
        topUI_.SwitchUI(UI_STATE.BATTLELOG_BUTTON_IN,ConnectControl.STATUS.MAX, Vector3.zero, -1, -1);
        centerUI_.SwitchUI(UI_STATE.FRAME_INIT);
        bottomUI_.SwitchUI(UI_STATE.FRAME_INIT);

        phaseCor = null;

        yield break;
    }


    /// <summary>
    /// Beginフェイズコール
    /// </summary>
    IEnumerator BEGIN(bool connectF_,bool rpcF_)
    {
        // Steps 0 to 15 run as a state machine held in nowCount_, with one pass per frame. initF_
        // becomes true once the current step's one-time setup has run, and the check after the
        // switch clears it whenever nowCount_ changed. Example: step 2 fetches the voice and sets
        // nowCount_ to 3, initF_ is cleared and the loop yields; on the next frame step 3 queues
        // the first BGM set once, then keeps polling.
        int nowCount_ = 0;
        int oldCount_ = 0;
        bool initF_ = false;
        bool endF_ = false;
        List<TCGCommon.EFFECT_ID> idList_ = new List<TCGCommon.EFFECT_ID>();

        // The panels are looked up in step 0 right after Init, and later steps use these cached
        // references.
        PnlTopUI topUI_ = null;
        PnlCenterUI centerUI_ = null;
        PnlBottomUI bottomUI_ = null;
        PnlUnderLineUI underLineUI_ = null;

        // ここの中でBEGIN行いたい処理。接続が行われているかどうかで挙動が変化する。
        // connectF_ = trueは接続中　false未接続
        while (true)
        {
            // This check runs before every step. Once the phase has become END, the state jumps
            // straight to 16, which clears phaseCor and exits without starting the mulligan phase.
            bool error_ = GetNowPhase() != TCGCommon.PHASE.END ? false : true;
            if (error_ == true)
            {
                nowCount_ = 16;
            }

            ConnectControl.self.DebugGUI5("PHASE::BEGIN::"+nowCount_.ToString());
            switch (nowCount_)
            {

            // Step 0 completes in a single frame. It runs Init, caches the panels and, when
            // connected, starts the top mask and both access animations.
            case 0:
                if (initF_ == false)
                {
                    Init();
                    topUI_ = GetPnlTopUI();
                    centerUI_ = GetPnlCenterUI();
                    bottomUI_ = GetPnlBottomUI();
                    underLineUI_ = GetPnlUnderLineUI();
                    initF_ = true;

                }

                // 対戦前の演出場面
                if (connectF_ == true)
                {
                    SwitchUI(UI_STATE.TOP_MASK_START);

                    // アクセス演出
                    SwitchUI(UI_STATE.ACCESS_IN, ConnectControl.STATUS.PLAYER);
                    SwitchUI(UI_STATE.ACCESS_IN,ConnectControl.STATUS.ENEMY);
                }
                nowCount_ = 1;
                break;

            // バトルマップの読み込み
            case 1:
                //=========================================================================
                SetDebugName("BEGIN::BATTLEMAP::LOADSTART");
                // Step 1 queues the battle map on its first frame only and then polls each frame.
                // When connected, it also ends the top mask and shows the VS wait once the map has
                // been placed on the camera.
                if(initF_ == false)
                {
                    DownLoadManager.ResetDic();
                    // アセット呼び出し
                    EffectControl.self.SetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);
                    DownLoadManager.self.LoadStart();

                    initF_ = true;
                }
                bool downloadF_ = DownLoadManager.self.GetLoadEnd();
                if (downloadF_ == true)
                {
                    EffectControl.self.GetLoadBattleMap(TCGCommon.BATTLEBG_ID.MAX);

                    EffectControl.self.SetCameraBattleMap(TCGCommon.BATTLEBG_ID.MAX, null);
                    EffectControl.self.DebugLoad();
                    DownLoadManager.ResetDic();

                    if (connectF_ == true)
                    {
                        SwitchUI(UI_STATE.TOP_MASK_END);
                        // vs表示
                        topUI_.SwitchCor(PnlTopUI.Top_UI.VS_WAIT,default(CARDDATA));
                    }
                    nowCount_ = 2;
                }
                //=============================================================
                break;

            // 各読み込み--------------------------------ここから
            // ボイス
            case 2:
                // Steps 2 to 6 share one shape: queue on the first frame and call LoadStart, then
                // check GetLoadEnd each frame and, once done, fetch, call ResetDic and advance.
                // Unlike DebugSolo, nothing is cleared before queueing, so the previous step's
                // ResetDic is the only clearing between batches.
                SetDebugName("BEGIN::VOICE::LOADSTART");
                if (initF_ == false)
                {
                    ConnectControl.self.SetLoadVoice(0, true);
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    ConnectControl.self.GetLoadVoice(0, true);
                    DownLoadManager.ResetDic();
                    nowCount_ = 3;
                }
                break;

            // BGM
            case 3:
                SetDebugName("BEGIN::BGM::LOADSTART");
                if (initF_ == false)
                {
                    ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 1);
                    // StartSound with MULLIGUN is repeated after each of the three BGM fetches in
                    // steps 3 to 5.
                    ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
                    DownLoadManager.ResetDic();
                    nowCount_ = 4;
                }
                break;

            // BGM　WIN
            case 4:
                SetDebugName("BEGIN::BGM::UN_LOADSTART::WIN");
                if (initF_ == false)
                {
                    ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 2);
                    ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
                    DownLoadManager.ResetDic();
                    nowCount_ = 5;
                }
                break;

            // BGM　LOSE
            case 5:
                SetDebugName("BEGIN::BGM::UN_LOADSTART::LOSE");
                if (initF_ == false)
                {
                    ConnectControl.self.SetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 3);
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    ConnectControl.self.GetLoadBgm(SoundConfig.BGM_Type.MAX, 0, 3);
                    ConnectControl.self.StartSound(0, ConnectControl.SOUNDSTATE.MULLIGUN);
                    DownLoadManager.ResetDic();
                    nowCount_ = 6;
                }
                break;

            // SE
            case 6:
                SetDebugName("BEGIN::SE::LOADSTART");
                if (initF_ == false)
                {
                    // SE
                    ConnectControl.self.SetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    ConnectControl.self.GetLoadSE(TCGCommon.EFFECT_ID.MAX, true);
                    DownLoadManager.ResetDic();
                    nowCount_ = 7;
                }
                break;

            case 7:
                // Step 7 queues every start-of-game effect together with its own sound effect,
                // then fetches both for the same ids. idList_ is declared outside the loop so the
                // ids survive from the queueing frame to the fetch frame.
                if(initF_ == false)
                {
                    // エフェクト
                    idList_ = TCGCommon.GetGameStartLoadEffect();
                    for (int i = 0; i < idList_.Count; ++i)
                    {
                        TCGCommon.SetLoadEffect(idList_[i]);
                        // beginではenemyとplayerが一緒に再生されないので個々にセットします。
                        ConnectControl.self.SetLoadSE(idList_[i]);
                    }
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    for (int i = 0; i < idList_.Count; ++i)
                    {
                        EffectControl.self.GetLoadEffect(idList_[i]);
                        ConnectControl.self.GetLoadSE(idList_[i]);
                    }
                    DownLoadManager.ResetDic();
                    nowCount_ = 8;
                }
                break;
            // 各読み込み--------------------------------ここまで


            // ここでAPI発行と受け取りを行う。
            case 8:
                // With RPC, each frame in this step first runs MainConnectWaitCor for GameStartRPC
                // to completion and then checks GetStartWait(END). The step repeats until that
                // check reports true. Without RPC it advances at once.
                SetDebugName("BEGIN::LOAD::LOADWAIT");
                //-------------------------------------------------------
                // ここでどちらも読み込み終了待ちをしたい
                if(rpcF_ == true)
                {
                    yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("GameStartRPC"));
                }

                bool isFlag_ = ConnectControl.self.GetStartWait(ConnectControl.SYNCHRO_STATE.END);
                if (rpcF_ == true)
                {
                    if (isFlag_ == true)
                    {
                        // ここでEND
                        nowCount_ = 9;
                    }
                }
                else
                {
                    nowCount_ = 9;
                }
                break;

            // API発行
            case 9:
                SetDebugName("BEGIN::STARTAPI");
                if (initF_ == false)
                {

                    // With RPC, only the client for which GetMasterClientMID(-1) is true issues
                    // the init and deck APIs. Without RPC, this client issues them itself. initF_
                    // limits the requests to once per entry into the step.
                    if (rpcF_ == true)
                    {
                        if (ConnectControl.self.GetMasterClientMID(-1))
                        {
                            StartApi(ConnectConfig.ApiType.BATTLE_GET_INIT);
                            StartApi(ConnectConfig.ApiType.BATTLE_GET_DECKS);
                        }
                    }
                    // 単独
                    else
                    {
                        StartApi(ConnectConfig.ApiType.BATTLE_GET_INIT);
                        StartApi(ConnectConfig.ApiType.BATTLE_GET_DECKS);
                    }
                    initF_ = true;
                }
                // 主人格情報が帰ってきた時点で以下処理以下の処理を行いたい
                bool isDataflag_ = ConnectControl.self.GetGameDataInitF();
                // With RPC the step advances once the game data flag and the player's INIT_F are
                // both set. Without RPC it advances once the main, command and own coroutines have
                // all ended.
                bool isUserflag_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER).GetBool(PCDATA.BOOL.INIT_F);
                if (rpcF_ == true)
                {
                    if (isDataflag_ == true && isUserflag_ == true)
                    {
                        nowCount_ = 10;
                    }
                }
                else
                {
                    bool isMainCor_ = ConnectControl.self.GetMainCorEnd();
                    bool isCommondCor_ = ConnectControl.self.GetCommondEnd();
                    bool isCor_ = GetCorEnd();
                    if (isMainCor_ == true && isCommondCor_ == true && isCor_ == true)
                    {
                        nowCount_ = 10;
                    }
                }
                break;

            // 演出終了したらカードをロードして開始
            case 10:
               // Step 10 rebuilds the name arrays every frame from the current player and enemy
               // data, with index 0 for the player and 1 for the enemy. The enemy rank and title
               // are queued only when the enemy's RANK_ID or TITLE value is non-zero, while the
               // player's are always queued.
               PCDATA pData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER);
               PCDATA eData_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);
                string[] avaterName_ = new string[]{pData_.GetString(PCDATA.STRING.AVATER_NAME),eData_.GetString(PCDATA.STRING.AVATER_NAME),};
                string[] rankName_ = new string[]{pData_.GetString(PCDATA.STRING.RANK_NAME),eData_.GetString(PCDATA.STRING.RANK_NAME),};
                string[] titleName_ = new string[] { pData_.GetString(PCDATA.STRING.TITLE_NAME), eData_.GetString(PCDATA.STRING.TITLE_NAME), };

                if(initF_ == false)
                {
                    DownLoadManager.self.SetResource(avaterName_[0], DownLoadManager.ASSETTYPE.AVATAR);
                    DownLoadManager.self.SetResource(avaterName_[1], DownLoadManager.ASSETTYPE.AVATAR);
                    DownLoadManager.self.SetResource(rankName_[0], DownLoadManager.ASSETTYPE.RANK,DownLoadManager.SIZE.M);
                    if(eData_.GetLong(PCDATA.LONG.RANK_ID)!=0)
                    {
                        DownLoadManager.self.SetResource(rankName_[1], DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.M);
                    }
                    DownLoadManager.self.SetResource(titleName_[0], DownLoadManager.ASSETTYPE.DEGREE);
                    if (eData_.GetInt(PCDATA.INTGER.TITLE) != 0)
                    {
                        DownLoadManager.self.SetResource(titleName_[1], DownLoadManager.ASSETTYPE.DEGREE);
                    }
                    DownLoadManager.self.LoadStart();
                    initF_ = true;
                }
                if (DownLoadManager.self.GetLoadEnd() == true)
                {
                    // texName_ lists player/enemy pairs for avatar, rank and title in that order,
                    // so the range of i picks the asset kind and i % 2 picks the owner. Example: i
                    // = 3 falls in the rank range with SIZE.M and is odd, so it goes to the enemy;
                    // i = 4 is a DEGREE texture at SIZE.MAX for the player.
                    string[] texName_ = new string[]{
                        pData_.GetString(PCDATA.STRING.AVATER_NAME),eData_.GetString(PCDATA.STRING.AVATER_NAME),
                        pData_.GetString(PCDATA.STRING.RANK_NAME),eData_.GetString(PCDATA.STRING.RANK_NAME),
                        pData_.GetString(PCDATA.STRING.TITLE_NAME),eData_.GetString(PCDATA.STRING.TITLE_NAME),
                    };
                    for(int i=0;i<texName_.Length;++i)
                    {
                        Texture pTex_ = null;
                        PCDATA.TEXTURE texType_ = PCDATA.TEXTURE.AVATER;
                        DownLoadManager.ASSETTYPE assetType_ = DownLoadManager.ASSETTYPE.AVATAR;
                        DownLoadManager.SIZE assetSize_ = DownLoadManager.SIZE.MAX;

                        if (i < 2)
                        {
                            texType_ = PCDATA.TEXTURE.AVATER;
                            assetType_ = DownLoadManager.ASSETTYPE.AVATAR;
                            assetSize_ = DownLoadManager.SIZE.MAX;
                        }
                        else if (i < 4)
                        {
                            texType_ = PCDATA.TEXTURE.RANK;
                            assetType_ = DownLoadManager.ASSETTYPE.RANK;
                            assetSize_ = DownLoadManager.SIZE.M;
                        }
                        else if (i < 6)
                        {
                            texType_ = PCDATA.TEXTURE.TITLE;
                            assetType_ = DownLoadManager.ASSETTYPE.DEGREE;
                            assetSize_ = DownLoadManager.SIZE.MAX;
                        }

                        pTex_ = DownLoadManager.self.GetTexture(texName_[i], assetType_,assetSize_);
                        if (i % 2 == 0)
                        {
                            pData_.SetTexture(texType_, pTex_);
                        }
                        else
                        {
                            eData_.SetTexture(texType_, pTex_);
                        }

                    }
                    // Both records are stored back with SetPcData after their textures are set,
                    // and before the download dictionary is cleared.
                    ConnectControl.self.SetPcData(ConnectControl.STATUS.PLAYER,pData_);
                    ConnectControl.self.SetPcData(ConnectControl.STATUS.ENEMY, eData_);

                    DownLoadManager.ResetDic();
                    nowCount_ = 11;
                }
                break;
            case 11:
                // Step 11 reads BRAIN_F each frame. When it is set, the step plays BRAIN_UP_IN
                // once and waits for the top panel coroutine; otherwise it moves on in the same
                // frame.
                bool isUpEvent_ = ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER).GetBool(PCDATA.BOOL.BRAIN_F);
                if(initF_ == false)
                {
                    if (isUpEvent_ == true)
                    {
                        topUI_.SwitchCor(PnlTopUI.Top_UI.BRAIN_UP_IN, default(CARDDATA));
                    }
                    initF_ = true;
                }
                if (isUpEvent_ == true)
                {
                    bool Top_End_ = topUI_.GetCorEnd();
                    if (Top_End_ == true)
                    {
                        nowCount_ = 12;
                    }
                }
                else
                {
                    nowCount_ = 12;
                }
                break;
            case 12:
                // Step 12 starts VS_IN and fills the centre panel with user data once. It then
                // waits until the connection's main and command coroutines, this control's own
                // coroutine and the top panel coroutine have all ended.
                if(initF_ == false)
                {
                    topUI_.SwitchCor(PnlTopUI.Top_UI.VS_IN, default(CARDDATA));

                    // ユーザー情報反映
                    centerUI_.SwitchUI(UI_STATE.INIT);
                    initF_ = true;
                }
                // Init終わったら
                bool MainCor_End_ = ConnectControl.self.GetMainCorEnd();
                bool CommondCor_End_ = ConnectControl.self.GetCommondEnd();
                bool Cor_End_ = GetCorEnd();
                bool Top_End_2 = topUI_.GetCorEnd();
                if(MainCor_End_ == true && CommondCor_End_ == true && Cor_End_ == true && Top_End_2 == true)
                {
                    nowCount_ = 13;
                }
                break;
            // カウントダウン表示
            case 13:
                // Step 13 queues VS_OUT and then the coin toss on the top panel, under the centre
                // mask. When the top panel reports done, the mask is lifted, both frames are
                // initialised, the back monitor shows the turn change and the battle order
                // appears.
                if(initF_==false)
                {
                    topUI_.SwitchCor(PnlTopUI.Top_UI.VS_OUT, default(CARDDATA));
                    // 先攻後攻決め
                    topUI_.SwitchCor(PnlTopUI.Top_UI.COINTOSS, default(CARDDATA));

                    centerUI_.SwitchUI(UI_STATE.CENTER_MASK_START);

                    initF_ = true;
                }
                if(topUI_.GetCorEnd() == true)
                {
                    centerUI_.SwitchUI(UI_STATE.CENTER_MASK_END);

                    // センターUIの初期化
                    centerUI_.SwitchUI(UIControl.UI_STATE.FRAME_INIT);

                    // ボットUIの初期化
                    bottomUI_.SwitchUI(UIControl.UI_STATE.FRAME_INIT);

                    // 背面モニター
                    underLineUI_.SwitchUI(UI_STATE.TURN_CHANGE);

                    // 戦闘順表示
                    SwitchUI(UI_STATE.BATTLEORDER_IN);

                    nowCount_ = 14;
                }
                break;

            // Step 14 starts CheckCautionDialog, then waits on PhaseRPC and GetPhaseWait(END) in
            // the same way step 8 waits on GameStartRPC.
            case 14:
                // テキスト表示開始コルーチン
                StartCoroutine(CheckCautionDialog());

                //-------------------------------------------------------
                // ここでどちらも読み込み終了待ちをしたい
                if(rpcF_ == true)
                {
                    yield return StartCoroutine(ConnectControl.self.MainConnectWaitCor("PhaseRPC"));
                }
                bool isFlagR_ = ConnectControl.self.GetPhaseWait(ConnectControl.SYNCHRO_STATE.END);
                if (rpcF_ == true)
                {
                    if (isFlagR_ == true)
                    {
                        // ここでEND
                        nowCount_ = 15;
                    }
                }
                else
                {
                    nowCount_ = 15;
                }
                break;

            // Step 15 sets endF_, so the loop exits after the step-change check without yielding
            // again.
            case 15:
                endF_ = true;
                break;
            // Step 16 is reached only through the END check at the top of the loop. It ends the
            // coroutine without the mulligan hand-off below.
            case 16:

                phaseCor = null;
                yield break;

            default:
                break;

            }

            // Clearing initF_ on every step change is what lets each step's setup block run
            // exactly once. A step that stays the same keeps initF_ true and only polls.
            if(nowCount_ != oldCount_)
            {
                initF_ = false;
                oldCount_ = nowCount_;
            }

            if(endF_ == true)
            {
                break;
            }

            // Yielding here means a newly entered step runs on the next frame at the earliest.
            yield return null;
        }

        // phaseCor must be cleared before SwichPhase runs. SwichPhase stores the mulligan
        // coroutine's handle in phaseCor, and clearing it afterwards would wipe that handle.
        phaseCor = null;

        SwichPhase(TCGCommon.PHASE.MULLIGUN);

        yield break;
    }

}
