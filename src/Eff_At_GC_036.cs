/*
 * Plays a sound, resets local position to zero, then waits limitTimes[0] and limitTimes[1]. Only
 * after both waits does it call SetIsEvent, hide the object and clear btg. With the defaults that
 * takes 4.5 s; SetIsEvent comes last here rather than between stages.
 */
using UnityEngine;
using System.Collections;

// ガンダム-戦闘不能
public class Eff_At_GC_036 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{2.5f, 2f};

    /// <summary>
    /// StartCor is registered as action here, and it stores the running coroutine in btg.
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
        // 音
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_36);

        // 初期移動
        yield return StartCoroutine(Move_One());

        // 移動
        yield return StartCoroutine(Move_Two());

        // 演出終了
        SetIsEvent();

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

        // 位置初期化
        this.gameObject.transform.localPosition = Vector3.zero;

        // 通常表示
        yield return new WaitForSeconds(limitTime_);
    }

    // 移動
    IEnumerator Move_Two()
    {
        // 制限時間
        float limitTime_ = limitTimes[1];

        // 通常表示
        yield return new WaitForSeconds(limitTime_);
    }
}
