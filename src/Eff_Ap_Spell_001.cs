/*
 * Plays the spell sound, then waits the single one-second stage from limitTimes before setting the
 * event flag. It keeps the object active until GetEndTimer is true, then deactivates it and clears
 * btg, the coroutine handle set in StartCor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Spell_001 : EffectBase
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
        
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT);
        for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0;

            while (true)
            {
                // Dividing by limitTime_ turns elapsed time into a 0–1 progress value. For
                // example, 0.5 s into the one-second stage gives 0.5 and another frame's wait.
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

        // The wait lasts as long as GetEndTimer stays false, independent of limitTimes.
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
