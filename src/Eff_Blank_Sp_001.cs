/*
 * Runs one timed phase while calling UpdateEffectPos every frame. It plays SCRATCH_2, waits for
 * the serialized limitTimes[0], sets the event flag, then keeps updating position until
 * GetEndTimer() is true and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class Eff_Blank_Sp_001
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

        ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_2);

        // limitTimes is not overwritten here, so the phase length comes only from the serialized
        // array; its default new float[1] holds 0.
        for (int i_ = 0; i_ < limitTimes.Length; baseTime_ += limitTime_, i_++)
        {
            limitTime_ = limitTimes[i_];
            rate_ = 0f;

            while (true)
            {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                // Position is updated before the break check, so the last frame of the phase is
                // positioned too.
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
            // Updating continues after the flag is set, up to and including the frame on which the
            // end timer fires.
            UpdateEffectPos();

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
