/*
 * Plays a lightning strike. The main lightning part is placed relative to this object and shown,
 * then two timed segments run. The thunder sound and a screen quake start when the first segment
 * ends, and the event flag is raised when the second ends. It then waits for GetEndTimer before
 * hiding the object and both parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_007 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.8f, 0.2f };
    /// <summary>
    /// 子の部分
    /// </summary>
    private enum EFFECT_PARTS
    {
        MAIN_LIGTHNIG,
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
        // Takes a quarter of the part's current world position and places the part that far back
        // from this object. With the part at (4, 8, 0) and this object at the origin, the part
        // moves to (-1, -2, 0).
        Vector3 newVec3_ = effectObj[(int)EFFECT_PARTS.MAIN_LIGTHNIG].transform.position / 4;
        effectObj[(int)EFFECT_PARTS.MAIN_LIGTHNIG].transform.position = transform.position - newVec3_;
        effectObj[(int)EFFECT_PARTS.MAIN_LIGTHNIG].SetActive(true);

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

            // With {0.8, 0.2}, case 0 runs once GetNowTime(0) reaches 0.8, and case 1 once
            // GetNowTime(0.8) reaches 0.2.
            switch (i)
            {
                case 0:
                    ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_THUNDER_ALL);
                    // The sound and the quake are started in the same case, so both begin on the
                    // same frame.
                    BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.7f, 0.01f);
                    EffectControl.self.StartPostEffect(iData_);
                    break;
                case 1:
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
        effectObj[(int)EFFECT_PARTS.MAIN_LIGTHNIG].SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(false);
        btg = null;
        yield break;

    }

}
