/*
 * Runs a one-stage timed effect. Awake binds StartCor as the action, and StartCor keeps the
 * running EffectMove coroutine in btg. EffectMove plays a sound, waits out each limitTimes stage,
 * sets the event flag after the first stage, waits for GetEndTimer, and then hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_004 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { .3f };

    void Awake()
    {
        //アクションは最初に設定して下さい
        action = new EffectAction(StartCor);
    }

    void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

    IEnumerator EffectMove()
    {
        //できるだけ共通の記法にしてください
        float baseTime_ = 0;
        float limitTime_ = 0;
        float rate_ = 0;
        
        ConnectControl.self.StartSe(SoundConfig.SE_Type.ENTER_EFFECT_4);
        // baseTime_ grows by each finished stage. With the default .3, the single stage ends once
        // GetNowTime(0) reaches .3. An empty array would skip SetIsEvent entirely.
        for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0;

            while (true)
            {
                rate_ = Mathf.Min(1, GetNowTime(baseTime_) / limitTime_);
                if (rate_ >= 1)
                {
                    break;
                }
                yield return null;
            }

            switch (i)
            {
                case 0:
                    SetIsEvent(true);
                    break;
            }
        }

        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }
            yield return null;
        }

        // Deactivating stops further coroutine steps, but the lines below still run in this same
        // step, so btg is cleared.
        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
