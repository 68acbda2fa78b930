/*
 * Plays a launch sound, waits limitTimes[0], calls SetIsEvent, waits limitTimes[1], then hides the
 * object and clears btg; nothing is moved. With the defaults, SetIsEvent comes at 1.0 s and the
 * object hides at 1.5 s.
 */
using UnityEngine;
using System.Collections;

// ガンダム-射撃1HIT時
public class Eff_At_GC_034 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{1.0f,0.5f};

    /// <summary>
    /// Awake only registers StartCor as the base class's action, so the coroutine starts whenever
    /// that action is invoked.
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
        // 発射音
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_04);

        // 初期移動
        yield return StartCoroutine(Move_One());

        // 移動
        yield return StartCoroutine(Move_Two());

        // 表示OFF
        this.gameObject.SetActive(false);

        // 実行可能
        btg = null;
    }

    // 初期位置補正
    IEnumerator Move_One()
    {
        // 制限時間
        float limitTime_ = limitTimes[0];

        // 通常表示
        yield return new WaitForSeconds(limitTime_);
    }

    // 移動
    IEnumerator Move_Two()
    {
        // 制限時間
        float limitTime_ = limitTimes[1];

        // 演出終了
        SetIsEvent();

        // 通常表示
        yield return new WaitForSeconds(limitTime_);
    }
}
