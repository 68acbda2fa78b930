/*
 * Waits half of GetAllTime(), sets the event flag, then waits for GetEndTimer() and deactivates
 * the object. It plays no sound and sets no position.
 */
using System.Collections;
using UnityEngine;

public class Eff_Blank_Sp_002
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

        // With GetAllTime() of 4, the phase ends and SetIsEvent(true) runs once GetNowTime(0)
        // reaches 2.
        limitTimes[0] = GetAllTime() / 2f;

        for (int i_ = 0; i_ < limitTimes.Length; baseTime_ += limitTime_, i_++)
        {
            limitTime_ = limitTimes[i_];
            rate_ = 0f;

            while (true)
            {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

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


        // This second wait starts after the flag is set; btg is cleared only after the object has
        // been deactivated.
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
