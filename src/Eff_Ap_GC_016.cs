/*
 * Plays a two-part explosion effect. EffectMove resets every part onto this object at unit scale
 * and hides it. It shows both parts at local effectPos[0] and raises the event flag at once,
 * before any wait. It then runs two linear 0.5 segments, plays the explosion sound when the second
 * ends, and waits for GetEndTimer before hiding the object and both parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_016 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.5f,0.5f };

    private enum EFFECT_PARTS
    {
        PARTS_001,
        PARTS_002,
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

        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(true);
        effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(true);
        // Both parts take the same local offset, so they overlap at the start.
        effectObj[(int)EFFECT_PARTS.PARTS_001].transform.localPosition = effectPos[0];
        effectObj[(int)EFFECT_PARTS.PARTS_002].transform.localPosition = effectPos[0];

        // Raised on the coroutine's first step, before any frame is waited, unlike the
        // segment-based flags elsewhere in this effect set.
        SetIsEvent(true);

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

            // With {0.5, 0.5}, case 0 has no action, and the sound plays once GetNowTime(0.5)
            // reaches 0.5.
            switch (i)
            {
                case 0:
                    break;
                case 1:
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.EXPLOSION_2);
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
        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(false);
        btg = null;
        yield break;
    }

}
