/*
 * Plays a three-phase effect with two sound cues on a separate timeline. EffectMove starts CtrlSE
 * without waiting on it. It then runs Move_One, a plain wait, Move_Two, which starts a weekly
 * quake, and Move_three, which raises the event flag. Each phase waits the limitTimes entry at its
 * index, and the object hides when the last wait ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_019 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 2.0f,2.5f,1.5f };

    /// <summary>
    /// 子の部分
    /// </summary>
    public enum PARTS
    {
        PARTS_001,
    }

    private void Awake()
    {
        action = StartCor;
    }

    private void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }


    // エフェクトの動き処理
    private IEnumerator EffectMove()
    {
        float baseTime_ = 0.0f;      // 全体の基準時間を初期化
        int limitItera_ = 0;

        // CtrlSE's sounds fall at 0.7 and 1.9 seconds, both inside the 2.0 first phase and so
        // before the quake starts.
        StartCoroutine(CtrlSE());

        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        // limitItera_ goes up after each phase, so the phases read limitTimes[0], [1] and [2]; a
        // further phase needs another entry.
        limitItera_++;

        yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_three(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;


        gameObject.SetActive(false);
        btg = null;

        yield break;
    }

    private IEnumerator Move_One(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_Two(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        BattleData.IMAGEEFFECTDATA iData_ =
            new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 2.0f, 0.01f);
        // The quake is not waited on; this phase lasts its own 2.5 regardless.
        EffectControl.self.StartPostEffect(iData_);
        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_three(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        // With {2.0, 2.5, 1.5}, the flag goes up 4.5 seconds in, and the object hides at 6.0.
        SetIsEvent(true);

        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator CtrlSE()
    {
        // The second wait counts from the first sound, so 0.7 plus 1.2 puts it at 1.9.
        yield return new WaitForSeconds(0.7f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_WIND_ALL);
        yield return new WaitForSeconds(1.2f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_2);
    }
}
