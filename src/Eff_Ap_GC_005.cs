/*
 * Plays a timed effect that only makes sound. Awake stores StartCor in the inherited action hook,
 * and invoking that hook starts EffectMove. EffectMove plays the gate sound and waits through each
 * segment in limitTimes. It raises the event flag when the first segment ends, then polls
 * GetEndTimer every frame before hiding the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_005 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 1.0f,1.0f };

    private void Awake()
    {
        action = StartCor;
    }

    private void StartCor()
    {
        // btg keeps the running coroutine's handle; EffectMove sets it back to null when it
        // finishes.
        btg = StartCoroutine(EffectMove());
    }

    
    // エフェクトの動き処理
    private IEnumerator EffectMove()
    {
        float baseTime_ = 0.0f;      // 全体の基準時間を初期化
        float limitTime_ = 0.0f;
        float rate_ = 0.0f; // レート

        ConnectControl.self.StartSe(SoundConfig.SE_Type.GATE_OPEN_RE);

        //----------------コルーチンの移動処理-----------------
        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0.0f; // レート初期化

            while (true)
            {
                //経過時間÷制限時間(トータルの時間)。1.0を超える数字にならないように制御する
                rate_ = Mathf.Min(1.0f, GetNowTime(baseTime_) / limitTime_);

                //レートが変化しきっていないか
                if (rate_ < 1.0f)
                    yield return null;
                else
                    break;

            } // while (true) end

            switch (i)
            {
                case 0:
                    SetIsEvent(true);
                    break;
                default:
                    break;
            }
        }
        //----------------コルーチンの移動処理-----------------
        while (true)
        {
            if (GetEndTimer() == true)
                break;
            yield return null;
        }

        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
