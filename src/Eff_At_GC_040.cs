/*
 * Raises the event flag at once, then runs one timed phase through UpdateLimitPosCor before
 * deactivating. StartCor keeps the coroutine in btg until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_040 : EffectBase
{

    /// <summary>
    /// 移動速度制限
    /// </summary>
    [SerializeField]
    float[] limitTimes = { 0.5f};

    void Awake()
    {

        // Registers StartCor as the action that starts the effect.
        action = new EffectAction(StartCor);

    }

    /// <summary>
    /// エフェクトの開始
    /// </summary>
    private void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }


    /// <summary>
    /// 移動の制限をわかりやすくするためのメソッド
    /// </summary>
    IEnumerator EffectMove()
    {

        // Waits for MoveOne to finish before deactivating.
        yield return StartCoroutine(MoveOne());

        gameObject.SetActive(false);

        btg = null;
    }

  
    /// <summary>
    /// エフェクトの動き
    /// </summary>
    IEnumerator MoveOne()
    {
        float limitTime_ = limitTimes[0];

        // The event fires before the movement starts, not after it ends.
        SetIsEvent(true);

        // A single phase from 0 lasting limitTimes[0], 0.5 by default.
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, 0f));


    }
}
