/*
 * Plays a short one-part effect. EffectMove resets every part onto this object at unit scale,
 * hides it, then shows PARTS_001 and plays the sound. It waits one linear segment of limitTimes[0]
 * and raises the event flag, then polls GetEndTimer each frame before hiding the object and the
 * part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_014 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.3f };

    /// <summary>
    /// 子の部分
    /// </summary>
    private enum EFFECT_PARTS
    {
        PARTS_001,
    }

    private void Awake()
    {
        action = StartCor;
    }

    private void StartCor()
    {
        btg = StartCoroutine(EffectMove());
    }


    // エフェクトの動き処理
    private IEnumerator EffectMove()
    {
        float baseTime_ = 0.0f;      // 全体の基準時間を初期化
        float limitTime_ = 0.0f;
        float rate_ = 0.0f; // レート

        //----------------不要なオブジェクトの削除-----------------
        if (effectObj != null)
        {
            for (var i = 0; i < effectObj.Length; i++)
            {
                effectObj[i].transform.position = transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }

        // Shown after the reset loop, so it is the only part visible.
        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(true);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_14);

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

            // Only case 0 has an action, so any extra entries added to limitTimes only lengthen
            // the wait before the end timer check.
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
            // The end wait is separate from the segments, so the object stays visible after the
            // event for as long as GetEndTimer returns false.
            if (GetEndTimer() == true)
                break;
            yield return null;
        }

        gameObject.SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(false);
        btg = null;
        yield break;
    }

}
