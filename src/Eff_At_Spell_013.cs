/*
 * Runs one timed phase for a spell effect. It clears the event flag, sets the position from
 * effectPos[1] and plays SPELL_EFFECT_13. After 90% of GetAllTime() it sets the flag, then waits
 * frame by frame for GetEndTimer() and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Spell_013
    : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[1];

    void Awake()
    {
        action = StartCor;
    }

    void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

    IEnumerator EffectMove()
    {
        float baseTime_ = 0f;
        float limitTime_ = 0f;
        float rate_ = 0f;

        SetIsEvent(false);

        // Example: GetAllTime() of 3 gives 3 - 0.3 = 2.7 as the length of the only phase.
        limitTimes[0] = GetAllTime() - GetAllTime() / 10f;

        transform.localPosition = effectPos[1];

        ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_13);

        for (int i_ = 0; i_ < limitTimes.Length; baseTime_ += limitTime_, i_++)
        {
            limitTime_ = limitTimes[i_];
            rate_ = 0f;

            while (true)
            {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                // Mathf.Min caps rate_ at 1, so this break fires on the first frame that elapsed
                // time reaches the phase length. The check comes before the yield, so an already
                // elapsed phase ends without waiting a frame.
                if (rate_ >= 1f)
                {
                    break;
                }


                yield return null;
            }

            switch (i_)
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

    }
}
