/*
 * Plays a falling-coin effect. EffectMove hides the first child of this object, then resets every
 * part onto this object with unit scale and no rotation, and hides it. It plays a sound and shows
 * FALL_COIN_BOTTOM. Over two timed segments it raises the event flag when the first ends and shows
 * the hidden child when the second ends. It then waits for GetEndTimer and hides the object and
 * both coin parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_010 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 1.2f, 0.4f };

    /// <summary>
    /// 子の部分
    /// </summary>
    private enum EFFECT_PARTS
    {
        FALL_COIN_CENTER,
        FALL_COIN_BOTTOM,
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
        // gameObject.gameObject is the same object, so this is the first child of this transform.
        // It stays hidden until the second segment ends.
        Transform thisTrs_ = gameObject.gameObject.transform.GetChild(0); //コインのオブジェクトを取得

        thisTrs_.gameObject.SetActive(false);

        //----------------不要なオブジェクトの削除-----------------
        if (effectObj != null)
        {
            for (var i = 0; i < effectObj.Length; i++)
            {
                effectObj[i].transform.position = transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].transform.localRotation = Quaternion.identity;
                effectObj[i].SetActive(false);
            }
        }
        //----------------不要なオブジェクトの削除-------ーーー---------

        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_10);

        // FALL_COIN_CENTER stays hidden from the reset loop, so only the bottom coin shows from
        // the start.
        effectObj[(int)EFFECT_PARTS.FALL_COIN_BOTTOM].SetActive(true);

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

            // With {1.2, 0.4}, case 0 runs once GetNowTime(0) reaches 1.2, and case 1 once
            // GetNowTime(1.2) reaches 0.4.
            switch (i)
            {
                case 0:
                    SetIsEvent(true);
                    break;
                case 1:
                    // The child appears one whole segment after the event flag, not together with
                    // it.
                    thisTrs_.gameObject.SetActive(true);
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
        effectObj[(int)EFFECT_PARTS.FALL_COIN_BOTTOM].SetActive(false);
        effectObj[(int)EFFECT_PARTS.FALL_COIN_CENTER].SetActive(false);
        btg = null;
        yield break;
    }

}
