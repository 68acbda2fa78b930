/*
 * Awake sets action to StartCor, which runs EffectMove. EffectMove calls SetIsEvent(true) at once,
 * polls GetEndTimer each frame, then deactivates the object and clears btg.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 専用の動きを持たないエフェクト：すぐに節目（ヒット）を知らせ、再生時間が終わったら消える。
/// </summary>
public class Eff_Dummy : EffectBase
{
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
        SetIsEvent(true);

        while (true)
        {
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
