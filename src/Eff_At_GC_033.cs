/*
 * Shows one part object and moves it through two timed UpdateLimitPosCor stages while a separate
 * coroutine plays sound effects, then hides everything. StartCor keeps the EffectMove coroutine in
 * btg, and btg is cleared at the end. SetIsEvent fires when the second stage starts, after
 * limitTimes[0].
 */
using UnityEngine;
using System.Collections;

// ガンダム-射撃1HIT時
public class Eff_At_GC_033 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{1.0f, 1.5f};

    // 部位
    public enum PARTS{
        PARTS_001
    }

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
        // エフェクト表現
        effectObj[(int)PARTS.PARTS_001].gameObject.transform.parent = this.gameObject.transform;
        // The part is reparented to this object and zeroed, so it starts at this effect's origin.
        effectObj[(int)PARTS.PARTS_001].gameObject.transform.localPosition = Vector3.zero;
        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(true);

        // 音
        StartCoroutine(CtrlSE());

        // 初期移動
        yield return StartCoroutine(Move_One());

        // 移動
        yield return StartCoroutine(Move_Two());

        // 表示OFF
        this.gameObject.SetActive(false);
        // The part is switched off explicitly, so it stays hidden when this object is activated
        // again.
        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(false);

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
        // Runs alongside the movement and is not awaited. GCATK_22 plays at 0 s, then
        // SHOOT_EFFECT_1 at 0.5, 0.58 and 0.63 s, well inside the default 2.5 s total.
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_22); yield return new WaitForSeconds(0.5f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_1); yield return new WaitForSeconds(0.05f);
        yield return new WaitForSeconds(0.03f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_1); yield return new WaitForSeconds(0.02f);
        yield return new WaitForSeconds(0.03f);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_1);
    }
}
