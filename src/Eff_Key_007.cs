/*
 * Once its action runs StartCor, the effect waits for EndIsEventCor(true) to finish, then hides
 * its GameObject and sets btg back to null.
 */
using UnityEngine;
using System.Collections;

public class Eff_Key_007 : EffectBase
{
    [SerializeField]
    float[] limitTimes = new float[] { 1f };

    public Eff_Key_007()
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
        yield return StartCoroutine(EndIsEventCor(true));
        gameObject.SetActive(false);
        btg = null;
        yield break;
    }
}
