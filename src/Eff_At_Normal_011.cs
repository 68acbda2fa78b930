/*
 * Runs a single-phase effect timed by GetAllTime, updating its position every frame. When the
 * phase ends it calls SetIsEvent(true), then keeps updating until GetEndTimer returns true before
 * deactivating.
 */
using UnityEngine;
using System.Collections;

public class Eff_At_Normal_011 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = new float[1];


    private void Awake()
    {
        action = StartCor;
    }

    private void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

    private IEnumerator EffectMove()
    {
        float baseTime_ = 0f;
        float limitTime_ = 0f;
        float rate_ = 0f;

        // The one phase spans the whole GetAllTime, so baseTime_ stays 0 while its rate is
        // measured.
        limitTimes[0] = GetAllTime();

        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;

            while (true)
            {
                // rate_ is capped at 1, and the phase ends on the first frame where
                // GetNowTime(baseTime_) reaches limitTime_, after UpdateEffectPos has already run
                // for that frame.
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                UpdateEffectPos();

                if (rate_ >= 1f)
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
            UpdateEffectPos();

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

    private IEnumerator CtrlSE()
    {
        yield return new WaitForSeconds(0.2f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1);
        yield break;
    }
}
