/*
 * Sets the event flag, then calls UpdateEffectPos every frame until GetIsEvent returns false. It
 * then hides the GameObject and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Soul_Lv2 : EffectBase
{
    public Eff_Soul_Lv2()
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
        SetIsEvent(true);

        while(true)
        {
            UpdateEffectPos(null, null);

            // The check comes after the update, so the final frame still repositions.
            if (GetIsEvent() == false)
                break;

            yield return null;
        }

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
