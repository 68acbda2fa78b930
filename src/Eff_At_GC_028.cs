/*
 * Plays a sound and moves the effect to effectPos[1]. It waits half of GetAllTime(), raises the
 * event flag, then waits for the end timer and deactivates. StartCor keeps the coroutine in btg
 * until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_028 : EffectBase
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

        // The phase is half the total time; a total of 2 gives 1, so the event comes midway.
        limitTimes[0] = GetAllTime() / 2f;

        ConnectControl.self.StartSe(SoundConfig.SE_Type.EXPLOSION_1);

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


                // Checked before yielding, so the loop ends on the first frame the rate reaches 1.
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

                    // The event flag is set once the half-length phase completes.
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
