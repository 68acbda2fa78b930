/*
 * Runs the shared single-stage timing with no sound of its own. It waits one second by default,
 * sets the event flag, waits for GetEndTimer, then deactivates itself and clears btg, which
 * StartCor filled when the action started the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Trap_001 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { 1 };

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
        
        for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0;

            while (true)
            {
                // The stage ends on the first frame where elapsed time since baseTime_ reaches
                // limitTime_, so its real length rounds up to a frame boundary.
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

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }
}
