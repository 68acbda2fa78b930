/*
 * Plays an effect with a short screen quake that later moves itself under the bottom layer parent.
 * EffectMove resets every part onto this object at unit scale, hides it, and plays a sound. It
 * then runs the two eased segments in limitTimes. The quake starts and the event flag is raised
 * when the first segment ends, and the move under the bottom layer parent happens when the second
 * ends. Finally it waits for GetEndTimer and hides the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_008 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 0.4f, 2.6f };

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
                // The world position is copied, so each part starts exactly on this object
                // whatever its own parent's offset.
                effectObj[i].transform.position = transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }
        //----------------不要なオブジェクトの削除-------ーーー---------

        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_08);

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
                    // The quake and the event flag are set on the same frame, at the end of the
                    // 0.4 segment.
                    BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.1f, 0.03f);
                    EffectControl.self.StartPostEffect(iData_);
                    SetIsEvent(true);
                    break;
                case 1:
                    //不思議な光の弾の前後関係を底=カードの後ろ、にして、カードの下位置にあるゲームオブジェクトで
                    //缶詰にしてしまう。こうすることで、カードの同一フレームエフェクトの不思議な光の描画を遅らせることが出来る。
                    gameObject.transform.parent = EffectControl.self.GetParent(TCGCommon.EFFECT_ID.MAX, EffectControl.LAYER.BOTTOM);
                    // Assigning Transform.parent keeps the world position, so the object stays
                    // where it is on screen. SetChildLayer then gives all its descendants the
                    // bottom layer's layer.
                    NGUITools.SetChildLayer(gameObject.transform, EffectControl.self.GetObjLayer(TCGCommon.EFFECT_ID.MAX, EffectControl.LAYER.BOTTOM));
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

        // Nothing here moves the object back from the bottom layer parent, so it stays there after
        // being hidden.
        gameObject.SetActive(false);
        btg = null;
        yield break;
    }

}
