/*
 * Plays the enter sound and waits one stage of limitTimes, then sets the event flag. It then polls
 * GetEndTimer each frame before hiding the object. btg holds the running coroutine from StartCor
 * until the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_005 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { .5f };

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
        
        ConnectControl.self.StartSe(SoundConfig.SE_Type.ENTER_EFFECT_5);
        for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0;

            while (true)
            {
                // The rate is capped at 1, and the loop leaves once elapsed time since baseTime_
                // reaches the stage length. With the default .5, the event fires once
                // GetNowTime(0) is at least .5.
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

        // The object stays active past the last stage until GetEndTimer reports true, checked once
        // per frame.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }
            yield return null;
        }

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
