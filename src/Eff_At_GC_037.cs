/*
 * Runs a three-stage strike: a forward push from effectPos[0], then a knockback that swings
 * sideways and lands on effectPos[1], then a swap from the first child to the PARTS_001 object.
 * Stages pass position through effectPos[0]. With the defaults, SetIsEvent fires at 1.2 s and the
 * object hides at 2.2 s.
 */
using UnityEngine;
using System.Collections;

// ガンダム-格闘
public class Eff_At_GC_037 : EffectBase
{
    // 経過時間
    [SerializeField]
    float[] limitTimes = new float[]{0.6f, 0.6f, 1.0f};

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
        // 残像補正
        InitEffectPartsObj();

        // CGの子供の方にエフェクトがあるので、補正
        Transform trs_ = this.gameObject.transform.GetChild(0);
        // The visible graphics sit on the first child, so it is activated here and later handed to
        // Move_Three to switch off.
        trs_.gameObject.SetActive(true);

        // 格闘音
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_1);

        // 初期の位置補正
        yield return StartCoroutine(Move_One());

        // ノックバック
        yield return StartCoroutine(Move_Two());

        // 殴る
        ConnectControl.self.StartSe(SoundConfig.SE_Type.STRIKE_2);
        yield return StartCoroutine(Move_Three(trs_));

        // 表示OFF
        this.gameObject.SetActive(false);
        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(false);

        // 実行可能
        btg = null;
    }

    // 初期位置補正
    IEnumerator Move_One()
    {
        // 制限時間
        float limitTime_ = limitTimes[0];

        // 通常移動
        float scaleX_ = EffectControl.self.GetCarame3D(EffectControl.LAYER.TOP).transform.localPosition.z;
        while(true) {
            // nowTime
            float nowTime_ = GetNowTime();

            // 比率
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0.0f, 1.0f, nowTime_, limitTime_);

            // 移動
            Vector3 startVec3_ = effectPos[0];
            // The target grows with rate_, and Lerp scales by rate_ again, so the offset is rate_²
            // × scaleX_ / 5. With scaleX_ at 10, the offset is 0.5 at rate 0.5 and 2.0 at the end.
            Vector3 endVec3_ = effectPos[0] + rate_ * scaleX_ / 5.0f * Vector3.forward;
            this.gameObject.transform.localPosition = Vector3.Lerp(startVec3_, endVec3_, rate_);

            // breakはnowTimeの状態がすでに完了してから入れるのが◎
            if(rate_ >= 1.0f) { break; }

            // 後処理を待つ
            yield return null;
        }
    }

    // 移動
    IEnumerator Move_Two()
    {
        // 制限時間
        float limitTime_ = limitTimes[1];

        // z軸のpos格納
        effectPos[0] = this.gameObject.transform.localPosition;

        // effectPos[0] now holds where Move_One finished, so the knockback starts from there.
        while(true) {
            // nowTime
            float nowTime_ = GetNowTime(limitTimes[0]);

            // 比率
            float rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, nowTime_, limitTime_);

            // 半円のValue[0~1]
            float radRate_ = Mathf.Min(1.0f, nowTime_ / limitTime_);

            // 0deg~180deg
            float rad_ = Mathf.Sin(180 * radRate_ * Mathf.Deg2Rad);

            // 後ろに移動
            Vector3 startVec3_ = effectPos[0];
            // rad_ is a half sine of linear time: 0 at the start, 1 halfway (target 5 units right
            // of effectPos[1]), and about 0 at the end. The sideways bulge therefore vanishes and
            // the object lands on effectPos[1], with the Exponential_IN rate_ pushing most travel
            // late.
            Vector3 endVec3_ =  effectPos[1] + rad_ * 5.0f * Vector3.right;
            this.gameObject.transform.localPosition = Vector3.Lerp(startVec3_, endVec3_, rate_);

            // breakはnowTimeの状態がすでに完了してから入れるのが◎
            if(rate_ >= 1.0f) { break; }

            // 後処理を待つ
            yield return null;
        }
    }

    // 移動
    IEnumerator Move_Three(Transform trs_)
    {
        // 制限時間
        float limitTime_ = limitTimes[2];

        // 演出終了
        SetIsEvent();

        // 格納オブジェ小
        trs_.gameObject.SetActive(false);
        // Shown in place of the hidden child and given this object's local position.
        effectObj[(int)PARTS.PARTS_001].gameObject.SetActive(true);
        effectObj[(int)PARTS.PARTS_001].gameObject.transform.localPosition = this.gameObject.transform.localPosition;

        // 通常表示
        yield return new WaitForSeconds(limitTime_);
    }
}
