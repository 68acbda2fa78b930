/*
 * Drives one side's soul-burst gauge on the battle screen: a count label, a level label, two mesh
 * layers whose shader floats and colors are animated, and a sphere mask texture. Init stores the
 * controllers and starts the endless Frame_Start loop, and FrameInit assigns materials and creates
 * the flash effects. Callers then request one-shot animations through SwitchSoulCor, which records
 * the state and launches the matching coroutine. Most coroutines read count and level from
 * ConnectControl's data for `status` through SprUpdata, which also swaps the persistent level
 * effect. The texActionF flags let a one-shot animation take the mask texture away from the idle
 * loop.
 */
using UnityEngine;
using System.Collections;
using static TCGCommon;

public class PnlSoulBurst_UI : MonoBehaviour {

    private const string SoulBusrtIcon_Str = "soulBurst_Icon_";
    private const string SoulBusrtBar_Str  = "soulBurst_Bar_";

    private UIControl uiControl = null;
    private PnlCenterUI centerUI = null;

    /// <summary>
    /// Chooses whose PCDATA is read and whether player or enemy materials and flash effects are
    /// used; it is set in the inspector.
    /// </summary>
    [SerializeField]
    private ConnectControl.STATUS status;

    /// <summary>
    /// Last state passed to SwitchSoulCor; it stays MAX until Init runs.
    /// </summary>
    [SerializeField]
    private SOULBURSTSTATE state = SOULBURSTSTATE.MAX;

    [SerializeField]
    private UISprite[] spr = new UISprite[(int)SPRITE.MAX];
    
    [SerializeField]
    private UILabel[] lbl = new UILabel[(int)LABEL.MAX];

    [SerializeField]
    private UITexture[] tex = new UITexture[(int)TEXTURE.MAX];

    [SerializeField]
    private MeshRenderer[] meshRender = new MeshRenderer[(int)MESH_RENDER.MAX];

    /// <summary>
    /// One flag per TEXTURE entry, true while a one-shot coroutine animates that texture; while it
    /// is set, Frame_Start stops writing the mask's scale and alpha.
    /// </summary>
    private bool[] texActionF = new bool[(int)TEXTURE.MAX];

    [SerializeField]
    private GameObject soulBurstObj = null;

    [SerializeField]
    private GameObject recoverObj = null;

    /// <summary>
    /// Persistent effect for the current soul level; SprUpdata ends it and replaces it whenever the
    /// level changes.
    /// </summary>
    private EffectBase soulAlwaysObj = null;

    private BattleEffectSoulBurst_Flash soulBurstFlashEffect = null;
    private BattleEffectSoulBurst_Flash_Sub soulBurstFlash_Sub_Effect = null;

    /// <summary>
    /// Created by SOULBURST_IMPROPER_Change(0) and ended by SOULBURST_IMPROPER_Change(1); null
    /// means no such effect is showing.
    /// </summary>
    private EffectBase soulBurstImproper_Effect = null;

    /// <summary>
    /// Handle of the reset coroutine only; null when none is pending, which is what GetCorEnd
    /// reports.
    /// </summary>
    private Coroutine cor = null;

    private Vector3 soulBurstObj_StartPos = Vector3.zero;

    /// <summary>
    /// Level last seen by SprUpdata; starting at 0 means the first read of a level from 1 to 3
    /// starts that level's effect.
    /// </summary>
    private int saveSoulLv = 0;

    private void OnDestroy()
    {
        // Matrial,Texture共に破棄
        for (int i = 0; i < tex.Length; i++) {
            tex[i].material    = null;
            tex[i].mainTexture = null;
        }
        for (int i = 0; i < meshRender.Length; i++)
        {
            meshRender[i].material = null;
        }
    }

    public void Init(UIControl uiControl_, PnlCenterUI centerUI_)
    {
        this.uiControl = uiControl_;
        this.centerUI  = centerUI_;
        // The fields are set first because Frame_Start reads centerUI on its first frame.
        this.SwitchSoulCor(SOULBURSTSTATE.FRAME_START);
    }

    public void FrameInit()
    {
        BattleData.PCDATA pcData_    = ConnectControl.self.GetPcData(this.status);
        COUNTRY           country_   = (COUNTRY)pcData_.GetLong(BattleData.PCDATA.LONG.CONTRY_ID);

        for (int i = 0; i < spr.Length; i++)
        {
            switch ((SPRITE)i)
            {
                case SPRITE.MAIN_PLATE:
                    // Both numbers are padded to two digits; for example country 3 with a status
                    // value of 1 gives "soulBurstUI_Plate_03_01".
                    spr[(int)SPRITE.MAIN_PLATE].spriteName = "soulBurstUI_Plate_" + ((int)country_).ToString("D2") + "_" + ((int)this.status).ToString("D2");
                    break;
            }
        }

        for (int i = 0; i < lbl.Length; i++) {
            switch ((LABEL)i) { 
                case LABEL.COUNT:
                    // SoulBurst_Change parses this label with int.Parse, so it must always hold a
                    // plain integer.
                    lbl[i].text = "0";
                    break;
                case LABEL.LEVEL_BASE:
                    lbl[i].text = "Lv";
                    break;
            }
        }

        for (int i = 0; i < tex.Length; i++)
        {
            switch ((TEXTURE)i)
            {
                case TEXTURE.SPREHER_MASK:
                    tex[i].alpha = 0.0f;
                    tex[i].gameObject.SetActive(false);
                    break;
            }
            // Clearing every flag hands the mask back to the idle pulse in Frame_Start.
            this.SetTexActionF((TEXTURE)i, false);
        }

        for (int i = 0; i < meshRender.Length; i++) {
            switch ((MESH_RENDER)i)
            {
                case MESH_RENDER.TOP:
                    // A status other than PLAYER or ENEMY leaves the renderer's material as it
                    // was.
                    switch (this.status)
                    {
                        case ConnectControl.STATUS.PLAYER:
                            meshRender[i].material = this.centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.PLAYER_SOUL_CORE_01);
                            break;
                        case ConnectControl.STATUS.ENEMY:
                            meshRender[i].material = this.centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.ENEMY_SOUL_CORE_01);
                            break;
                    }
                    break;

                case MESH_RENDER.CENTER:
                    switch (this.status)
                    {
                        case ConnectControl.STATUS.PLAYER:
                            meshRender[i].material = this.centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.PLAYER_SOUL_CORE_00);
                            break;
                        case ConnectControl.STATUS.ENEMY:
                            meshRender[i].material = this.centerUI.GetFrameMat(PnlCenterUI.TEX_STATE.ENEMY_SOUL_CORE_00);
                            break;
                    }
                    break;
            }
        }

        this.soulBurstObj_StartPos = this.soulBurstObj.transform.localPosition;

        GameObject soulObj = spr[(int)SPRITE.MAIN_SPHERE].gameObject;
        GameObject effectFlash       = null;
        GameObject effectFlash_Sub   = null;

        // Only PLAYER and ENEMY create effects; any other status leaves both objects null and the
        // GetComponent calls below would throw.
        switch (this.status)
        {
            case ConnectControl.STATUS.PLAYER:
                effectFlash      = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.SOUL_FLASH_PLAYER,     soulObj.transform.position);
                effectFlash_Sub  = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.SOUL_FLASH_SUB_PLAYER, soulObj.transform.position);
                break;

            case ConnectControl.STATUS.ENEMY:
                effectFlash      = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.SOUL_FLASH_ENEMY,     soulObj.transform.position);
                effectFlash_Sub  = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.SOUL_FLASH_SUB_ENEMY, soulObj.transform.position);
                break;
        }

        this.soulBurstFlashEffect     = effectFlash.GetComponent    <BattleEffectSoulBurst_Flash>();
        this.soulBurstFlash_Sub_Effect = effectFlash_Sub.GetComponent <BattleEffectSoulBurst_Flash_Sub>();

        // Both flashes start switched off; SoulBurst_Change(0) turns the main one on.
        this.soulBurstFlashEffect.EffectOff();
        this.soulBurstFlash_Sub_Effect.EffectOff();

        return;
    }

    /// <summary>
    /// Writes the current count into the count label and returns that count. When the level differs
    /// from saveSoulLv, it ends the old level effect and starts the one for levels 1, 2 or 3 on the
    /// main sphere; any other level leaves no level effect running.
    /// </summary>
    private int SprUpdata () {

        BattleData.PCDATA pcData_    = ConnectControl.self.GetPcData(this.status);

        int soulCount_ = pcData_.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
        int soulLv_    = pcData_.GetInt(BattleData.PCDATA.INTGER.PON_LEVEL);

        // 指定のカウントが何か確認
        lbl[(int)LABEL.COUNT].text = soulCount_.ToString();

        // 変化があれば発動
        if (saveSoulLv != soulLv_) { 

            saveSoulLv = soulLv_;

            if (this.soulAlwaysObj != null) {
                // SetIsEvent(false) is the call this class uses to end an effect it started.
                this.soulAlwaysObj.SetIsEvent(false);
                this.soulAlwaysObj = null;
            }

            GameObject playerSoulObj = spr[(int)SPRITE.MAIN_SPHERE].gameObject;


            switch (saveSoulLv) { 

                case 1:
                    EffectData effectData_1 = new EffectData(EFFECT_ID.SOUL_LV1, EffectControl.EFFECTTARGET.NONE, playerSoulObj, playerSoulObj);
                    effectData_1.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    this.soulAlwaysObj = EffectControl.self.StartEffect(effectData_1);
                    break;

                case 2:
                    EffectData effectData_2 = new EffectData(EFFECT_ID.SOUL_LV2, EffectControl.EFFECTTARGET.NONE, playerSoulObj, playerSoulObj);
                    effectData_2.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    this.soulAlwaysObj = EffectControl.self.StartEffect(effectData_2);
                    break;

                case 3:
                    EffectData effectData_3 = new EffectData(EFFECT_ID.SOUL_LV3, EffectControl.EFFECTTARGET.NONE, playerSoulObj, playerSoulObj);
                    effectData_3.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    this.soulAlwaysObj = EffectControl.self.StartEffect(effectData_3);
                    break;
            }
        }

        return soulCount_;
    }

    private void SwitchSoulState(SOULBURSTSTATE state_)
    {
        this.state = state_;
    }

    /// <summary>
    /// Only RESET keeps its coroutine handle. The others run unsupervised, so several can overlap
    /// with Frame_Start: the idle loop writes _Flip while the one-shots write _Flip_Y and _Color,
    /// and the mask is shared through texActionF. ADD, SUB and SET all run SoulBurst_Change, and
    /// only ADD (type 0) turns the flash on. IN and OUT finish at once and only update `state`.
    /// </summary>
    public void SwitchSoulCor(SOULBURSTSTATE state_)
    {
        this.SwitchSoulState(state_);

        switch (this.state)
        {
            case SOULBURSTSTATE.FRAME_START:
                base.StartCoroutine(Frame_Start());
                break;

            case SOULBURSTSTATE.SOULBURST_ADD:
                base.StartCoroutine(SoulBurst_Change(0));
                break;

            case SOULBURSTSTATE.SOULBURST_USE:
                base.StartCoroutine(SOULBURST_USE());
                break;
            case SOULBURSTSTATE.SOULBURST_IN:
                base.StartCoroutine(SOULBURST_IN());
                break;
            case SOULBURSTSTATE.SOULBURST_OUT:
                base.StartCoroutine(SOULBURST_OUT());
                break;
            case SOULBURSTSTATE.SOULBURST_SUB:
                base.StartCoroutine(SoulBurst_Change(1));
                break;
            case SOULBURSTSTATE.SOULBURST_SET:
                base.StartCoroutine(SoulBurst_Change(2));
                break;
                
            case SOULBURSTSTATE.SOULBURST_IMPROPER_IN:
                base.StartCoroutine(SOULBURST_IMPROPER_Change(0));
                break;

            case SOULBURSTSTATE.SOULBURST_IMPROPER_OUT:
                base.StartCoroutine(SOULBURST_IMPROPER_Change(1));
                break;

            case SOULBURSTSTATE.SOULBURST_RESET:
                // GetCorEnd reads this handle, and SOULBURST_Reset clears it when it finishes.
                this.cor = base.StartCoroutine(SOULBURST_Reset());
                break;
        }
    }

    /// <summary>
    /// ボタン表示時のパレット使用判別
    /// </summary>
    public void CheckUsePon()
    {
        // PON_COUNT_USE is read as a SPECIALSTATE. Only NONE with a positive count calls
        // SetSpecailState with 2 for this side; any other combination does nothing.
        BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData(this.status);
        int soulCount_            = pcData_.GetInt(BattleData.PCDATA.INTGER.PON_COUNT);
        int soulCounUse_          = pcData_.GetInt(BattleData.PCDATA.INTGER.PON_COUNT_USE);

        switch ((BattleData.PCDATA.SPECIALSTATE)soulCounUse_)
        {
            case BattleData.PCDATA.SPECIALSTATE.NONE:
            {
                if (soulCount_ > 0)
                {
                    ConnectControl.self.SetSpecailState((int)this.status, 2, true);
                }
            }
            break;
        }
    }

    #region Action
    /// <summary>
    /// Idle loop that never exits on its own and updates every frame. Each mesh's _Flip ramps from
    /// 0 to 1 and restarts, taking 25 s for TOP and 15 s for CENTER. For example, 10 s into a
    /// CENTER cycle gives 10 / 15 ≈ 0.67. The two-slot arrays are indexed by MESH_RENDER.
    /// </summary>
    private IEnumerator Frame_Start()
    {
        float[] texstartTime_ = new float[2] { -1f, -1f };
        float[] texLimit_     = new float[2] {25f,15f };
        float[] texRate_      = new float[2];
        texstartTime_[(int)MESH_RENDER.TOP]    = Time.realtimeSinceStartup;
        texstartTime_[(int)MESH_RENDER.CENTER] = Time.realtimeSinceStartup;

        while (true)
        {
            for (int i = 0; i < 2; i++)
            {
                MESH_RENDER tex_ = (MESH_RENDER)i;
                float nowTime_ = Time.realtimeSinceStartup - texstartTime_[(int)tex_];

                if (this.GetMeshMaterial(tex_))
                {
                    // Mathf.Min caps the rate at 1, and the cycle then restarts from the current
                    // time on the next frame.
                    texRate_[(int)tex_] = Mathf.Min(1f, nowTime_ / texLimit_[(int)tex_]);
                    meshRender[(int)tex_].material.SetFloat("_Flip", texRate_[(int)tex_]);

                    if (texRate_[(int)tex_] >= (1f)) {
                        texstartTime_[(int)tex_] = Time.realtimeSinceStartup;
                    }
                }
            }

            // The mask pulses as sin(180° × frame rate): 0 at rate 0, 1 at rate 0.5 and 0 again at
            // rate 1. FrameInit deactivates the mask object, so the pulse is only visible after
            // SoulBurst_Change has activated it.
            if (this.GetTexActionF(TEXTURE.SPREHER_MASK) == false)
            {
                float deg_ = 180f * this.centerUI.GetFrameRate(true);
                float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

                // Resetting the scale undoes whatever scale a one-shot animation left behind.
                tex[(int)TEXTURE.SPREHER_MASK].transform.localScale = Vector3.one;
                tex[(int)TEXTURE.SPREHER_MASK].alpha                = rad_;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Animates one count or level change over 0.5 s of eased time, with type_ 0 also firing the
    /// flash. The count label is read before and after SprUpdata. The count pop and mask burst play
    /// only when the two readings differ.
    /// </summary>
    private IEnumerator SoulBurst_Change(int type_)
    {
        float     startTime_     = Time.realtimeSinceStartup;
        float     soulLimitTime_ = 0.2f;

        // The level is captured before SprUpdata updates saveSoulLv, so the colors can blend from
        // the old level to the new one.
        int       oldSoulLv_     = this.saveSoulLv;
        int       soulCountBase_ = int.Parse(this.lbl[(int)LABEL.COUNT].text.ToString());
        int       soulCount_     =  this.SprUpdata();
                  // A non-zero count is shifted up by one, so count 3 targets _Flip_Y 0.4, while
                  // count 0 targets 0.
                  soulCount_     = soulCount_ == 0 ? soulCount_ : soulCount_ + 1;
        int       soulCountNow_  =  int.Parse(this.lbl[(int)LABEL.COUNT].text.ToString());

        float     fire_FrashLimitTime_ = 0.5f;

        // Both meshes start from TOP's current _Flip_Y, or from 0 when TOP has no material.
        float     soulBaseFlip_y_ = this.GetMeshMaterial(MESH_RENDER.TOP) == true ? meshRender[(int)MESH_RENDER.TOP].material.GetFloat("_Flip_Y") : 0;
        int       newSoulLv_      = this.saveSoulLv;

        switch (type_)
        {
            case 0:
                this.soulBurstFlashEffect.EffectOn();
                break;
            case 1:
                break;
            case 2:
                break;
        }
        
        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_    = nowTime_ / soulLimitTime_;
            // The eased value over fire_FrashLimitTime_ replaces the linear rate and controls
            // every step of the animation. The loop ends once this value reaches 1.
            rate_          = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, fire_FrashLimitTime_);

            for (int i = 0; i < 2; i++)
            {
                MESH_RENDER tex_ = (MESH_RENDER)i;

                if (this.GetMeshMaterial(tex_))
                {
                    float soulCalcFlip_y_ = ((float)soulCount_ / 10f) - soulBaseFlip_y_;

                    // Moves from the start value to the target. With a start of 0.2 and count 3
                    // (target 0.4), a rate of 0.5 gives 0.3, and a rate of 1 gives exactly 0.4.
                    this.meshRender[(int)tex_].material.SetFloat("_Flip_Y", soulBaseFlip_y_ + (rate_ * soulCalcFlip_y_));

                    // If the level did not change, both colors come from the same level, so the
                    // color stays the same.
                    Color[] soulBaseColor_ = this.GetSoulColors(tex_, oldSoulLv_, newSoulLv_);
                    Color changeColor_     = Color.Lerp(soulBaseColor_[0], soulBaseColor_[1], rate_);

                    meshRender[(int)tex_].material.SetColor("_Color", changeColor_);
                }
            }

            if (soulCountNow_ != soulCountBase_ ) { 
                float deg_ = 180f * rate_;
                float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

                // Scale is 1 + sin(180° × rate), which peaks at 2× at rate 0.5 and returns to 1×
                // at rate 1.
                lbl[(int)LABEL.COUNT].transform.localScale = Vector3.one + (rad_ * Vector3.one);
            }

            if (soulCountNow_ != soulCountBase_ )
            {
                // Taking the flag stops Frame_Start from overwriting the burst. The mask grows
                // from 1× to 1.5× while fading from alpha 1 to 0.
                this.SetTexActionF(TEXTURE.SPREHER_MASK, true);

                rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, fire_FrashLimitTime_);

                tex[(int)TEXTURE.SPREHER_MASK].gameObject.SetActive(true);
                tex[ (int)TEXTURE.SPREHER_MASK].transform.localScale = Vector3.one + (rate_ * Vector3.one * 0.5f);
                tex[ (int)TEXTURE.SPREHER_MASK].alpha = 1f - rate_;
            }

            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        // Releasing the flag lets the idle pulse resume on the still-active mask.
        this.SetTexActionF(TEXTURE.SPREHER_MASK, false);

        yield break;
    }

    /// <summary>
    /// Spend animation over 0.5 s of eased time. Both meshes drain _Flip_Y from TOP's value to 0
    /// and fade from their current color to the MAX color. Both labels pop and fade to transparent,
    /// and the mask grows to 2× as it fades and is then hidden. The labels stay transparent until
    /// SOULBURST_Reset raises their alpha again.
    /// </summary>
    private IEnumerator SOULBURST_USE()
    {
        this.SprUpdata();

        float     startTime_     = Time.realtimeSinceStartup;
        float     soulLimitTime_ = 0.2f;
        float     fire_FrashLimitTime_ = 0.5f;

        float     soulBaseFlip_y_ = this.GetMeshMaterial(MESH_RENDER.TOP) == true ? meshRender[(int)MESH_RENDER.TOP].material.GetFloat("_Flip_Y") : 0;
        // useF_ true makes each color pair run from the material's current _Color to the MAX
        // color, whatever the levels are.
        Color[]   soulTopColor_     = this.GetSoulColors(MESH_RENDER.TOP,    0, 0, true);
        Color[]   soulCenterColor_  = this.GetSoulColors(MESH_RENDER.CENTER, 0, 0, true);

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_    = nowTime_ / soulLimitTime_;
                  rate_    = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, fire_FrashLimitTime_);

            for (int i = 0; i < 2; i++)
            {
                MESH_RENDER tex_ = (MESH_RENDER)i;

                if (this.GetMeshMaterial(tex_))
                {
                    Color changeColor_ = Color.white;
                    switch (tex_) { 
                        case MESH_RENDER.TOP:
                            changeColor_ = Color.Lerp(soulTopColor_[0], soulTopColor_[1], rate_);
                            break;
                        case MESH_RENDER.CENTER:
                            changeColor_ = Color.Lerp(soulCenterColor_[0], soulCenterColor_[1], rate_);
                            break;
                    }

                    // Reaches 0 at rate 1. For example, a base of 0.4 at rate 0.5 gives 0.2.
                    this.meshRender[(int)tex_].material.SetFloat("_Flip_Y", soulBaseFlip_y_ - (rate_ * soulBaseFlip_y_));
                    meshRender[(int)tex_].material.SetColor("_Color", changeColor_);
                }
            }

            float deg_ = 180f * rate_;
            float rad_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

            lbl[(int)LABEL.COUNT].transform.localScale     = Vector3.one + (rad_ * Vector3.one);
            lbl[(int)LABEL.COUNT].alpha                    = 1f - rate_;
            lbl[(int)LABEL.LEVEL_BASE].alpha               = 1f - rate_;

            this.SetTexActionF(TEXTURE.SPREHER_MASK, true);

            rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, nowTime_, fire_FrashLimitTime_);

            tex[(int)TEXTURE.SPREHER_MASK].transform.localScale = Vector3.one + (rate_ * Vector3.one);
            tex[(int)TEXTURE.SPREHER_MASK].alpha                = 1f - rate_;

            if (rate_ >= 1f)
            {
                break;
            }
            yield return null;
        }

        // Deactivating the mask here means the idle pulse stays hidden until a later
        // SoulBurst_Change shows it again.
        tex[(int)TEXTURE.SPREHER_MASK].gameObject.SetActive(false);
        this.SetTexActionF(TEXTURE.SPREHER_MASK, false);

        yield break;
    }

    private IEnumerator SOULBURST_IN() { yield break; }
    private IEnumerator SOULBURST_OUT() { yield break; }

    /// <summary>
    /// 0 starts the STATUS_024 effect on the main sphere and 1 ends it. The null checks make a
    /// repeated IN or OUT a no-op, so at most one such effect exists.
    /// </summary>
    private IEnumerator SOULBURST_IMPROPER_Change(int itera_)
    {
        switch (itera_)
        {
            case 0:
                if (this.soulBurstImproper_Effect == null)
                {
                    GameObject startObj_  = spr[(int)SPRITE.MAIN_SPHERE].gameObject;
                    GameObject endObj_ = spr[(int)SPRITE.MAIN_SPHERE].gameObject;
                    EffectData eData = new EffectData(EFFECT_ID.STATUS_024, EffectControl.EFFECTTARGET.NONE, startObj_, endObj_, new GameObject[0]);
                    eData.SetEffectOpen(EffectControl.EFFECTOPEN.STATUS);
                    this.soulBurstImproper_Effect = EffectControl.self.StartEffect(eData);
                }
                break;

            case 1:
                if (this.soulBurstImproper_Effect != null)
                {
                    this.soulBurstImproper_Effect.SetIsEvent(false);
                    this.soulBurstImproper_Effect = null;
                }
                break;
        }

        yield break;
    }

    #endregion

    // Reset用
    private IEnumerator SOULBURST_Reset()
    {
        // Plays an effect on the sphere and waits until GetIsEvent reports true, or skips the wait
        // when StartEffect returns null. It then restores the labels over 0.2 s and finally clears
        // `cor`.
        EffectBase eBase_ = null;
        GameObject startObj = spr[(int)SPRITE.MAIN_SPHERE].gameObject;
        GameObject endObj = spr[(int)SPRITE.MAIN_SPHERE].gameObject;
        EffectData eData = new EffectData(EFFECT_ID.ATTACK_GAMECHANGER_NORMAL_034, EffectControl.EFFECTTARGET.NONE, startObj, endObj, new GameObject[0]);
        eData.SetEffectOpen(EffectControl.EFFECTOPEN.SKILL);
        eBase_ = EffectControl.self.StartEffect(eData);
        if (eBase_ != null) {

            while (true) {
                if (eBase_.GetIsEvent()) { break; }

                yield return null;
            }
        }


        float     startTime_     = Time.realtimeSinceStartup;
        float     soulLimitTime_ = 0.2f;

        while (true)
        {
            float nowTime_ = Time.realtimeSinceStartup - startTime_;
            float rate_ = nowTime_ / soulLimitTime_;
            rate_ = Mathf.Min(1f, rate_);

            // The scale shrinks linearly from 2× to 1×. Mathf.Max only raises alpha, so labels
            // faded by SOULBURST_USE end fully opaque and already visible labels are never dimmed.
            lbl[(int)LABEL.COUNT].transform.localScale      = Vector3.one + (Vector3.one - (rate_ * Vector3.one));
            lbl[(int)LABEL.COUNT].alpha                     = Mathf.Max(lbl[(int)LABEL.COUNT].alpha, rate_);
            lbl[(int)LABEL.LEVEL_BASE].alpha                = Mathf.Max(lbl[(int)LABEL.LEVEL_BASE].alpha, rate_);

            if (rate_ >= 1f)
            {
                break;
            }

            yield return null;
        }

        // This signals completion to GetCorEnd.
        this.cor = null;

        yield break;
    }

    #region OnClick

    // ボタン押下時
    public void OnClick_Pon()
    {
        // Codes 0 and 100 play the sound and open the soul-burst dialog. Codes 1, 6 and 101 show
        // NOT_USE, and 2 to 5 show their own caution. Any other code does nothing.
        switch (ConnectControl.self.GetSoulBurstUse(this.status))
        {
            case 0:
            case 100:
                ConnectControl.self.StartSe(SoundConfig.SE_Type.SOUL_BURST_A);
                uiControl.SwitchUI(UIControl.UI_STATE.SOULBURST_DIALOG_IN);
                break;

            case 1:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE);
                break;

            case 2:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_ONCE);
                break;

            case 3:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_IMPROPER);
                break;

            case 4:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_00);
                break;
            case 5:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.ERRORNOT_USE);
                break;

            case 6:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE);
                break;

            case 101:
                uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE);
                break;


        }
    }

    #endregion

    #region Area

    /// <summary>
    /// The animation coroutines use this check to skip a mesh that has no material.
    /// </summary>
    public bool GetMeshMaterial(MESH_RENDER mesh_)
    {
        bool result_ = this.meshRender[(int)mesh_].material != null ? true : false;
        return result_;
    }

    /// <summary>
    /// Returns {from, to} colors for a mesh. Both start as the MAX color, CENTER uses the _BASE
    /// level colors and TOP the plain ones. A level outside 1 to 3 keeps the MAX default.
    /// </summary>
    public Color[] GetSoulColors(PnlSoulBurst_UI.MESH_RENDER tex_, int oldLv_, int newLv_, bool useF_ = false)
    {
        Color[] colors_ = new Color[2] {
            uiControl.GetColorState(UIControl.COLORSTATE.MAX),
            uiControl.GetColorState(UIControl.COLORSTATE.MAX)
        };

        switch (tex_)
        {
            case MESH_RENDER.CENTER:
                {
                    switch (oldLv_)
                    {
                        case 1:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_01_BASE);
                            break;

                        case 2:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_02_BASE);
                            break;

                        case 3:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_03_BASE);
                            break;
                    }

                    switch (newLv_)
                    {
                        case 1:
                            colors_[1]  = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_01_BASE);
                            break;

                        case 2:
                            colors_[1]  = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_02_BASE);
                            break;

                        case 3:
                            colors_[1]  = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_03_BASE);
                            break;
                    }
                }
                break;
            case MESH_RENDER.TOP:
                {
                    switch (oldLv_)
                    {
                        case 1:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_01);
                            break;

                        case 2:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_02);
                            break;

                        case 3:
                            colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_03);
                            break;
                    }

                    switch (newLv_)
                    {
                        case 1:
                            colors_[1] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_01);
                            break;

                        case 2:
                            colors_[1] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_02);
                            break;

                        case 3:
                            colors_[1] = uiControl.GetColorState(UIControl.COLORSTATE.SOUL_LV_03);
                            break;
                    }
                }
                break;
        }

        // When the level changes, the blend always starts from the MAX color. For example, TOP
        // going from level 1 to 2 blends from MAX to SOUL_LV_02, while 2 to 2 stays SOUL_LV_02 the
        // whole time.
        if (oldLv_ != newLv_) { colors_[0] = uiControl.GetColorState(UIControl.COLORSTATE.MAX); }

        // テクスチャがFlashに設定されたままの場合
        if (useF_)
        {
            // Reads the renderer's live _Color, so the blend starts from whatever color the last
            // animation left on the mesh.
            colors_[0]
                = this.meshRender[(int)tex_].material.GetColor("_Color");
            colors_[1] = uiControl.GetColorState(UIControl.COLORSTATE.MAX);
        }


        return colors_;
    }

    private bool GetTexActionF(TEXTURE tex)
    {
        return texActionF[(int)tex];
    }

    public GameObject GetGameObj(PnlSoulBurst_UI.OBJ objType_)
    {
        GameObject result_ = null;
        // The fixed indices 0 and 1 match MESH_RENDER.TOP and CENTER. Any other OBJ value returns
        // null.
        switch (objType_) { 
            case OBJ.MESH_TOP:
                result_ = this.meshRender[0].gameObject;
                break;

            case OBJ.MESH_CENTER:
                result_ = this.meshRender[1].gameObject;
                break;
            case OBJ.RECOVER_OBJ:
                result_ = this.recoverObj;
                break;
        }
        return result_;
    }

    public Vector3 GetWorldPos(POS pos_) {
        Vector3 returnValue_ = Vector3.zero;

        // Only MAIN_SPHERE has a position; any other value returns Vector3.zero.
        switch (pos_) {
            case POS.MAIN_SPHERE:
            returnValue_ = spr[(int)SPRITE.MAIN_SPHERE].transform.position;
                break;
        }

        return returnValue_;
    }

    /// <summary>
    /// コルーチンが終了しているか
    /// </summary>
    public bool GetCorEnd()
    {
        // This is also true before any reset has started, so it reports that no reset is pending
        // rather than that one has finished.
        bool result_ = this.cor == null ? true : false;

        return result_;
    }

    private void SetTexActionF(TEXTURE tex, bool actionF_)
    {
        this.texActionF[(int)tex] = actionF_;
    }

    #endregion

    #region Enum

    /// <summary>
    /// Each MAX member sizes its serialized array and the other members are used as indices, so
    /// inserting or reordering members changes which inspector slot each name refers to.
    /// </summary>
    public enum LABEL {
        COUNT = 0,
        LEVEL_BASE = 1,
        MAX = 2
    }

    public enum MESH_RENDER {
        TOP = 0,
        CENTER = 1,
        MAX = 2
    }

    public enum OBJ
    {
        MESH_TOP = 0,
        MESH_CENTER = 1,
        RECOVER_OBJ = 2,
        MAX = 3
    }

    public enum POS {
        MAIN_SPHERE = 0,
        MAX = 1
    }

    /// <summary>
    /// MAX is only the initial value of `state`; SwitchSoulCor has no case for it.
    /// </summary>
    public enum SOULBURSTSTATE
    {
        FRAME_START = 0,
        SOULBURST_ADD,
        SOULBURST_USE,
        SOULBURST_IN,
        SOULBURST_OUT,
        SOULBURST_SUB,
        SOULBURST_SET,
        SOULBURST_IMPROPER_IN,
        SOULBURST_IMPROPER_OUT,
        SOULBURST_RESET,
        MAX
    }

    // 別スクリプトから操作可能なテクスチャ群
    public enum SPRITE
    {
        MAIN_FRAME = 0,
        MAIN_SPHERE,
        MAIN_PLATE,
        MAX
    }

    public enum TEXTURE
    {
        /// <summary>
        /// This is the only texture slot; texActionF and the tex array are both sized by this enum.
        /// </summary>
        SPREHER_MASK = 0,
        MAX
    }

    #endregion
}
