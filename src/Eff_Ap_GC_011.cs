/*
 * Plays a two-part effect placed from effectPos. EffectMove moves this object to the world origin,
 * hides its first child, and resets every part onto this object at unit scale, hidden. It then
 * sets the two part offsets, shows the first child and PARTS_002, and plays the sound. One 2.5
 * segment follows, after which the event flag is raised. The coroutine then waits for GetEndTimer
 * before hiding the object and both parts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Ap_GC_011 : EffectBase
{
    [SerializeField]
    private float[] limitTimes = { 2.5f };

    /// <summary>
    /// 子の部分
    /// </summary>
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
        Transform trs_ = null;

        // Set before the reset loop, so the loop copies (0, 0, 0) into each part's world position.
        base.gameObject.transform.position = Vector3.zero;
        trs_ = base.gameObject.transform.GetChild(0);
        trs_.gameObject.SetActive(false);

        //----------------不要なオブジェクトの削除-----------------
        if (effectObj != null)
        {
            for (var i = 0; i < effectObj.Length; i++)
            {
                effectObj[i].transform.position = transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
            // Keeps only the height of effectPos[0]. With effectPos[0] = (2, 3, 0), PARTS_001 sits
            // at local (0, 3, 0) and PARTS_002 at (2, 3, 0).
            Vector3 parts01_vec3_ = new Vector3(0.0f, effectPos[0].y, 0.0f);
            effectObj[(int)EFFECT_PARTS.PARTS_001].transform.localPosition = parts01_vec3_;
            // PARTS_001 casts to 0, so this reads the same effectPos[0] as the line above.
            effectObj[(int)EFFECT_PARTS.PARTS_002].transform.localPosition = effectPos[(int)EFFECT_PARTS.PARTS_001];
            // The child hidden at the start is shown again only inside this block. When effectObj
            // is null it stays hidden, and no sound plays either.
            base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(true);
            ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_11);
        }

        //----------------不要なオブジェクトの削除-------ーーー---------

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

            // With {2.5}, the event fires once GetNowTime(0) reaches 2.5.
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
        effectObj[(int)EFFECT_PARTS.PARTS_001].SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_002].SetActive(false);

        btg = null;
        yield break;
    }

}
