/*
 * Plays a three-phase attack effect in one coroutine. Phase lengths come from GetAllTime, and the
 * position is refreshed every frame. A slash sound marks the end of the first phase and
 * SetIsEvent(true) the end of the second, after which the object deactivates.
 */
using UnityEngine;
using System.Collections;

public class Eff_At_Normal_002 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = new float[3];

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

        // Inspector values are overwritten on every run: with GetAllTime 3, the phases last 0.2, 1
        // and 3.
        limitTimes[1] = GetAllTime() / 3f;
        limitTimes[2] = GetAllTime();
        limitTimes[0] = limitTimes[1] / 5;

        // baseTime_ sums the finished phases, so in that example phases start from bases 0, 0.2
        // and 1.2.
        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;

            while (true)
            {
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
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.SLASH_2);
                    break;
				case 1:
                    SetIsEvent(true);
                    break;
            }
        }

        gameObject.SetActive(false);

        btg = null;
        yield break;
    }
}
