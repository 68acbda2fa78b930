/*
 * Places the effect on the player or enemy dummy selected by effectTarget. It then polls
 * GetEndTimer once per frame, and when that returns true it hides the GameObject and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Soul_Eu_004 : EffectBase
{
    public Eff_Soul_Eu_004()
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
        // Any other target value leaves the position unchanged.
        switch (effectTarget)
        {
            case EffectControl.EFFECTTARGET.PLAYER:
                SetPos(EffectControl.self.dummy_Player, EffectControl.self.dummy_Player);
                break;
            case EffectControl.EFFECTTARGET.ENEMY:
                SetPos(EffectControl.self.dummy_Enemy, EffectControl.self.dummy_Enemy);
                break;
        }

        while(!GetEndTimer())
        {
            yield return null;
        }

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
