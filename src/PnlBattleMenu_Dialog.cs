/*
 * Runs the in-battle menu dialog. It shows both players' profile cards, four volume sliders and a
 * give-up button. Init stores the UI controller, fills every widget once through TexInit(true) and
 * then hides the object. SwitchBattleMenu_DialogCor records the requested state in the shared
 * state field and starts the matching in or out coroutine. Each coroutine checks that field every
 * frame, so a later switch ends the running animation. The slider and button handlers pass values
 * and requests to ConnectControl and UIControl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlBattleMenu_Dialog : MonoBehaviour
{
    /// <summary>
    /// Each coroutine compares the state field against these values every frame to decide when to
    /// stop.
    /// </summary>
    public enum BATTLE_MENU_DIALOG_STATE
    {
        DIALOG_IN = 0,
        DIALOG_OUT = 1,

        MAX
    }

    /// <summary>
    /// These values index the sliders array and must match its inspector order, because TexInit
    /// maps each index to its own PlayerPrefs key.
    /// </summary>
    public enum SLIDER
    {
        BGM = 0,
        SE = 1,
        VOICE = 2,
        NAVI_VOICE = 3,

        MAX
    }
    public enum SPRITE
    {
        MAIN_FRAME = 0,
        GIVEUP = 1,

        MAX
    }

    public enum USRELBL
    {
        NAME = 0,
        WIN = 1,
        BP = 2,
        REGAL_RANK = 3,

        MAX
    }

    /// <summary>
    /// These values index both playerSprs and enemySprs. Each array is sized by MAX, so every value
    /// has a slot.
    /// </summary>
    public enum USRESPR
    {
        ICON_FRAME_01 = 0,
        COUNTORY_FRAME = 1,
        WIN_FRAME = 2,
        COUNTORY_ICON = 3,
        ICON_FRAME_02 = 4,
        NAME_LINE = 5,
        TITLE_LINE = 6,
        WIN_LINE = 7,
        REGAL_RANK = 8,

        MAX
    }
    public enum USRETEX
    {
        ICON = 0,
        RANK = 1,
        TITLE = 2,

        MAX
    }

    /// <summary>
    /// Init must set this before TexInit runs, because TexInit reads colours and the current phase
    /// from it.
    /// </summary>
    private UIControl uiControl;
    private PnlTopUI topUI;

    /// <summary>
    /// SwitchBattleMenu_DialogState writes this, and both coroutines read it to cut an animation
    /// short when the opposite state is requested.
    /// </summary>
    [SerializeField]
    private BATTLE_MENU_DIALOG_STATE state;
  
    [SerializeField]
    private UIPanel pnl;

    [SerializeField]
    private GameObject playerObj;

    [SerializeField]
    private GameObject enemyObj;

    /// <summary>
    /// These are the resting local positions of the two profile cards, computed in TexInit(true).
    /// The coroutines slide each card between four times this offset and the resting spot.
    /// </summary>
    private Vector3 playerVec3;
    private Vector3 enemyVec3;

    [SerializeField]
    private UISprite[] playerSprs = new UISprite[(int)USRESPR.MAX];
    [SerializeField]
    private UISprite[] enemySprs = new UISprite[(int)USRESPR.MAX];

    [SerializeField]
    private UITexture[] playerTexs = new UITexture[(int)USRETEX.MAX];
    [SerializeField]
    private UITexture[] enemyTexs = new UITexture[(int)USRETEX.MAX];

    [SerializeField]
    private UILabel[] playerLbls = new UILabel[(int)USRELBL.MAX];
    [SerializeField]
    private UILabel[] enemyLbls = new UILabel[(int)USRELBL.MAX];

    [SerializeField]
    private UISprite[] sprs = new UISprite[(int)SPRITE.MAX];
    [SerializeField]
    private UISlider[] sliders = new UISlider[(int)SLIDER.MAX];
    /// <summary>
    /// Call this before the first open. TexInit(true) fills the widgets while the object is still
    /// active, and only then is the object hidden.
    /// </summary>
    public void Init(UIControl uiControl_, PnlTopUI topUI_)
    {
        uiControl  = uiControl_;
        topUI = topUI_;

        TexInit(true);

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// With f_ true, it rebuilds everything: frame scale, card sprites, textures, labels, alpha and
    /// positions. Both calls pass through the slider, give-up and WIN-frame refresh at the end. The
    /// In coroutine calls it with false to refresh only those parts while the dialog is open.
    /// </summary>
    private void TexInit(bool f_)
    {
        if (f_)
        {
            for (int i = 0; i < (int)SPRITE.MAX; i++)
            {
                UISprite targetSpr = sprs[i];

                switch (i)
                {
                    case (int)SPRITE.MAIN_FRAME:
                        // The main frame's y scale is set to 0 so the In coroutine can grow it
                        // from (1,0,1).
                        targetSpr.transform.localScale = new Vector3(1, 0, 1);
                        break;

                    case (int)SPRITE.GIVEUP:
                        
                        break;
                }
            }

            //0:自分フレーム
            //1:相手フレーム
            for (int player = 0; player < 2; player++)
            {
                // Pass 0 is the local player and pass 1 is the enemy. The status is passed on to
                // the flag lookups below.
                ConnectControl.STATUS status = player == 0 ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                Color aCol = player == 0 ? uiControl.GetColorState(UIControl.COLORSTATE.PLAYER) : uiControl.GetColorState(UIControl.COLORSTATE.ENEMY);
                BattleData.PCDATA pcData = player == 0 ? ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER) : ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

                for (int i = 0; i < (int)USRESPR.MAX;i++)
                {
                    UISprite targetSpr = player == 0 ? playerSprs[i] : enemySprs[i];

                    switch (i)
                    {
                        case (int)USRESPR.ICON_FRAME_01:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.COUNTORY_FRAME:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.WIN_FRAME:
                            break;

                        case (int)USRESPR.COUNTORY_ICON:
                            targetSpr.spriteName = pcData.GetString(BattleData.PCDATA.STRING.COUNTORY_ICON);
                            break;

                        case (int)USRESPR.ICON_FRAME_02:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.NAME_LINE:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.TITLE_LINE:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.WIN_LINE:
                            targetSpr.color = aCol;
                            break;

                        case (int)USRESPR.REGAL_RANK:
                            // The regal rank badge shows only when the REGAL_RANK_F flag is set
                            // for the current game type and this side.
                            targetSpr.gameObject.SetActive(pcData.GetBool(BattleData.PCDATA.BOOL.REGAL_RANK_F, 0, ConnectControl.self.GetGameType(), status));
                            break;
                    }
                }
            }

            //0:自分
            //1:相手
            for (int player = 0; player < 2; player++)
            {
                ConnectControl.STATUS status = player == 0 ? ConnectControl.STATUS.PLAYER : ConnectControl.STATUS.ENEMY;
                BattleData.PCDATA pcData = player == 0 ? ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER) : ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

                for (int i = 0; i < (int)USRETEX.MAX;i++)
                {
                    UITexture targetTex = player == 0 ? playerTexs[i] : enemyTexs[i];

                    switch (i)
                    {
                        //アイコン
                        case (int)USRETEX.ICON:
                            targetTex.mainTexture = pcData.GetTexture(BattleData.PCDATA.TEXTURE.AVATER);
                            break;

                        //ランク
                        case (int)USRETEX.RANK:
                            // The rank texture is always assigned, but its object shows only when
                            // RANK_F is set for this side.
                            targetTex.gameObject.SetActive(pcData.GetBool(BattleData.PCDATA.BOOL.RANK_F, 0, ConnectControl.self.GetGameType(), status));
                            targetTex.mainTexture = pcData.GetTexture(BattleData.PCDATA.TEXTURE.RANK);
                            break;

                        //称号
                        case (int)USRETEX.TITLE:
                            targetTex.mainTexture = pcData.GetTexture(BattleData.PCDATA.TEXTURE.TITLE);
                            break;
                    }
                }
            }

            //0:自分
            //1:相手
            for (int player = 0; player < 2; player++)
            {
                BattleData.PCDATA pcData = player == 0 ? ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER) : ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

                for (int i = 0; i < (int)USRELBL.MAX;i++)
                {
                    UILabel targetLbl = player == 0 ? playerLbls[i] : enemyLbls[i];

                    switch (i)
                    {
                        //名前
                        case (int)USRELBL.NAME:         targetLbl.text = pcData.GetString(BattleData.PCDATA.STRING.NAME);                        break;

                        //勝利数
                        case (int)USRELBL.WIN:          targetLbl.text = pcData.GetInt(BattleData.PCDATA.INTGER.WINS).ToString();                break;

                        //バトルポイント
                        case (int)USRELBL.BP:           targetLbl.text = pcData.GetInt(BattleData.PCDATA.INTGER.BTL_POINT).ToString();           break;

                        //レガルランク
                        case (int)USRELBL.REGAL_RANK:   targetLbl.text = pcData.GetString(BattleData.PCDATA.STRING.REGAL_RANK);                  break;
                    }
                }
            }

            // Alpha starts at 0, so the panel stays invisible until the In coroutine fades it up.
            pnl.alpha = 0.0f;
            Vector2 winSize = pnl.GetWindowSize();

            // The cards sit at opposite corners at 70% of the half window. For a 1280x720 window,
            // the player card goes to (-448,-252,0) and the enemy card to (448,252,0).
            playerVec3 = new Vector3(winSize.x / 2, winSize.y / 2, 0) * -0.7f;
            enemyVec3 = new Vector3(winSize.x / 2, winSize.y / 2, 0) * 0.7f;

            //チュートリアル中は表示しない
            bool activeF = true;

            // Any of the five tutorial phases hides both profile cards. Every other phase leaves
            // them visible.
            switch (uiControl.GetNowPhase())
            {
                case TCGCommon.PHASE.TUTORIAL_01:
                case TCGCommon.PHASE.TUTORIAL_02:
                case TCGCommon.PHASE.TUTORIAL_03:
                case TCGCommon.PHASE.TUTORIAL_04:
                case TCGCommon.PHASE.TUTORIAL_05:
                    activeF = false;
                    break;
            }

            playerObj.gameObject.SetActive(activeF);
            enemyObj.gameObject.SetActive(activeF);


            //画像入れ替え後位置リセット
            playerObj.transform.localPosition = playerVec3;
            enemyObj.transform.localPosition = enemyVec3;
        }

        // This loop runs over sliders.Length, but only the four SLIDER indices are handled. A
        // missing PlayerPrefs key falls back to full volume (1). ForceUpdate redraws the thumb to
        // match the value.
        for (int i = 0; i < sliders.Length;i++)
        {
            UISlider targetSlider = sliders[i];

            switch (i)
            {
                case (int)SLIDER.BGM:
                    targetSlider.value = PlayerPrefs.GetFloat("SoundManager_bgm", 1f);
                    targetSlider.ForceUpdate();
                    break;

                case (int)SLIDER.SE:
                    targetSlider.value = PlayerPrefs.GetFloat("SoundManager_se", 1f);
                    targetSlider.ForceUpdate();
                    break;

                case (int)SLIDER.VOICE:
                    targetSlider.value = PlayerPrefs.GetFloat("SoundManager_voice", 1f);
                    targetSlider.ForceUpdate();
                    break;

                case (int)SLIDER.NAVI_VOICE:
                    targetSlider.value = PlayerPrefs.GetFloat("SoundManager_naviVoice", 1f);
                    targetSlider.ForceUpdate();
                    break;
            }
        }

        //投了したかどうかで切り替え
        if (ConnectControl.self.GetGiveUpF())
        {
            // When the give-up flag is set, the button takes the TIME_1_3 colour and its collider
            // is enabled so it can be tapped. Otherwise it is greyed with CHOICE_NOT_SELECT and
            // cannot be tapped.
            sprs[(int)SPRITE.GIVEUP].color = uiControl.GetColorState(UIControl.COLORSTATE.TIME_1_3);
            sprs[(int)SPRITE.GIVEUP].GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            sprs[(int)SPRITE.GIVEUP].color = uiControl.GetColorState(UIControl.COLORSTATE.CHOICE_NOT_SELECT);
            sprs[(int)SPRITE.GIVEUP].GetComponent<BoxCollider>().enabled = false;
        }

        for (int player = 0; player < 2; player++)
        {
            BattleData.PCDATA pcData = player == 0 ? ConnectControl.self.GetPcData(ConnectControl.STATUS.PLAYER) : ConnectControl.self.GetPcData(ConnectControl.STATUS.ENEMY);

            for (int i = 0; i < (int)USRESPR.MAX; i++)
            {
                UISprite targetSpr = player == 0 ? playerSprs[i] : enemySprs[i];

                switch (i)
                {
                    //「WIN」フレームは勝利フラグで表示非表示切り替え
                    case (int)USRESPR.WIN_FRAME:
                        // This check passes MAX for both game type and status, unlike the rank
                        // lookups above, which pass the current game type and side.
                        if(pcData.GetBool(BattleData.PCDATA.BOOL.WIN_F, 0, TCGCommon.GAMETYPE.MAX, ConnectControl.STATUS.MAX))
                        {
                            targetSpr.gameObject.SetActive(true);
                        }
                        else
                        {
                            targetSpr.gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// This only logs and records the state. It does not animate or change the object's active
    /// state.
    /// </summary>
    public void SwitchBattleMenu_DialogState(BATTLE_MENU_DIALOG_STATE state_)
    {
        TCGCommon.BattleDebugLog("SwitchBattleMenu_DialogState::" + state_.ToString());
        state = state_;
    }

    /// <summary>
    /// The object is activated before the In coroutine starts, because Unity cannot start a
    /// coroutine on an inactive GameObject. For DIALOG_OUT the object is still active, and the Out
    /// coroutine hides it itself.
    /// </summary>
    public void SwitchBattleMenu_DialogCor(BATTLE_MENU_DIALOG_STATE state_)
    {
        SwitchBattleMenu_DialogState(state_);
        switch (state)
        {
            case BATTLE_MENU_DIALOG_STATE.DIALOG_IN:
                this.gameObject.SetActive(true);
                StartCoroutine(BattleMenu_Dialog_In());
                break;

            case BATTLE_MENU_DIALOG_STATE.DIALOG_OUT:
                StartCoroutine(BattleMenu_Dialog_Out());
                break;
        }
    }

    /// <summary>
    /// Registering OnClick_Cancel by name lets the Android back button close the menu while it is
    /// open. Timing uses realtimeSinceStartup, so the animation ignores Time.timeScale.
    /// </summary>
    IEnumerator BattleMenu_Dialog_In()
    {
        AndroidBackButtonMgr.self.Push(this, "OnClick_Cancel");

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float actionLimitTime_ = 0.5f;

        Vector3 baseVec3_ = new Vector3(1, 0, 1);
        Vector3 ChangeVec3_ = new Vector3(1, 1, 1);

        TexInit(true);

        bool endF_ = ConnectControl.self.GetGiveUpF();

        // The cards start four times farther out than their resting spots. With the 1280x720
        // example, the player card starts at (-1792,-1008,0).
        Vector3 startPlayerVec3_ = playerVec3 * 4f;
        Vector3 startEnemyVec3_ = enemyVec3 * 4f;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);
            // The frame's y scale rises linearly from 0 to 1 over 0.2 s, plus a 0.5*sin bump that
            // peaks mid-way and returns to 0. At rate 0.25 this gives 0.25+0.354≈0.60, at rate 0.5
            // it gives 1.0, and at about 0.6 it overshoots to about 1.08 before settling at 1.
            float deg_ = 180f * rate_;
            float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            Vector3 nowVec3_ = Vector3.Lerp(baseVec3_, ChangeVec3_, rate_);
            nowVec3_ += Vector3.up * sin_ * 0.5f;

            pnl.alpha = rate_;
            sprs[(int)SPRITE.MAIN_FRAME].transform.localScale = nowVec3_;

            // rate_ is reused here as the eased card-slide value over 0.5 s, separate from the 0.2
            // s fade and scale rate above.
            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, actionLimitTime_);

            playerObj.transform.localPosition = Vector3.Lerp(startPlayerVec3_, playerVec3, rate_);
            enemyObj.transform.localPosition = Vector3.Lerp(startEnemyVec3_, enemyVec3, rate_);

            // Once the slide finishes, this partial refresh runs every frame while the dialog
            // stays open. It keeps sliders, the give-up button and WIN frames current.
            if(rate_ >= 1f)
            {
                TexInit(false);
            }

            // The loop ends when the ConnectControl instance no longer exists.
            if(ConnectControl.self == null)
            {
                break;
            }

            // A change in the give-up flag triggers an immediate partial refresh, so the button
            // state updates even mid-animation. The new value is then remembered for the next
            // comparison.
            if (ConnectControl.self.GetGiveUpF() != endF_)
            {
                TexInit(false);
                endF_ = ConnectControl.self.GetGiveUpF();
            }

            // Apart from the missing-instance check, the only way out of this loop is a switch to
            // DIALOG_OUT.
            if (state == BATTLE_MENU_DIALOG_STATE.DIALOG_OUT)
            {
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// This plays the In animation in reverse. The back-button entry is removed, alpha fades from 1
    /// to 0, and the frame's y scale shrinks from 1 to 0 over 0.2 s with no bump. The cards slide
    /// out to four times their resting offsets.
    /// </summary>
    IEnumerator BattleMenu_Dialog_Out()
    {
        AndroidBackButtonMgr.self.Pop();

        float startTime_ = Time.realtimeSinceStartup;
        float limitTime_ = 0.2f;
        float actionLimitTime_ = 0.5f;

        Vector3 baseVec3_ = new Vector3(1, 1, 1);
        Vector3 ChangeVec3_ = new Vector3(1, 0, 1);

        Vector3 endPlayerVec3_ = playerVec3 * 4f;
        Vector3 endEnemyVec3_ = enemyVec3 * 4f;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = Mathf.Min(nowTime_ / limitTime_, 1);

            Vector3 nowVec3_ = Vector3.Lerp(baseVec3_, ChangeVec3_, rate_);

            pnl.alpha = 1.0f - rate_;
            sprs[(int)SPRITE.MAIN_FRAME].transform.localScale = nowVec3_;

            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, actionLimitTime_);

            playerObj.transform.localPosition = Vector3.Lerp(playerVec3, endPlayerVec3_, rate_);
            enemyObj.transform.localPosition = Vector3.Lerp(enemyVec3, endEnemyVec3_, rate_);

            // The loop ends when the eased slide reaches 1, or early if the dialog is reopened.
            if (rate_ >= 1f)
            {
                break;
            }

            if (state == BATTLE_MENU_DIALOG_STATE.DIALOG_IN)
            {
                break;
            }

            yield return null;
        }

        // The object is hidden only if the state is still DIALOG_OUT. A reopen during the fade
        // therefore leaves it active for the In coroutine.
        if (state == BATTLE_MENU_DIALOG_STATE.DIALOG_OUT)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every volume handler sends all four current slider values together, so changing one slider
    /// also re-sends the other three.
    /// </summary>
    public void OnValueChangeBgmVol()
    {
        //スライダーオブジェクト保持
        UISlider bgm = sliders[(int)SLIDER.BGM];
        UISlider se = sliders[(int)SLIDER.SE];
        UISlider voice = sliders[(int)SLIDER.VOICE];
        UISlider navi_voice = sliders[(int)SLIDER.NAVI_VOICE];

        ConnectControl.self.SetSoundVol(0, bgm.value, se.value, voice.value, navi_voice.value);
    }
    public void OnReleaseThumbSEVol()
    {
        //スライダーオブジェクト保持
        UISlider bgm = sliders[(int)SLIDER.BGM];
        UISlider se = sliders[(int)SLIDER.SE];
        UISlider voice = sliders[(int)SLIDER.VOICE];
        UISlider navi_voice = sliders[(int)SLIDER.NAVI_VOICE];

        ConnectControl.self.SetSoundVol(0, bgm.value, se.value, voice.value, navi_voice.value);
        // An OK sound effect plays after the volume is applied, so it sounds at the newly set
        // effect volume.
        ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
    }
    public void OnReleaseThumbVoiceVol()
    {
        //スライダーオブジェクト保持
        UISlider bgm = sliders[(int)SLIDER.BGM];
        UISlider se = sliders[(int)SLIDER.SE];
        UISlider voice = sliders[(int)SLIDER.VOICE];
        UISlider navi_voice = sliders[(int)SLIDER.NAVI_VOICE];

        ConnectControl.self.SetSoundVol(0, bgm.value, se.value, voice.value, navi_voice.value);
        
        // A summon-timing voice request is filled in by GetVoice_Specials and marked as a check.
        // It is then played as a sample at the new voice volume.
        BattleData.VOICECHECKDATA voiceCheckData = new BattleData.VOICECHECKDATA(BattleData.VOICECHECKDATA.TIMING.SUMMON);
        voiceCheckData = ConnectControl.self.GetVoice_Specials(voiceCheckData);
        voiceCheckData.SetCheck(true);

        ConnectControl.self.StartVoice(voiceCheckData);
    }
    public void OnReleaseThumbNaviVoiceVol()
    {
        //スライダーオブジェクト保持
        UISlider bgm = sliders[(int)SLIDER.BGM];
        UISlider se = sliders[(int)SLIDER.SE];
        UISlider voice = sliders[(int)SLIDER.VOICE];
        UISlider navi_voice = sliders[(int)SLIDER.NAVI_VOICE];

        ConnectControl.self.SetSoundVol(0, bgm.value, se.value, voice.value, navi_voice.value);
    }

    /// <summary>
    /// When the error flag is clear, this shows a tap effect at the pointer position, closes the
    /// menu, calls the give-up API and plays OK. When the flag is set, only the network caution
    /// dialog opens.
    /// </summary>
    public void OnClick_GiveUp()
    {
        bool errorF = ConnectControl.self.GetErrorTypeF();

        if (!errorF)
        {
            // The screen-space mouse position is converted through the collision base into the
            // position the tap effect is drawn at.
            Vector3 col3_ = CollControl.self.GetCollBase().GetPos(Input.mousePosition);
            EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT, col3_);

            //メニューダイアログを閉じる
            uiControl.SwitchUI(UIControl.UI_STATE.MENU_OUT);

            //投了APIを叩く
            uiControl.StartApi(ConnectConfig.ApiType.BATTLE_GIVE_UP, 0);

            //SE再生
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);

        }
        else
        {
            //ネットワークの注意喚起ダイアログ表示
            uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
        }
    }

    /// <summary>
    /// The option dialog opens, with its sound, only when it is not already open, so repeated taps
    /// do nothing.
    /// </summary>
    public void OnClick_Option()
    {

        //オプション画面が開いていなければ動く
        if(!uiControl.GetUI_F(UIControl.UI_F.OPTION_DIALOG_UI))
        {
            //オプション画面を開く
            uiControl.SwitchUI(UIControl.UI_STATE.OPTION_DIALOG_IN);

            //SE再生
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
        }
    }

    /// <summary>
    /// Like OnClick_Option, this does nothing while the help dialog is already open.
    /// </summary>
    public void OnClick_Help()
    {

        //ヘルプ画面が開いていなければ動く
        if (!uiControl.GetUI_F(UIControl.UI_F.HELP_DIALOG_UI))
        {
            //ヘルプ画面を開く
            uiControl.SwitchUI(UIControl.UI_STATE.HELP_DIALOG_IN);

            //SE再生
            ConnectControl.self.StartSe(SoundConfig.SE_Type.OK, false);
        }
    }

    /// <summary>
    /// Both the cancel button and the Android back button reach this method, through the name
    /// registered in BattleMenu_Dialog_In. It closes the menu only while UIControl reports the menu
    /// as open.
    /// </summary>
    public void OnClick_Cancel()
    {

        if (uiControl.GetUI_F(UIControl.UI_F.MENU_UI))
        {
            //対戦メニューを閉じる
            uiControl.SwitchUI(UIControl.UI_STATE.MENU_OUT);

            //SE再生
            ConnectControl.self.StartSe(SoundConfig.SE_Type.WINDOW_CLOSE, false);
        }
    }
}
