/*
 * Runs two timed UpdateLimitPosCor stages without sound, then hides the object and clears btg.
 * SetIsEvent is called as the second stage begins, 0.3 s in with the defaults, and the effect
 * lasts 1.0 s.
 */
using UnityEngine;
using System.Collections;

// ジークジオン-シュツルムファウスト
public class Eff_At_GC_039 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{0.3f, 0.7f};

    /// <summary>
    /// Awake only registers StartCor as action; nothing moves until that action is called.
    /// </summary>
    private void Awake() 
    {
        // 開始
        action = StartCor;
    }

    // 開始
    private void StartCor()
    {
        // エフェクト移動
        btg = StartCoroutine(EffectMove());
    }

    // 移動
    IEnumerator EffectMove()
    {
        // 移動
        yield return StartCoroutine(MoveOne());

        // 移動
        yield return StartCoroutine(MoveTwo());

        // 表示OFF
        this.gameObject.SetActive(false);

        // 実行可能
        btg = null;
    }

    // One
    IEnumerator MoveOne()
    {
        // 制限時間
        float limitTime_ = limitTimes[0];

        // 移動(原点 → )
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_));
    }

    // Two
    IEnumerator MoveTwo()
    {
        // 制限時間
        float limitTime_ = limitTimes[1];

        // 演出終了
        SetIsEvent();

        // 移動
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, limitTimes[0]));
    }
}
