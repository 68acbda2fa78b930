/*
 * Plays a sound and waits the full GetAllTime() span. It then raises the event flag and waits for
 * the end timer. Finally it deactivates itself and hides its first effect part. StartCor keeps the
 * coroutine in btg until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_027 : EffectBase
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

        // The single phase covers the whole time from GetAllTime(), overwriting any serialized
        // value.
        limitTimes[0] = GetAllTime();

        ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_FIRE_ALL);

        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;
            while (true)
            {
                // A GetNowTime value of half the phase gives a rate of 0.5; the rate is clamped at
                // 1.
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);


                if (1f <= rate_)
                {
                    break;
                }

                yield return null;
            }

            switch (i)
            {

                case 0:
                    // The event flag is set once phase 0 completes.
                    SetIsEvent(true);
                    break;
                default:
                    break;
            }
        }

        // Polls GetEndTimer each frame.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }

            yield return null;
        }



        gameObject.SetActive(false);

        // The part is hidden after deactivation so the next run starts with it off.
        effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(false);

        btg = null;
    }

    /// <summary>
    /// エフェクトのパーツ
    /// </summary>
    private enum EFFECT_PARTS
    {
        /// <summary>
        /// Index of the part in effectObj.
        /// </summary>
        PARTS_01,
    }



}
