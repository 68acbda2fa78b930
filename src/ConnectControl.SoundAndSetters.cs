/*
 * Part of ConnectControl that plays battle audio and writes per-match state. Sound assets load in
 * two phases. A SetLoad* method registers a dictionary slot and starts asynchronous AssetBundle or
 * DownLoadManager loads, whose callbacks fill seDic, bgmDic or the voice dictionaries. The
 * matching GetLoad* method then reports what is still missing or collects what arrived, so the Set
 * call must come first. StartSound, StartSe, StartVoice and StartNaviVoice read those dictionaries
 * and hand clips to SoundManager. The setters mostly read a PCDATA or table entry, change it and
 * write it back, so each change goes through SetPcData or an indexer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using static TCGCommon;
using BattleData;

// 各ユーザの情報を管理
public partial class ConnectControl : AppBaseControl
{

    /// <summary>
    /// The wait result comes only from uiControl.GetCorEnd(), so callers polling this method are
    /// waiting on the UI side, not on the command list.
    /// </summary>
    private bool GetCommondWait()
    {
        ConnectControl.COMMOND commond_ = GetCommondList().GetCommond();
        string debugId = GetCommondList().GetUSERID().ToString();
        bool temp = true;

        temp = uiControl.GetCorEnd();

        return temp;
    }

    /// <summary>
    /// Moves both the main and the detailed connect state to GAME_END, clears the give-up flag and
    /// drops every queued ApiData in apiList.
    /// </summary>
    public void GameEnd()
    {
        self.SetGiveUpF(false);
        SetMainConnectState(MAIN_CONNECT.GAME_END);
        SetConnectState(ConnectControl.CONNECT.GAME_END);
        apiList.Clear();
    }
    /// <summary>
    /// Chooses an intro clip (main) and a loop clip (loop) for the given state, then plays them.
    /// Both clips found gives a combo BGM; only one found plays that clip alone; neither found
    /// plays nothing. For SP_ADD and SP_SUB, the starting main value is the card's special BGM from
    /// GetBgm_Special(cdid_). That value is what gets pushed to or removed from the saved-BGM list
    /// before being replaced.
    /// </summary>
    public void StartSound(long cdid_, SOUNDSTATE state_ = SOUNDSTATE.MAIN)
    {
        AudioClip tempBgmAudioClip = null;
        AudioClip tempBgmIntroAudioClip = null;

        SoundConfig.BGM_Type main = GetBgm_Special(cdid_);
        SoundConfig.BGM_Type loop = GetBgm_Special(cdid_, true, true);

        switch (state_)
        {
            // The mulligan phase always uses the fixed BGM_04 intro/loop pair and ignores the
            // card.
            case SOUNDSTATE.MULLIGUN:
                main = SoundConfig.BGM_Type.BGM_04_INTRO;
                loop = SoundConfig.BGM_Type.BGM_04_LOOP;
                break;
            case SOUNDSTATE.MAIN:
                main = gameData.GetMainBgm();
                loop = gameData.GetMainBgm(true);
                break;
            // Adds the card's special BGM to the save list so a later SP_SUB can return to the
            // previous one, then switches to the card's special pair.
            case SOUNDSTATE.SP_ADD:

                if (main != SoundConfig.BGM_Type.MAX)
                {
                    AddBgmSaveList(main);
                }

                main = GetBgm_Special(cdid_, false, true);
                loop = GetBgm_Special(cdid_, true, true);

                break;
            // Removes this card's special BGM from the save list and resumes whatever
            // GetBgmSaveList now returns.
            case SOUNDSTATE.SP_SUB:

                if (main != SoundConfig.BGM_Type.MAX)
                {
                    DeleteBgmSaveList(main);
                }

                main = GetBgmSaveList();
                loop = main;
                if (main != SoundConfig.BGM_Type.MAX)
                {
                    // The loop entry is found at main's enum value plus 56, so this case depends
                    // on intro and loop entries of BGM_Type keeping that distance.
                    loop = (SoundConfig.BGM_Type)((int)main + 56);
                }

                if (main == SoundConfig.BGM_Type.MAX)
                {
                    // When the save list has nothing left, this restarts with state MAIN, i.e. the
                    // match's main BGM from gameData. This call then carries on with main and loop
                    // both MAX.
                    StartSound(0);
                }

                break;
            // The loop clip is loaded straight into the second slot. main is INTRO_MAX, so if no
            // clip is stored for that key, the else branch plays the win loop on its own.
            case SOUNDSTATE.WIN:
                main = SoundConfig.BGM_Type.INTRO_MAX;
                loop = SoundConfig.BGM_Type.BGM_WIN_LOOP;
                tempBgmIntroAudioClip = GetBgmData(loop);
                break;
            case SOUNDSTATE.LOSE:
                main = SoundConfig.BGM_Type.INTRO_MAX;
                loop = SoundConfig.BGM_Type.BGM_LOSE_LOOP;
                tempBgmIntroAudioClip = GetBgmData(loop);
                break;
            // Like SP_SUB, this drops the card's BGM from the save list, but it resumes nothing.
            // Both keys are set to entries that normally have no clip.
            case SOUNDSTATE.SP_SUB_REP:

                if (main != SoundConfig.BGM_Type.MAX)
                {
                    DeleteBgmSaveList(main);
                }

                main = SoundConfig.BGM_Type.INTRO_MAX;
                loop = SoundConfig.BGM_Type.MAX;


                break;
        }

        if (GetCommondData(ConnectControl.COMMOND.GAME_END))
        {
            if (loop != SoundConfig.BGM_Type.BGM_WIN_LOOP
             || loop != SoundConfig.BGM_Type.BGM_LOSE_LOOP)
            {
                main = SoundConfig.BGM_Type.MAX;
                loop = SoundConfig.BGM_Type.MAX;
            }
        }


        if (tempBgmAudioClip == null)
        {
            tempBgmAudioClip = GetBgmData(main);
        }
        if (tempBgmIntroAudioClip == null)
        {
            tempBgmIntroAudioClip = GetBgmData(loop);
        }

        if (tempBgmAudioClip != null && tempBgmIntroAudioClip != null)
        {
            //ループ対応のクリップ
            AudioClip[] bgmClip_ = {tempBgmAudioClip, tempBgmIntroAudioClip};    //メインBGMのインスタンスを入れる
            // Clip order matters: index 0 is the intro/main clip and index 1 is the loop clip.
            SoundManager.Instance.PlayComboBGM(bgmClip_, -1, 1f, 2f);
        }
        else if (tempBgmAudioClip != null)
        {
            //ループ非対応のBGM
            SoundManager.Instance.PlayBGM(tempBgmAudioClip, -1, 1f, 2f);
        }
        else if (tempBgmIntroAudioClip != null)
        {
            //ループ対応のクリップのPLAY
            SoundManager.Instance.PlayBGM(tempBgmIntroAudioClip, -1, 1f, 2f);
        }
    }
    /// <summary>
    /// When the data's check flag is set, the clip is checkClipVoice, which GetLoadVoice stores
    /// through SetVoiceData with check_ true. Otherwise the clip comes from the card's VOICEDATA by
    /// voice type. The data passed in is returned as received.
    /// </summary>
    public BattleData.VOICECHECKDATA StartVoice(BattleData.VOICECHECKDATA cData_)
    {
        VOICECHECKDATA temp = cData_;
        AudioClip tempVoiceAudioClip = null;
        DownLoadManager.VOICE tempVoiceEnum = DownLoadManager.VOICE.MAX;
        bool tempVoiceS = false;

        if (temp.GetCheck())
        {
            tempVoiceAudioClip = checkClipVoice;
        }
        else
        {
            tempVoiceAudioClip = GetVoiceData(temp.GetCdid()).GetAudioClip(temp.GetVoice());
        }


        if (tempVoiceAudioClip != null)
        {
            SoundManager.Instance.PlayVOICE(tempVoiceAudioClip);
        }
        else
        {
            TCGCommon.BattleDebugLog("StartVoice::NONE::DATA!!");
        }


        return temp;
    }
    public void StartNaviVoice(int num_)
    {
        // The navi voice country comes from the enemy PCDATA's CONTRY_ID. During the tutorial it
        // is forced to LAPIS, so tutorial navi clips must be loaded under that country.
        PCDATA tempPcData = GetPcData(STATUS.ENEMY);
        AudioClip tempAudioClip = null;
        COUNTRY country = (COUNTRY)((int)tempPcData.GetLong(PCDATA.LONG.CONTRY_ID));

        if (isTutorial())
        {
            country = COUNTRY.LAPIS;
        }

        // num_ indexes the clips that SetLoadNaviVoice stored by their load index.
        tempAudioClip = GetVoiceNaviData(country).GetAudioClip(num_);

        if (tempAudioClip != null)
        {
            SoundManager.Instance.PlayNaviVOICE(tempAudioClip, isTutorial());
        }
        else
        {
            TCGCommon.BattleDebugLog("StartNaviVoice::NONE::DATA!!");
        }
    }
    public void StopSound()
    {
        SoundManager.Instance.StopBgm();
    }
    /// <summary>
    /// SE clips loaded into seDic through SetLoadSE take priority. Any SE without a registered slot
    /// falls back to SoundManager's own clip table. GetSeDataF is checked first because GetSeData
    /// uses the dictionary indexer directly.
    /// </summary>
    public void StartSe(SoundConfig.SE_Type se_, bool loop_ = false)
    {
        AudioClip tempSeAudioClip = null;

        if (GetSeDataF(se_))
        {
            tempSeAudioClip = GetSeData(se_);
        }
        else
        {
            tempSeAudioClip = SoundManager.Instance.GetSeClip(se_);
        }


        if (tempSeAudioClip != null)
        {
            SoundManager.Instance.PlaySE(tempSeAudioClip, loop_, 1f);
        }
        else
        {
            TCGCommon.BattleDebugLog("StartSe::NotAudio::NULL");
        }
    }
    /// <summary>
    /// Looping and one-shot SEs are stopped separately; loop_ must match how the SE was started in
    /// StartSe.
    /// </summary>
    public void StopSe(bool loop_ = false)
    {
        if (loop_)
        {
            SoundManager.Instance.StopLoopSe();
        }
        else
        {
            SoundManager.Instance.StopSe();
        }
    }

    /// <summary>
    /// Starts loading SE clips and returns true if at least one load was started. With initF, the
    /// list is a fixed set of 20 common battle SEs. Otherwise it is the TCGCommon.effect_Se entry
    /// for eff_id_, or an empty list when that effect has none, which returns false. Callers then
    /// poll GetLoadSE with the same arguments until it returns false.
    /// </summary>
    public bool SetLoadSE(EFFECT_ID eff_id_ = EFFECT_ID.MAX, bool initF = false)
    {
        bool tempF = false;
        List<SoundConfig.SE_Type> loadList = new List<SoundConfig.SE_Type>();
        if (initF)
        {
            loadList.Add(SoundConfig.SE_Type.OK);
            loadList.Add(SoundConfig.SE_Type.WINDOW_CLOSE);
            loadList.Add(SoundConfig.SE_Type.CARD_TURN);
            loadList.Add(SoundConfig.SE_Type.CARD_TURN_2);
            loadList.Add(SoundConfig.SE_Type.CARD_MOVE);
            loadList.Add(SoundConfig.SE_Type.CARD_SET);
            loadList.Add(SoundConfig.SE_Type.TURN_START);
            loadList.Add(SoundConfig.SE_Type.WIN_R);
            loadList.Add(SoundConfig.SE_Type.LOSE_R);
            loadList.Add(SoundConfig.SE_Type.MEMORY_CHARGE);
            loadList.Add(SoundConfig.SE_Type.TRAP_SET);
            loadList.Add(SoundConfig.SE_Type.COIN_TOSS);
            loadList.Add(SoundConfig.SE_Type.OVER_HEAT_ON);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_A);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_B);
            loadList.Add(SoundConfig.SE_Type.TURN_END);
            loadList.Add(SoundConfig.SE_Type.CARD_SET_2);
            loadList.Add(SoundConfig.SE_Type.HP_0);
            loadList.Add(SoundConfig.SE_Type.SLIDE);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_START);
        } else {
            // Starts as an empty array so an unknown effect id, including the MAX default, loads
            // nothing instead of throwing.
            SoundConfig.SE_Type[] nameList_ = new SoundConfig.SE_Type[0];
            if (TCGCommon.effect_Se.ContainsKey(eff_id_))
                nameList_ = TCGCommon.effect_Se[eff_id_];
            for (int i = 0; i < nameList_.Length; i++)
            {
                loadList.Add(nameList_[i]);
            }
        }

        for (int i = 0; i < loadList.Count; i++)
        {
            SoundConfig.SE_Type seType_ = loadList[i];
            // The slot must be registered before GetSeData, which reads seDic by indexer, and
            // before the callback, because SetSeData only writes keys that already exist.
            AddSeData(seType_);
            AudioClip tempAudioClip = GetSeData(seType_);
            if (tempAudioClip == null)
            {
                tempF = true;
                // seType_ is declared inside the loop, so each callback captures its own SE value.
                // A captured loop index would be shared by every lambda.
                AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(SoundConfig.SE_Dic[seType_], AssetBundleNameConverter.ASSETTYPE.SE), (audioClip) => { SetSeData(seType_, audioClip); });
            }
        }
        loadList.Clear();
        return tempF;
    }
    /// <summary>
    /// Rebuilds exactly the same list as SetLoadSE and returns true while any of those clips is
    /// still null. It starts no loads, so it only reports progress of earlier SetLoadSE calls.
    /// </summary>
    public bool GetLoadSE(EFFECT_ID eff_id_ = EFFECT_ID.MAX, bool initF = false)
    {
        bool tempF = false;
        List<SoundConfig.SE_Type> loadList = new List<SoundConfig.SE_Type>();
        if (initF)
        {
            loadList.Add(SoundConfig.SE_Type.OK);
            loadList.Add(SoundConfig.SE_Type.WINDOW_CLOSE);
            loadList.Add(SoundConfig.SE_Type.CARD_TURN);
            loadList.Add(SoundConfig.SE_Type.CARD_TURN_2);
            loadList.Add(SoundConfig.SE_Type.CARD_MOVE);
            loadList.Add(SoundConfig.SE_Type.CARD_SET);
            loadList.Add(SoundConfig.SE_Type.TURN_START);
            loadList.Add(SoundConfig.SE_Type.WIN_R);
            loadList.Add(SoundConfig.SE_Type.LOSE_R);
            loadList.Add(SoundConfig.SE_Type.MEMORY_CHARGE);
            loadList.Add(SoundConfig.SE_Type.TRAP_SET);
            loadList.Add(SoundConfig.SE_Type.COIN_TOSS);
            loadList.Add(SoundConfig.SE_Type.OVER_HEAT_ON);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_A);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_B);
            loadList.Add(SoundConfig.SE_Type.TURN_END);
            loadList.Add(SoundConfig.SE_Type.CARD_SET_2);
            loadList.Add(SoundConfig.SE_Type.HP_0);
            loadList.Add(SoundConfig.SE_Type.SLIDE);
            loadList.Add(SoundConfig.SE_Type.SOUL_BURST_START);
        } else {
            SoundConfig.SE_Type[] nameList_ = new SoundConfig.SE_Type[0];
            if (TCGCommon.effect_Se.ContainsKey(eff_id_))
                nameList_ = TCGCommon.effect_Se[eff_id_];
            for (int i = 0; i < nameList_.Length; i++)
            {
                loadList.Add(nameList_[i]);
            }
        }

        for (int i = 0; i < loadList.Count; i++)
        {
            SoundConfig.SE_Type seType_ = loadList[i];
            AudioClip tempAudioClip = GetSeData(seType_);
            if (tempAudioClip == null)
            {
                tempF = true;
            }
        }
        loadList.Clear();
        return tempF;
    }
    /// <summary>
    /// Loads BGM clips chosen by addType_. 0 loads only bgmType_. 1 loads the mulligan pair plus
    /// the match's main intro and loop. 2 loads the win loop and 3 the lose loop. Any other value
    /// loads nothing and returns false. Returns true when at least one asynchronous load was
    /// started.
    /// </summary>
    public bool SetLoadBgm(SoundConfig.BGM_Type bgmType_, long cdid_ = 0, int addType_ = 0)
    {
        bool tempF = false;
        List<SoundConfig.BGM_Type> loadList = new List<SoundConfig.BGM_Type>();
        switch (addType_)
        {
            case 0:
                loadList.Add(bgmType_);
                break;
            case 1:
                loadList.Add(SoundConfig.BGM_Type.BGM_04_INTRO);
                loadList.Add(SoundConfig.BGM_Type.BGM_04_LOOP);
                loadList.Add(gameData.GetMainBgm());
                loadList.Add(gameData.GetMainBgm(true));
                break;
            case 2:
                loadList.Add(SoundConfig.BGM_Type.BGM_WIN_LOOP);
                break;
            case 3:
                loadList.Add(SoundConfig.BGM_Type.BGM_LOSE_LOOP);
                break;

        }

        for (int i = 0; i < loadList.Count; i++)
        {
            SoundConfig.BGM_Type bType_ = loadList[i];
            AddBgmData(bType_);
            // Keys that GetBgmDataF still rejects after AddBgmData are skipped, so no load is
            // started for them.
            if (GetBgmDataF(bType_))
            {
                AudioClip tempAudioClip = GetBgmData(bType_);

                if (tempAudioClip == null)
                {
                    tempF = true;
                    // bType_ is a per-iteration local, so each completion callback writes the clip
                    // for its own BGM key.
                    AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(SoundConfig.BGM_Dic[bType_], AssetBundleNameConverter.ASSETTYPE.BGM), (asset) => { SetBgmData(bType_, asset); });
                }
            }
        }
        loadList.Clear();
        return tempF;
    }
    /// <summary>
    /// Reports true while any chosen BGM clip is still null. With addType_ 1 it checks every key
    /// now in bgmDic, not only the four that SetLoadBgm adds. Types 2 and 3 also call
    /// DownLoadManager.SaveAssetData on each poll.
    /// </summary>
    public bool GetLoadBgm(SoundConfig.BGM_Type bgmType_, long cdid_ = 0, int addType_ = 0)
    {
        bool tempF = false;
        List<SoundConfig.BGM_Type> loadList = new List<SoundConfig.BGM_Type>();
        switch (addType_)
        {
            case 0:
                loadList.Add(bgmType_);
                break;
            case 1:
                foreach (SoundConfig.BGM_Type bGM_Type in bgmDic.Keys)
                {
                    loadList.Add(bGM_Type);
                }
                break;

            case 2:
                loadList.Add(SoundConfig.BGM_Type.BGM_WIN_LOOP);
                DownLoadManager.self.SaveAssetData();
                break;
            case 3:
                loadList.Add(SoundConfig.BGM_Type.BGM_LOSE_LOOP);
                DownLoadManager.self.SaveAssetData();
                break;
        }

        for (int i = 0; i < loadList.Count; i++)
        {
            SoundConfig.BGM_Type bType_ = loadList[i];
            if (GetBgmDataF(bType_))
            {
                AudioClip tempAudioClip = GetBgmData(bType_);

                if (tempAudioClip == null)
                {
                    tempF = true;
                }
            }
        }
        loadList.Clear();
        return tempF;
    }
    /// <summary>
    /// Does work only when initF is set. It registers one fixed ATTACK voice resource with
    /// DownLoadManager and starts the navi voice loads. GetLoadVoice collects the result later.
    /// </summary>
    public void SetLoadVoice(long cdid_, bool initF = false)
    {
        if (initF)
        {
            DownLoadManager.self.SetResourceVoice("500069", DownLoadManager.VOICE.ATTACK);
            SetLoadNaviVoice();
        }

    }
    private void SetLoadNaviVoice()
    {
        PCDATA tempPcData = GetPcData(STATUS.ENEMY);
        VOICENAVIDATA tempData = new VOICENAVIDATA();//＝作られていた
        // The country here comes from TCGCommon.connectData, while StartNaviVoice reads the enemy
        // PCDATA. Both must name the same country for playback to find these clips.
        COUNTRY contry_ = (COUNTRY)((int)TCGCommon.connectData.GetCountryID());
        if (contry_ != COUNTRY.NONE)
        {
            // The navi entry must exist before the callbacks run, because SetVoiceNaviData ignores
            // countries that have no entry.
            AddVoiceNaviData(contry_);
            int i_ = 0;
            int plus_ = 0;
            if (isTutorial())
            {
                i_ = 0;
                plus_ = 40;
            }
            // Normally loads indices 0 to 12. In the tutorial plus_ is 40, so 53 clips (0 to 52)
            // are requested.
            for(int i=i_; i<13+plus_; i++ ){
                // index copies i because the for-loop variable is one variable shared by every
                // iteration. Capturing i would give each callback its final value.
                int index = i;
                string assetName = tempData.GetAssetName(contry_, i);
                AssetBundleManager.Instance.LoadAssetAsync<AudioClip>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.NAVI_VOICE), (asset) => { SetVoiceNaviData(contry_, asset, index); });
            }
        }
    }
    /// <summary>
    /// Fetches the resource registered by SetLoadVoice and stores it as checkClipVoice. With check_
    /// true, the cdid and voice type arguments are ignored.
    /// </summary>
    public void GetLoadVoice(long cdid_, bool initF = false)
    {
        if (initF)
        {
            AudioClip tempAudioClip = DownLoadManager.self.GetAudioClip("500069", DownLoadManager.VOICE.ATTACK);
            SetVoiceData(0, tempAudioClip, DownLoadManager.VOICE.SUMMON, true);
            GetLoadNaviVoice();
        }
    }
    public bool GetIsPlaySound()
    {
        bool temp_ = SoundManager.Instance.isPlayingBgm;

        return temp_;
    }
    private void GetLoadNaviVoice()
    {
        PCDATA tempPcData = GetPcData(STATUS.ENEMY);
        VOICENAVIDATA tempData = new VOICENAVIDATA();//＝作られていた
        COUNTRY contry_ = (COUNTRY)((int)TCGCommon.connectData.GetCountryID());
        int i_ = 0;
        int plus_ = 0;
        if (isTutorial())
        {
            i_ = 0;
            plus_ = 40;
        }
        for (int i = i_; i < 13+plus_; i++)
        {
        }
    }

    /// <summary>
    /// Queues a DownLoadManager texture request for every key already in tutorialDic.
    /// GetLoadTutorial later reads each one back.
    /// </summary>
    public void SetLoadTutorial()
    {
        // The keys are copied first, so the loop in GetLoadTutorial can write values into
        // tutorialDic without enumerating the dictionary it is changing.
        List<string> tempList = new List<string>(tutorialDic.Keys);
        for (int i = 0; i < tempList.Count; i++)
        {
            DownLoadManager.self.SetResource(tempList[i], DownLoadManager.ASSETTYPE.TUTORIAL, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
        }
        tempList.Clear();
    }
    public void GetLoadTutorial()
    {
        List<string> tempList = new List<string>(tutorialDic.Keys);
        for (int i = 0; i < tempList.Count; i++)
        {
            Texture tempTexture = DownLoadManager.self.GetTexture(tempList[i], DownLoadManager.ASSETTYPE.TUTORIAL, DownLoadManager.SIZE.MAX, DownLoadManager.PLACE.BATTLE, DownLoadManager.VOICE.MAX);
            SetTutorialData(tempList[i], tempTexture);
        }
        tempList.Clear();
    }

    /// <summary>
    /// With an empty command list the own MID is compared with itself, giving status 0. Otherwise
    /// the result is 0 when the head command's USERID is the own MID and 1 for any other user.
    /// </summary>
    public STATUS GetCommondUser()
    {
        long uMID_ = GetMiD();
        if (GetCommondCount() != 0)
        {
            uMID_ = GetCommondList().GetUSERID();
        }
        return (ConnectControl.STATUS) ((GetMiD() == uMID_) ? 0 : 1);
    }
    /// <summary>
    /// -1 means "use the own MID". The result is true only when that MID equals gameData's
    /// first-player MID.
    /// </summary>
    public bool GetUser_1P(long uMID_ = -1)
    {
        long tempMID_ = uMID_ == -1 ? GetMiD() : uMID_;
        bool rt = false;
        rt = gameData.GetMID01() == tempMID_ ? true : false;
        return rt;
    }


    /// <summary>
    /// Adds or replaces the cardDic entry. GetCardData returns a newly constructed CARDDATA, so
    /// changes to a fetched card only take effect when passed back through here.
    /// </summary>
    public BattleData.CARDDATA SetCardData(long cdid_, BattleData.CARDDATA data_)
    {
        return cardDic[cdid_]=data_;
    }
    /// <summary>
    /// Texture updates apply only to a mid that already has a texDic entry, and a null texture is
    /// ignored, leaving the previous one in place.
    /// </summary>
    public void SetTexData(long mid_, Texture tex_, BattleData.TEXDATA.TEX type_)
    {
        string str_ = mid_.ToString();
        if (GetTexDataF(mid_))
        {
            Texture tempTex_ = tex_;
            if (tempTex_ != null)
            {
                texDic[mid_].SetTexture(type_, tempTex_);
            }
        }
    }
    /// <summary>
    /// Normal voice clips are keyed by the mid that GetVoiceMiD maps from the card id. They are
    /// stored only when that entry exists and the clip is not null. The check path instead always
    /// overwrites checkClipVoice, even with null.
    /// </summary>
    public void SetVoiceData(long cdid_, AudioClip audio_, DownLoadManager.VOICE type_, bool check_ = false)
    {
        if(!check_){
            long tempMid_ = GetVoiceMiD(cdid_);
            if (GetVoiceDataF(cdid_))
            {
                AudioClip tempAudio = audio_;
                if (tempAudio != null)
                {
                    voiceDic[tempMid_].SetAudio(type_, tempAudio);
                }
            }
        }else{
            checkClipVoice = audio_;
        }
    }
    public void SetVoiceNaviData(TCGCommon.COUNTRY country_, AudioClip audio_, int num_)
    {
        if (GetVoiceNaviDataF(country_))
        {
            AudioClip tempAudio = audio_;
            if (tempAudio != null)
            {
                voiceNaviDic[country_].SetAudio(num_, tempAudio);
            }
        }
    }
    /// <summary>
    /// Only slots registered by AddSeData are written, so late callbacks for unregistered SEs are
    /// dropped. A null clip is stored as given, and GetLoadSE keeps reporting it as missing.
    /// </summary>
    public void SetSeData(SoundConfig.SE_Type se_, AudioClip audio_)
    {
        if (GetSeDataF(se_))
        {
            seDic[se_] = audio_;
        }

    }
    /// <summary>
    /// Same rule as SetSeData for bgmDic: a key must already be registered, and null is stored as
    /// given.
    /// </summary>
    public void SetBgmData(SoundConfig.BGM_Type bgm_, AudioClip audio_)
    {
        if (GetBgmDataF(bgm_))
        {
            bgmDic[bgm_] = audio_;
        }
    }
    public void SetTutorialData(string name_, Texture tex_)
    {
        tutorialDic[name_] = tex_;
    }
    /// <summary>
    /// Takes a copy of the received data at index itera_ into saveRecive. It does nothing when the
    /// index is past the end of reciveList or the entry is null.
    /// </summary>
    public void SetSaveRecive(int itera_ = 0)
    {

        if (reciveList.Count > itera_)
        {
            if (reciveList[itera_] != null)
            {
                BattleData.ReciveData data_ = new BattleData.ReciveData(
                    reciveList[itera_].mulligun, reciveList[itera_].reboot,
                    reciveList[itera_].summon, reciveList[itera_].attack, reciveList[itera_].boost,
                    reciveList[itera_].spell, reciveList[itera_].trap, reciveList[itera_].ability);
                saveRecive = data_;
            }
        }
    }
    public void SetSaveApi(int itera_ = 0)
    {

        if (apiList.Count > itera_ && apiList[itera_] != null)
        {
            BattleData.ApiData data_ = GetApiList(0);
            saveApi = data_;
        }
    }

    /// <summary>
    /// Updates the used memory count only for the own player. When cdid_ is non-zero, the card's
    /// current COST replaces cost_. Example: count 3 with cost 2 becomes 5 for MEMORY_ADD, 1 for
    /// MEMORY_SUBTRACT, and 0 for MEMORY_CHARGE, which ignores cost. Other commands write back the
    /// unchanged count.
    /// </summary>
    public void SetUseWasMemory(long userID_, COMMOND cmd_, int cost_, long cdid_ = 0)
    {
        cost_ = cdid_ != 0 ? GetCardData(cdid_).GetNow(STATUS_UPDATE.COST) : cost_;
        if (userID_ == GetMiD())
        {
            STATUS state_ = STATUS.PLAYER;
            PCDATA tempPcData = GetPcData(state_);
            int now_ = tempPcData.GetInt(PCDATA.INTGER.USE_WAS_MEMORY);
            switch (cmd_)
            {
                case COMMOND.MEMORY_ADD:
                    now_ += cost_;
                    break;
                case COMMOND.MEMORY_SUBTRACT:
                    now_ -= cost_;
                    break;
                case COMMOND.MEMORY_CHARGE:
                    now_ = 0;
                    break;
                default:
                    break;
            }
            tempPcData.SetInt(PCDATA.INTGER.USE_WAS_MEMORY, now_);

            SetPcData(state_, tempPcData);
        }
    }
    /// <summary>
    /// state_ is cast directly to STATUS. Adding puts the card id into the list for its card type,
    /// plus SELECT_CARD or NON_SELECT_CARD depending on the SELECT_UI flag at call time. Removing
    /// takes it out of its type list and out of both selection lists, since the flag may have
    /// changed since it was added. Card types outside the four listed only change the selection
    /// lists.
    /// </summary>
    public void SetUseCardState(int state_, long cdid_, bool add_ = true)
    {
        ConnectControl.STATUS temp = (ConnectControl.STATUS)state_;
        PCDATA tempPcData = GetPcData(temp);
        BattleData.CARDDATA tempCardData = GetCardData(cdid_);
        CARDTYPE tempId_ = (CARDTYPE)((int)tempCardData.GetTypeID());
        bool selectF = uiControl.GetUI_F(UIControl.UI_F.SELECT_UI, STATUS.MAX);//自身が選択可能のフラグ
        if (add_)
        {

            switch (tempId_)
            {
                case CARDTYPE.UNIT:
                    tempPcData.SetList(PCDATA.LIST.UNIT, cdid_);
                    break;
                case CARDTYPE.SPELL:
                    tempPcData.SetList(PCDATA.LIST.SPELL, cdid_);
                    break;
                case CARDTYPE.TRAP:
                    tempPcData.SetList(PCDATA.LIST.TRAP, cdid_);
                    break;
                case CARDTYPE.VIRUS:
                    tempPcData.SetList(PCDATA.LIST.VIRUS, cdid_);
                    break;
            }
            if (selectF)
            { 
                tempPcData.SetList(PCDATA.LIST.SELECT_CARD, cdid_);
            }else{
                tempPcData.SetList(PCDATA.LIST.NON_SELECT_CARD, cdid_);
            }

        }
        else
        {

            switch (tempId_)
            {
                case CARDTYPE.UNIT:
                    tempPcData.RemoveList(PCDATA.LIST.UNIT, cdid_);
                    break;
                case CARDTYPE.SPELL:
                    tempPcData.RemoveList(PCDATA.LIST.SPELL, cdid_);
                    break;
                case CARDTYPE.TRAP:
                    tempPcData.RemoveList(PCDATA.LIST.TRAP, cdid_);
                    break;
                case CARDTYPE.VIRUS:
                    tempPcData.RemoveList(PCDATA.LIST.VIRUS, cdid_);
                    break;
            }
            tempPcData.RemoveList(PCDATA.LIST.SELECT_CARD, cdid_);
            tempPcData.RemoveList(PCDATA.LIST.NON_SELECT_CARD, cdid_);

        }

        SetPcData(temp, tempPcData);
    }
    /// <summary>
    /// Records cdid_ as the player's USE_SELECT_CDID and writes the PCDATA back.
    /// </summary>
    public void SetUseSelectState(int state_, long cdid_)
    {
        ConnectControl.STATUS temp = (ConnectControl.STATUS)state_;
        PCDATA tempPcData = GetPcData(temp);
        BattleData.CARDDATA tempCardData = GetCardData(cdid_);
        CARDTYPE tempId_ = (CARDTYPE)((int)tempCardData.GetTypeID());
        tempPcData.SetLong(PCDATA.LONG.USE_SELECT_CDID, cdid_);


        SetPcData(temp, tempPcData);
    }
    /// <summary>
    /// With pon_, specialState is stored as PON_COUNT_USE unchanged. Otherwise OVER_HEAT_USE
    /// follows a small state machine. From SELECT_WAS it accepts USE_WAS, or RESET which stores 0.
    /// From USE_WAS only RESET applies. From any other state the new value is stored as given.
    /// Example: at USE_WAS, a second USE_WAS leaves the value unchanged.
    /// </summary>
    public void SetSpecailState(int state_, int specialState, bool pon_ = false)
    {
        ConnectControl.STATUS temp = (ConnectControl.STATUS)state_;
        PCDATA tempPcData = GetPcData(temp);

        // ポンのフラグ情報を追加
        PCDATA.SPECIALSTATE ponState = (PCDATA.SPECIALSTATE)tempPcData.GetInt(PCDATA.INTGER.PON_COUNT_USE);
        PCDATA.SPECIALSTATE ponState_ = (PCDATA.SPECIALSTATE)specialState;

        // オーバーヒートの情報を記憶
        PCDATA.SPECIALSTATE overHeatState = (PCDATA.SPECIALSTATE)tempPcData.GetInt(PCDATA.INTGER.OVER_HEAT_USE);
        PCDATA.SPECIALSTATE overHeatState_ = (PCDATA.SPECIALSTATE)specialState;
        if (pon_)
        {
            tempPcData.SetInt(PCDATA.INTGER.PON_COUNT_USE, specialState);
        }
        else
        {
            PCDATA.SPECIALSTATE nowState = (PCDATA.SPECIALSTATE)tempPcData.GetInt(PCDATA.INTGER.OVER_HEAT_USE);
            switch (nowState)
            {
                case PCDATA.SPECIALSTATE.SELECT_WAS:
                    switch ((PCDATA.SPECIALSTATE)specialState)
                    {
                        case PCDATA.SPECIALSTATE.USE_WAS:
                            // オーバーヒートの情報を記憶
                            tempPcData.SetInt(PCDATA.INTGER.OVER_HEAT_USE, specialState);
                            break;
                        case PCDATA.SPECIALSTATE.RESET:
                            // オーバーヒートの情報を記憶
                            tempPcData.SetInt(PCDATA.INTGER.OVER_HEAT_USE, 0);
                            break;
                    }
                    break;
                case PCDATA.SPECIALSTATE.USE_WAS:
                    PCDATA.SPECIALSTATE nextState = (PCDATA.SPECIALSTATE)specialState;
                    switch (nextState)
                    {
                        case PCDATA.SPECIALSTATE.RESET:
                            // オーバーヒートの情報を記憶
                            tempPcData.SetInt(PCDATA.INTGER.OVER_HEAT_USE, 0);
                            break;
                    }
                    break;
                default:
                    // オーバーヒートの情報を記憶
                    tempPcData.SetInt(PCDATA.INTGER.OVER_HEAT_USE, specialState);
                    break;
            }

        }

        SetPcData(temp, tempPcData);
    }
    public void SetBaseTime()
    {
        // When uiControl.ConnectRpc() returns 2 or 3, the base time is Photon's network time. Any
        // other value uses the local realtimeSinceStartup, and the two clocks are not comparable.
        bool connect_ = uiControl.ConnectRpc() == 2 || uiControl.ConnectRpc() == 3;
        double time_ = connect_ ? PhotonNetwork.time : Time.realtimeSinceStartup;
        gameData.SetBaseTime(time_);
    }
    /// <summary>
    /// pcData holds two entries told apart by MID. PLAYER replaces the first entry whose MID is the
    /// own MID, and ENEMY replaces the first whose MID differs. If no entry matches, or the status
    /// is anything else, nothing is stored.
    /// </summary>
    public void SetPcData(STATUS state_, PCDATA pData_)
    {
        ConnectControl.STATUS temp = state_;
        switch (temp)
        {
            case STATUS.PLAYER:

                long tempMyMid_ = GetMiD();
                for (int i = 0; i < 2; i++)
                {
                    if (pcData[i].GetLong(PCDATA.LONG.MID) == tempMyMid_)
                    {
                        pcData[i] = pData_;
                        break;
                    }
                }
                break;

            case STATUS.ENEMY:

                long tempEnemyMid_ = GetMiD();
                for (int i = 0; i < 2; i++)
                {
                    if (pcData[i].GetLong(PCDATA.LONG.MID) != tempEnemyMid_)
                    {
                        pcData[i] = pData_;
                        break;
                    }
                }
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Reads the four current volumes and saves them all back through SaveSoundVolume. i 0 replaces
    /// all four with the arguments. i 1 divides BGM by 20, so 1.0 becomes 0.05, and i 2 multiplies
    /// it by 20, so 0.05 returns to 1.0. Any other i saves the current values unchanged.
    /// </summary>
    public void SetSoundVol(int i = 0, float bgm_=1f, float se_ = 1f, float voice_ = 1f, float naviVoice_ = 1f)
    {
        float bgm = SoundManager.Instance.bgmVol;
        float se = SoundManager.Instance.seVol;
        float voice = SoundManager.Instance.voiceVol;
        float naviVoice = SoundManager.Instance.naviVol;
        switch (i)
        {
            case 0://Setting
                bgm = bgm_;
                se = se_;
                voice = voice_;
                naviVoice = naviVoice_;
                break;
            case 1://Voulme-
                bgm /= 20;
                break;
            case 2://Voulme+
                bgm *= 20;
                break;
        }
        SoundManager.Instance.SaveSoundVolume(bgm,se,voice,naviVoice);
    }
    /// <summary>
    /// 0 increments the emote count, 1 decrements it and 2 resets it to 0. Other values change
    /// nothing, and the count is not bounded here.
    /// </summary>
    public void SetEmotesCount(int type_)
    {
        int now_ = gameData.GetEmotesCount();
        switch (type_)
        {
            case 0://UP
                gameData.SetEmotesCount(now_ + 1);
                break;
            case 1://DOWN
                gameData.SetEmotesCount(now_ - 1);
                break;
            case 2://RESET
                gameData.SetEmotesCount(0);
                break;

        }
    }

    /// <summary>
    /// Only overwrites text for keywords already in keyWordDic; MAX and unknown keys are ignored,
    /// so the dictionary never grows here.
    /// </summary>
    private void SetKeyWordDic(CARDKEYWORD key_, string str_)
    {
        if (key_ != CARDKEYWORD.MAX && keyWordDic.ContainsKey(key_))
        {
            keyWordDic[key_] = str_;
        }
    }
    /// <summary>
    /// Same rule as SetKeyWordDic for triggerDic: MAX and unregistered triggers are ignored.
    /// </summary>
    private void SetTriggerDic(CARDTRIGGER trigger_, string str_)
    {
        if (trigger_ != CARDTRIGGER.MAX && triggerDic.ContainsKey(trigger_))
        {
            triggerDic[trigger_] = str_;
        }
    }
    public void SetErrorApi(BattleData.ApiData apiData_)
    {
        errorApi = apiData_;
    }


    public BattleData.GAMEDATA GetGameData()
    {
        return gameData;
    }
    public bool GetGameDataInitF()
    {
        return gameData.GetInitF();
    }
    /// <summary>
    /// Returns a new CARDDATA built from the base table entry, or a default CARDDATA when cdid_ is
    /// unknown, so callers never get null.
    /// </summary>
    public BattleData.CARDDATA GetBaseCardData(long cdid_)
    {
        BattleData.CARDDATA tempBaseCardData = new BattleData.CARDDATA();
        if (baseCardDic.ContainsKey(cdid_))
        {
            tempBaseCardData = new BattleData.CARDDATA(baseCardDic[cdid_]);
        }
        return tempBaseCardData;
    }

    /// <summary>
    /// Like GetBaseCardData but reads the live cardDic; changes must be written back with
    /// SetCardData.
    /// </summary>
    public BattleData.CARDDATA GetCardData(long cdid_)
    {
        BattleData.CARDDATA tempCardData = new BattleData.CARDDATA();
        if (cardDic.ContainsKey(cdid_))
        {
            tempCardData = new BattleData.CARDDATA(cardDic[cdid_]);
        }
        return tempCardData;
    }
    /// <summary>
    /// Returns texDic's entry itself, without the copy constructor used for card data, or a new
    /// default TEXDATA when mid_ has no entry.
    /// </summary>
    public BattleData.TEXDATA GetTexData(long mid_)
    {
        BattleData.TEXDATA tempTexData;
        tempTexData = new BattleData.TEXDATA();
        if (texDic.ContainsKey(mid_))
        {
            tempTexData = texDic[mid_];
        }
        return tempTexData;
    }
    /// <summary>
    /// Looks up by the voice mid mapped from the card id, falling back to an empty VOICEDATA whose
    /// clips StartVoice treats as absent.
    /// </summary>
    public BattleData.VOICEDATA GetVoiceData(long cdid_)
    {
        long tempMid_ = GetVoiceMiD(cdid_);
        return voiceDic.ContainsKey(tempMid_) ? voiceDic[tempMid_] : new BattleData.VOICEDATA();
    }
    public BattleData.VOICENAVIDATA GetVoiceNaviData(TCGCommon.COUNTRY country_)
    {
        return GetVoiceNaviDataF(country_) ? voiceNaviDic[country_] : new BattleData.VOICENAVIDATA();
    }
    /// <summary>
    /// Uses the indexer directly, so an SE that was never registered with AddSeData throws. Callers
    /// check GetSeDataF or register the slot first.
    /// </summary>
    public AudioClip GetSeData(SoundConfig.SE_Type se_)
    {
        return seDic[se_];
    }
    /// <summary>
    /// Unlike GetSeData, a missing key returns null. This lets StartSound pass keys with no stored
    /// clip and simply skip playing them.
    /// </summary>
    public AudioClip GetBgmData(SoundConfig.BGM_Type bgm_)
    {
        AudioClip temp = null;
        if(bgmDic.ContainsKey(bgm_)){
            temp = bgmDic[bgm_];
        }
        return temp;
    }
}
