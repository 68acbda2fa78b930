/*
 * Plays SCRATCH_2 and calls UpdateEffectPos every frame over one phase spanning all of
 * GetAllTime(). It sets the event flag when the phase ends. It keeps updating position until
 * GetEndTimer() is true, then deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class Eff_Blank_Sp_004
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

        // The full span is used; with GetAllTime() of 2, the flag is set on the first frame where
        // GetNowTime(0) reaches 2.
        limitTimes[0] = GetAllTime();

        ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_2);

        for (int i_ = 0; i_ < limitTimes.Length; baseTime_ += limitTime_, i_++)
        {
            limitTime_ = limitTimes[i_];
            rate_ = 0f;

            while (true)
            {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                // Called before the break check, so the position is refreshed even on the frame
                // that ends the phase.
                UpdateEffectPos();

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
            UpdateEffectPos();

            if (GetEndTimer())
            {
                break;
            }


            yield return null;
        }

        // Reached only after GetEndTimer() returns true.
        gameObject.SetActive(false);

        btg = null;

    }
}
