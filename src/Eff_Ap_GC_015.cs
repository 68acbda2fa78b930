/*
 * Plays a one-part effect at a set offset. EffectMove moves every part to local effectPos[0] at
 * unit scale and hides it, then shows PARTS_01 and plays the sound. It runs one eased 2.3 segment
 * and raises the event flag. It then waits for GetEndTimer before hiding the object and the part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_015 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 2.3f };

    /// <summary>
    /// 子の部分
    /// </summary>
    public enum PARTS
    {
        PARTS_01,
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
                // PARTS_01 casts to 0, so every part gets the same local offset, effectPos[0].
                effectObj[i].transform.localPosition = effectPos[(int)PARTS.PARTS_01];
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }

        effectObj[(int)PARTS.PARTS_01].SetActive(true);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_15);

        //----------------コルーチンの移動処理-----------------
        for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0.0f; // レート初期化

            while (true)
            {
                //経過時間÷制限時間(トータルの時間)。1.0を超える数字にならないように制御する
                rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, GetNowTime(baseTime_), limitTime_);

                //レートが変化しきっていないか
                if (rate_ < 1.0f)
                    yield return null;
                else
                    break;

            } // while (true) end

            switch (i)
            {
                // PARTS_01 casts to 0, so this is the first segment's case; adding an enum member
                // before it would move the event to a later segment.
                case (int)PARTS.PARTS_01:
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
        effectObj[(int)PARTS.PARTS_01].SetActive(false);
        btg = null;
        yield break;
    }

}
