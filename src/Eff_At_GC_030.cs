/*
 * Plays a sound and moves the effect to effectPos[1]. It waits for the serialized phase length,
 * raises the event flag, then waits for the end timer and deactivates. StartCor keeps the
 * coroutine in btg until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_030 : EffectBase
{

    /// <summary>
    /// 移動速度制限
    /// </summary>
    [SerializeField]
    float[] limitTimes = new float[1];

    void Awake()
    {

        // Registers StartCor as the action that starts the effect.
        action = new EffectAction(StartCor);

    }

    /// <summary>
    /// エフェクトの開始
    /// </summary>
    private void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }


    /// <summary>
    /// エフェクトの動き
    /// </summary>
    IEnumerator EffectMove()
    {
        float baseTime_ = 0f;
        float limitTime_ = 0f;
        float rate_ = 0f;

        // limitTimes is not overwritten here, so the phase length is whatever the serialized field
        // holds.
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_018_02);

        //リストの1番目の場所に発射する
        transform.localPosition = effectPos[1];
        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;
            while (true)
            {
                // The rate is the time from GetNowTime over the phase length, clamped at 1.
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);


                if (1f <= rate_)
                {
                    break;
                }

                yield return null;
            }

            switch (i)
            {

                //発射をみてから爆発する
                case 0:

                    // The event flag is set once phase 0 completes.
                    SetIsEvent(true);
                    break;
                default:
                    break;
            }
        }

        // Polls GetEndTimer each frame until it reports true.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }

            yield return null;
        }



        // Deactivates the object and clears btg.
        gameObject.SetActive(false);

        btg = null;
    }

}
