/*
 * Drives one memory slot icon in the battle UI through a small state machine. Init picks OUT or
 * MAX as the starting state. Later SwitchState calls filter each requested change, store the new
 * state, start the coroutine for it and may play the charge sound. Each coroutine animates the
 * main and flash sprites every frame, and an older loop exits on its next frame once the state
 * field has moved on. UpdateName picks sprite names from the state and the player's OVER_HEAT_USE
 * value, and sets the Oh flag that the IN and OUT loops watch to restart their flash intro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MemoryParts : MonoBehaviour
{
    /// <summary>
    /// States of the slot. MAX is a real state: Init enters it to hide both sprites, and it starts
    /// no coroutine. NONE also starts no coroutine.
    /// </summary>
    public enum STATE
	{
		NONE,
		IN,
		OUT,
		IN_MAX,
		OUT_MAX,
        MAX,
	}

    /// <summary>
    /// Set by Init and read by the IN and OUT loops for the pulse phase, so Init must run before
    /// those states animate.
    /// </summary>
    private PnlCenterUI centerUi;

    [SerializeField]
    private ConnectControl.STATUS status;

    [SerializeField]
	private UISprite sprMain;

	[SerializeField]
	private UISprite sprFlash;

	[SerializeField]
	private STATE state;

    /// <summary>
    /// True only for the part initialised with index 0. While it is set, SwitchState refuses
    /// OUT_MAX.
    /// </summary>
    private bool first;

    /// <summary>
    /// Set by UpdateName when the overheat sprites are chosen. The IN and OUT loops compare it with
    /// their own copy and replay the flash intro whenever it flips.
    /// </summary>
    private bool Oh;

    private int inNum;

    /// <summary>
    /// Set by SwitchState when an OUT_MAX change asks to skip the status effect. Memory_OutMax
    /// reads it once on entry and clears it when that loop ends.
    /// </summary>
    private bool effectOff;

    /// <summary>
    /// Index 0 starts as a visible OUT slot and is marked first. Any other index starts in MAX with
    /// both sprites hidden. Neither OUT nor MAX plays the charge sound, so the false flag here
    /// makes no sound.
    /// </summary>
    public void Init(PnlCenterUI CenterUI_, int i = default(int))
    {
        centerUi = CenterUI_;

        if (i == 0)
        {
            SwitchState(STATE.OUT, false);
            first = true;
        }
        else
        {
            SwitchState(STATE.MAX, false);
            first = false;
        }


        UpdateName();
    }

    /// <summary>
    /// そのクラスのStateに合わせたコルーチンを起動
    /// </summary>
    public void SwitchCoroutine(STATE state_)
    {
        // Switches on the state field, not on the argument, so SwitchState assigns the field
        // before calling this. NONE and MAX start nothing.
        switch (state)
        {
            case STATE.IN:   StartCoroutine(Memory_In());    break;
			case STATE.OUT:  StartCoroutine(Memory_Out());   break;
			case STATE.IN_MAX:  StartCoroutine(Memory_InMax());    break;
			case STATE.OUT_MAX: StartCoroutine(Memory_OutMax());   break;
        }
    }

    /// <summary>
    /// メモリ入る
    /// </summary>
    private IEnumerator Memory_In()
    {
        // Real time is used, so the intro runs at the same speed whatever Time.timeScale is.
        var startTime_ = Time.realtimeSinceStartup;
        const float limitTime_ = 0.2f;
        float rate_ = 0f;
        bool once_ = false;

        UpdateName();

        bool oh_ = Oh;

        while (true)
        {
            if (state != STATE.IN)
            {
                break;
            }

            var nowTime_ = Time.realtimeSinceStartup - startTime_;

            if (once_ == false)
            {
                // 生成時エフェクト
                rate_ = Mathf.Min(1f, nowTime_ / limitTime_);
                // Over 0.2 s the flash shrinks from scale 2 to 1 while fading in. At 0.1 s the
                // rate is 0.5, which gives scale 1.5 and alpha 0.5.
                Vector3 vec3_ = Vector3.one * (1f - rate_);

                sprFlash.transform.localScale = Vector3.one + vec3_;
                sprFlash.alpha = rate_;

                if (rate_ >= 1f)
                {
                    once_ = true;
                }
            }
            else
            {
                // After the intro, the flash alpha follows a sine of the center UI's frame-rate
                // value, so the pulse is driven by the center UI rather than by this loop's start
                // time.
                float deg_ = 180f * centerUi.GetFrameRate(true);
                float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

                sprFlash.alpha = sin_;
            }

            // Oh only changes through a later UpdateName call. When it flips, the intro replays
            // from time zero with the new sprites.
            if (oh_ != Oh)
            {
                oh_ = Oh;

                once_ = false;

                startTime_ = Time.realtimeSinceStartup;
            }

            yield return null;
        }

    }

    /// <summary>
    /// 消えるメモリ
    /// </summary>
    private IEnumerator Memory_Out()
    {
		var startTime_ = Time.realtimeSinceStartup;
		const float limitTime_ = 0.2f;
		float rate_ = 0f;
		bool once_ = false;

        bool oh_ = Oh;

        UpdateName();

        while (true)
        {
            if (state != STATE.OUT)
            {
                break;
            }

            var nowTime_ = Time.realtimeSinceStartup - startTime_;
            // The rate is computed every frame for both branches, so after an Oh flip it restarts
            // from 0 with the reset start time.
            rate_ = Mathf.Min(1f, nowTime_ / limitTime_);

            //何かが死んだ後O/Hするとき
            if (Oh)
            {
                // With overheat on, the OUT slot shows the same grow-in intro and sine pulse as
                // IN.
                if (once_ == false)
                {
                    // 生成時エフェクト
                    Vector3 vec3_ = Vector3.one * (1f - rate_);

                    sprFlash.transform.localScale = Vector3.one + vec3_;
                    sprFlash.alpha = rate_;

                    if (rate_ >= 1f)
                    {
                        once_ = true;
                    }

                }
                else
                {
                    float deg_ = 180f * centerUi.GetFrameRate(true);
                    float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);

                    sprFlash.alpha = sin_;
                }
            }
            else
            {
                // Without overheat, the flash plays once in reverse: scale 1 to 2 and alpha 1 to 0
                // over 0.2 s. After that it is left untouched.
                if (once_ == false)
                {
                    //ON->OFF
                    Vector3 vec3_ = Vector3.one * rate_;

                    sprFlash.transform.localScale = Vector3.one + vec3_;
                    sprFlash.alpha = 1f - rate_;

                    if (rate_ >= 1f)
                    {
                        once_ = true;
                    }

                }
            }

            if (Oh != oh_)
            {
                oh_ = Oh;

                once_ = false;

                startTime_ = Time.realtimeSinceStartup;
            }

            yield return null;
        }

    }

    /// <summary>
    /// MAXメモリ
    /// </summary>
    private IEnumerator Memory_InMax()
    {
        UpdateName();

        while (true)
        {
            if (state != STATE.IN_MAX)
            {
                break;
            }

            // Both sprites are forced to full alpha every frame, overriding any fade left by an
            // earlier state.
            sprMain.alpha = 1f;
            sprFlash.alpha = 1f;

            yield return null;
        }

    }

    /// <summary>
    /// 非MAXメモリででメモリ枯渇中
    /// </summary>
    private IEnumerator Memory_OutMax()
    {
        UpdateName();

        // The STATUS_007 effect starts once, on entry and on this part's own object, unless
        // SwitchState set effectOff for this change.
        if (GetEffectOff() == false)
        {
            EffectData eData_ = new EffectData(TCGCommon.EFFECT_ID.STATUS_007
                                           , EffectControl.EFFECTTARGET.PLAYER_UNIT
                                           , gameObject, gameObject, null, 0);
            EffectControl.self.StartEffect(eData_, true);
        }

        while (true)
        {
            // The sprites are hidden before the state check, so they are also zeroed on the frame
            // the loop exits.
            sprMain.alpha = 0f;
            sprFlash.alpha = 0f;

            if (state != STATE.OUT_MAX)
            {
                break;
            }

            yield return null;
        }

        // Clears the skip request so the next OUT_MAX entry plays its effect again.
        SetEffectOff(false);

    }

    /// <summary>
    /// ステートの変更
    /// </summary>
    public bool SwitchState(STATE state_, bool seF_, bool effectOff_ = false)
    {
        // Starts as accepted. Each case below only vetoes changes, so pairs not listed, such as
        // OUT to IN, go through.
        bool switchF_ = true;

        switch (state_)
        {
            // IN is refused while already IN, during OUT_MAX, or while hidden in MAX.
            case STATE.IN:
                switch (state)
                {
                    case STATE.IN:
                    case STATE.OUT_MAX:
                    case STATE.MAX:
                        switchF_ = false; break;
                }
                break;
            case STATE.OUT:
                switch (state)
                {
                    case STATE.OUT:
                    case STATE.OUT_MAX:
                        switchF_ = false; break;
                }
                break;
            case STATE.IN_MAX:
                switch (state)
                {
                    case STATE.IN:
                    case STATE.IN_MAX:
                        switchF_ = false; break;
                }
                break;
            // OUT_MAX is refused for the first part and when the slot is already in OUT_MAX. The
            // skip request is stored only when the change will really happen.
            case STATE.OUT_MAX:
                //はじめだけ抜ける
                if (first)
                {
                    switchF_ = false;
                }

                switch (state)
                {
                    case STATE.OUT_MAX:
                        switchF_ = false; break;
                }

                //エフェクトのオフをセットしたい場合
                if (switchF_ && effectOff_)
                {
                    SetEffectOff(true);

                }

                break;
            // MAX is never refused. It hides both sprites at once because no coroutine runs for
            // it.
            case STATE.MAX:
                sprMain.alpha = 0f;
                sprFlash.alpha = 0f;

                break;
        }

        if (switchF_)
        {
            state = state_;

            SwitchCoroutine(state_);

            // Only IN and IN_MAX play the charge sound, and only when the caller's flag is false.
            // The flag is then returned as true, so feeding it into the next call stops the sound
            // repeating across several parts.
            if (seF_ == false)
            {
                switch (state_)
                {
                    case STATE.IN:
                    case STATE.IN_MAX:
                        ConnectControl.self.StartSe(SoundConfig.SE_Type.MEMORY_CHARGE, false);
                        seF_ = true;
                        break;
                }
            }
        }

        return seF_;
    }

    /// <summary>
    /// Each call resets Oh and rebuilds both sprite names from the current state field, so it must
    /// run after the state has been set, as the coroutines do on entry.
    /// </summary>
    public void UpdateName()
    {
        //デフォルト
        string mainStr_ = "memory_On";
        string flashStr_ = "memory_On_Flash";

        //もらってくるデータ
        BattleData.PCDATA pcData_ = ConnectControl.self.GetPcData(status);

        Oh = false;

        //穴埋め
        switch (state)
        {
            case STATE.IN:
                // An OVER_HEAT_USE value of exactly 3 switches IN, OUT and IN_MAX to the overheat
                // sprites and sets Oh. Any other value keeps the state's normal names.
                if (pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE) == 3)
                {
                    mainStr_ = "memory_Oh";
                    flashStr_ = "memory_Oh_Flash";
                    Oh = true;
                }
                break;
            case STATE.OUT:
                mainStr_ = "memory_Off";
                flashStr_ = "memory_On_Flash";

                if (pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE) == 3)
                {
                    mainStr_ = "memory_Oh";
                    flashStr_ = "memory_Oh_Flash";
                    Oh = true;
                }
                break;
            case STATE.IN_MAX:
                mainStr_ = "memory_Off";
                // IN_MAX leaves the flash sprite without a name unless overheat replaces it below.
                flashStr_ = string.Empty;

                if (pcData_.GetInt(BattleData.PCDATA.INTGER.OVER_HEAT_USE) == 3)
                {
                    mainStr_ = "memory_Oh";
                    flashStr_ = "memory_Oh_Flash";
                    Oh = true;
                }
                break;
            case STATE.OUT_MAX:
                // OUT_MAX keeps the default names here. Its loop hides it by alpha, not by sprite
                // name.
                sprMain.spriteName = mainStr_;
                sprFlash.spriteName = flashStr_;
                break;
        }

        sprMain.spriteName = mainStr_;
        sprFlash.spriteName = flashStr_;

    }
    public int GetInNum()
    {
        return inNum;
    }

    private void SetEffectOff(bool isF_)
    {
        effectOff = isF_;
    }

    private bool GetEffectOff()
    {
        return effectOff;
    }

}
