/*
 * Plays a one-part effect with a sound over one eased segment. EffectMove first clears the event
 * flag. It then resets every entry of effectObj to the local origin at unit scale, hides it, and
 * shows only PARTS_01. When the 1.8 segment ends it raises the event flag, then waits for
 * GetEndTimer before hiding both this object and the part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_006 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 1.8f };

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

        // Cleared first, so for this run the flag goes true only after its first segment.
        SetIsEvent(false);

        //----------------不要なオブジェクトの削除-----------------
        if (effectObj != null)
        {
            for (var i = 0; i < effectObj.Length; i++)
            {
                effectObj[i].transform.localPosition = Vector3.zero;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }
        //----------------不要なオブジェクトの削除-----------------

        effectObj[(int)PARTS.PARTS_01].SetActive(true);
        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_06);

        //----------------コルーチンの移動処理-----------------
        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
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

        // Deactivating the object stops its coroutines from resuming, but the lines below still
        // run in this step because the coroutine has not yielded yet.
        gameObject.SetActive(false);
        effectObj[(int)PARTS.PARTS_01].SetActive(false);
        btg = null;
        yield break;
    }

}
