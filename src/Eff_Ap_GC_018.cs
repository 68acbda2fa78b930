/*
 * Plays a strike effect with sound cues on a separate timeline. EffectMove starts CtrlSE without
 * waiting on it, then runs three phases. Move_One prepares the parts and shows PARTS_001, Move_Two
 * starts a light quake, and Move_three raises the event flag and starts a stronger quake. Each
 * phase waits the limitTimes entry at its index, and the object hides as soon as the last wait
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_018 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.2f,0.7f,5.0f };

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

        // Not yielded, so CtrlSE runs alongside the phases. Its sounds fall at 0.1, 0.3, 0.4 and
        // 0.9 seconds, while with {0.2, 0.7, 5.0} the phases end at 0.2, 0.9 and 5.9.
        StartCoroutine(CtrlSE());

        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_three(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;


        // Deactivation also stops CtrlSE if it is still running, which happens only if the phases
        // are shortened below 0.9 in total.
        gameObject.SetActive(false);

        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(false);
        btg = null;

        yield break;
    }

    private IEnumerator Move_One(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        #region エフェクト初期化
        //--------------------子オブジェクト群が2つ以下の場合
        //--------------------以下処理は不要
        InitEffectPartsObj();

        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(true);
        #endregion

        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_Two(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        BattleData.IMAGEEFFECTDATA iData_ =
            new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.3f, 0.02f);
        EffectControl.self.StartPostEffect(iData_);
        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_three(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        // With the default lengths this comes 0.9 seconds in, on the same timeline as the last
        // strike sound.
        SetIsEvent(true);

        // The stronger quake is not waited on; the 5.0 wait of this phase runs on its own.
        BattleData.IMAGEEFFECTDATA iData_ =
            new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.5f, 0.1f);
        EffectControl.self.StartPostEffect(iData_);
        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator CtrlSE()
    {
        // Each wait counts from the previous sound, so the offsets add up, and changing one shifts
        // every later sound.
        yield return new WaitForSeconds(0.1f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_1);
        yield return new WaitForSeconds(0.2f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_1);
        yield return new WaitForSeconds(0.1f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_1);
        yield return new WaitForSeconds(0.5f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_2);
    }
}
