/*
 * Works the same way as the other single-stage effects, with its own sound. After one limitTimes
 * stage it sets the event flag, then waits for GetEndTimer, then deactivates itself and clears
 * btg, the handle stored by StartCor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_006 : EffectBase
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
        
        ConnectControl.self.StartSe(SoundConfig.SE_Type.ENTER_EFFECT_6);
        // Stages run back to back because baseTime_ adds each length after its stage. Only index 0
        // triggers SetIsEvent, so a longer array adds silent waits after the event.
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

        // The end wait is separate from the stage timing, so the effect can outlast the final
        // stage.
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
