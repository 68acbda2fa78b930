/*
 * Runs two timed phases back to back through UpdateLimitPosCor after playing a sound, then
 * deactivates. Move_Two raises the event flag before the second phase starts. Each yield on
 * StartCoroutine waits for the nested coroutine to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_035 : EffectBase
{

    /// <summary>
    /// 移動速度制限
    /// </summary>
    [SerializeField]
    float[] limitTimes = { 0.5f, 0.5f };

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

        ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_THUNDER);

        yield return StartCoroutine(Move_One());

        yield return StartCoroutine(Move_Two());

        gameObject.SetActive(false);

        btg = null;
    }

    /// <summary>
    /// エフェクトの動き
    /// </summary>
    IEnumerator Move_One()
    {
        float limitTime_ = limitTimes[0];

        // The first phase starts at 0 and lasts limitTimes[0].
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, 0f));


    }

    /// <summary>
    /// エフェクトの動き
    /// </summary>
    IEnumerator Move_Two()
    {
        float limitTime_ = limitTimes[1];

        // The event fires at the switch between the phases, 0.5 in with the defaults.
        SetIsEvent(true);

        // The second phase is given limitTimes[0] as its start, so with the defaults it covers 0.5
        // to 1.0.
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, limitTimes[0]));


    }
}
