/*
 * Plays a gate effect as chained coroutines. EffectMove prepares the parts through
 * InitEffectPartsObj, shows PARTS_001 and plays the gate sound. It then runs Move_One, which
 * updates positions and hands PARTS_001 to UpdateLimitPosCor for limitTimes[0]. After that it
 * raises the event flag and runs Move_Two, a plain wait of limitTimes[1]. There is no GetEndTimer
 * wait; the object hides as soon as Move_Two ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_013 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 1.5f, 3.0f };

    /// <summary>
    /// 子の部分
    /// </summary>
    private enum EFFECT_PARTS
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
        InitEffectPartsObj();

        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(true);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GATE_OPEN);

        // Yielding a started coroutine resumes only after it finishes. With {1.5, 3.0}, the event
        // flag comes after Move_One's 1.5 and the object hides after a further 3.0.
        yield return StartCoroutine(Move_One());
        SetIsEvent(true);
        yield return StartCoroutine(Move_Two());

        gameObject.SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(false);

        btg = null;
    }

    private IEnumerator Move_One()
    {
        float limitTime_ = limitTimes[0];

        UpdateEffectPos();

        //---------------ループ+ローカルポジション系の処理------------------
        GameObject[]
        obj_ = new GameObject[1]{
                effectObj[(int)EFFECT_PARTS.PARTS_001],
            };
        // The objects in obj_ are passed along with limitTime_ and a second argument of 0.0.
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, 0.0f, obj_));
        //---------------ループ+ローカルポジション系の処理------------------

    }

    private IEnumerator Move_Two()
    {
        float limitTime_ = limitTimes[1];
        yield return new WaitForSeconds(limitTime_);
    }

}
