/*
 * Runs a timed effect in two stages: Move_One waits limitTimes[0], then Move_Two calls
 * SetIsEvent(false) and waits limitTimes[1]. After both stages it hides the GameObject and clears
 * btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Key_008 : EffectBase
{
    /// <summary>
    /// Holds one wait per stage, so it needs at least two entries for Move_Two's index.
    /// </summary>
    [SerializeField]
    float[] limitTimes = new float[] { 2f, 0.5f };

    public Eff_Key_008()
    {

    }

    void Awake()
    {
        action = new EffectAction(StartCor);
    }

    void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }

   
    IEnumerator EffectMove()
    {
        float baseTime_ = 0f;
        int limitItera_ = 0;

        yield return StartCoroutine(Move_One(baseTime_, limitItera_));
        // With the defaults, baseTime_ becomes 2 and the index moves to 1, so Move_Two waits 0.5 s
        // and the effect lasts 2.5 s.
        baseTime_ += limitTimes[limitItera_];
        limitItera_++;

        yield return StartCoroutine(Move_Two(baseTime_, limitItera_));

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

    IEnumerator Move_One(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        yield return new WaitForSeconds(limitTime_);
        yield break;
    }

    IEnumerator Move_Two(float baseTime_, int limitItera_)
    {
        float limitTime_ = limitTimes[limitItera_];

        SetIsEvent(false);
        yield return new WaitForSeconds(limitTime_);
        yield break;
    }
}
