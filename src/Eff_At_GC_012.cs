/*
 * Plays a two-part effect as a coroutine. Awake sets StartCor as the base class action, which
 * starts EffectMove and keeps its handle in btg. EffectMove resets and shows both parts, waits out
 * two timed phases in order, raises the event flag after the first, and hides everything once the
 * end timer finishes.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_GC_012 : EffectBase
{
    /// <summary>
    /// Phase durations in seconds; the second entry is replaced at runtime by GetAllTime().
    /// </summary>
    [SerializeField] private float[] limitTimes = new float[] { 1.5f, 0f };

    void Awake()
    {
        action = StartCor;
    }
    void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

    private enum EFFECT_PARTS
    {
        PARTS_01,
        PARTS_02,
    }

    IEnumerator EffectMove()
    {
        float baseTime_ = 0, limitTime_ = 0, rate_ = 0;

        Transform thisTrs_ = gameObject.gameObject.transform.GetChild(0);

        thisTrs_.gameObject.SetActive(false);
        if (effectObj != null)
        {
            for (int i = 0; i < effectObj.Length; i++)
            {
                effectObj[i].transform.position = gameObject.transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }
        
        // Mirrors the object's height across y = 0, e.g. an object at y = 2 puts this part at (0,
        // -2, 0).
        effectObj[(int)EFFECT_PARTS.PARTS_02].transform.position = new Vector3(0, gameObject.transform.position.y * -1, 0);

        effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(true);
        effectObj[(int)EFFECT_PARTS.PARTS_02].SetActive(true);

        limitTimes[(int)EFFECT_PARTS.PARTS_02] = GetAllTime();

        // サウンド
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_12, false);

        for (int i = 0; i < limitTimes.Length; i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0;

            while (true)
            {
                // baseTime_ holds the summed durations of earlier phases, so each phase is timed
                // from its own start and ends when the eased rate reaches 1.
                rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, GetNowTime(baseTime_), limitTime_);
                if (rate_ >= 1f) { break; }
                yield return null;
            }

            switch ((EFFECT_PARTS)i)
            {
                case EFFECT_PARTS.PARTS_01:
                    // The event flag is raised only after the first phase has run out.
                    SetIsEvent(true);
                    break;
                case EFFECT_PARTS.PARTS_02:
                    break;
            }

            baseTime_ += limitTime_;

        }

        // Both phases are done here; hiding waits for the base class end timer.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }
            yield return null;
        }

        gameObject.SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_02].SetActive(false);
        btg = null;
        yield break;
    }
}
