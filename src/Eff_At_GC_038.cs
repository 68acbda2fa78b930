/*
 * Moves the effect through two timed UpdateLimitPosCor stages, the second also given
 * limitTimes[0], while CtrlSE plays two sounds on its own. SetIsEvent fires between the stages,
 * and at the end the object hides and btg is cleared.
 */
using UnityEngine;
using System.Collections;

// ガンダム-射撃
public class Eff_At_GC_038 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{1.0f, 1.0f};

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
        StartCoroutine(CtrlSE());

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

        // 移動(原点 → )
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_));
    }

    // 移動
    IEnumerator Move_Two()
    {
        // 制限時間
        float limitTime_ = limitTimes[1];

        // 演出終了
        SetIsEvent();

        // 移動
        yield return StartCoroutine(UpdateLimitPosCor(limitTime_, limitTimes[0]));
    }

    // 音格納
    IEnumerator CtrlSE()
    {
        // Not awaited by EffectMove. SCRATCH_1 plays at 0.1 s and SCRATCH_2 at 0.6 s, both before
        // the default 2.0 s end.
        yield return new WaitForSeconds(0.1f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1);
        yield return new WaitForSeconds(0.5f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_2);
    }
}
