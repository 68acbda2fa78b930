/*
 * Plays GAS_SPOUT and sets the event flag at once. It then waits for the inherited
 * UpdateLimitPosCor to finish over limitTimes[0] before deactivating the object. limitTimes[0]
 * defaults to 2, can be set in the inspector, and is never overwritten here.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Spell_017
    : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[1] { 2f };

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
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GAS_SPOUT);

        yield return StartCoroutine(Move_One());

        gameObject.SetActive(false);

        btg = null;

    }

    IEnumerator Move_One()
    {
        float limitTime_ = limitTimes[0];

        SetIsEvent(true);

        // The yield makes EffectMove wait for this nested coroutine before hiding the object.
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, 0f));

    }
}
