/*
 * Plays a three-phase effect whose phases are plain waits. EffectMove prepares the parts with
 * InitEffectPartsObj and moves this object to the world origin. It then runs Move_One, Move_Two
 * and Move_three in turn, each waiting the limitTimes entry at its index, with the sound played
 * between the first two. Move_One raises the event flag and hides the first child, Move_Two shows
 * that child and PARTS_001, and Move_three starts a weekly quake. The object hides when the last
 * wait ends, with no GetEndTimer wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_017 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.6f, 1f, 2.0f };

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

        #region エフェクト初期化
        //--------------------エフェクトの子オブジェクトを使わない場合
        //--------------------時は不要なオブジェクトは消す。
        InitEffectPartsObj();
        #endregion

        base.gameObject.transform.position = Vector3.zero;

        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        // limitItera_ goes up after each phase, so the phases read limitTimes[0], [1] and [2]. A
        // fourth phase needs a fourth entry, or the index throws.
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;
        // With {0.6, 1, 2.0}, the sound plays 0.6 seconds in, the quake starts at 1.6 and the
        // object hides at 3.6.
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_17);

        yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_three(baseTime_, limitItera_));
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        gameObject.SetActive(false);

        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(false);
        btg = null;

        yield break;
    }

    private IEnumerator Move_One(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        // Raised at the start of the first phase, before its wait.
        SetIsEvent(true);

        {
            //掛りが遅いギミックなため、ラグをなるべく感じさせない処理
            Transform trs_;
            trs_ = transform.GetChild(0);
            // The child stays hidden for the whole first phase and is shown again at the start of
            // Move_Two.
            trs_.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_Two(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        {
            //コーストリガによって遅くかかるエフェクトのサポート初期化
            Transform trs_;
            trs_ = transform.GetChild(0);
            trs_.gameObject.SetActive(true);
            effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(limitTime_);
    }

    private IEnumerator Move_three(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        BattleData.IMAGEEFFECTDATA iData_ =
            new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 2.0f, 0.05f);
        // The quake is started and not waited on; the phase lasts only its own limitTimes entry.
        EffectControl.self.StartPostEffect(iData_);
        yield return new WaitForSeconds(limitTime_);
    }

}
