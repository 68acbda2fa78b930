/*
 * Flies a shot along an arc from a start point, chosen by which side is targeted, to effectPos[1],
 * then swaps the launch visual for a burst. Awake registers StartCor as the action. StartCor
 * starts EffectMove and keeps it in btg, and EffectMove clears btg when it ends. EffectMove resets
 * the parts, derives the start point from the top 3D camera, then moves and turns the object each
 * frame until the phase time runs out. After that it raises the event flag, shows the burst, waits
 * for the end timer and hides everything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_021 : EffectBase
{

    /// <summary>
    /// 移動速度制限
    /// </summary>
    [SerializeField]
    float[] limitTimes = { 0.3f };

    void Awake()
    {

        // Only registers StartCor as the action delegate; nothing moves until that delegate is
        // invoked.
        action = new EffectAction(StartCor);
    }

    /// <summary>
    /// エフェクトの開始
    /// </summary>
    private void StartCor()
    {
        // The running coroutine is kept in btg, and EffectMove sets it back to null when it
        // finishes.
        btg = StartCoroutine(EffectMove());
    }


    /// <summary>
    /// エフェクトの動き
    /// </summary>
    IEnumerator EffectMove()
    {
        float baseTime_ = 0f;
        float limitTime_ = 0f;
        float rate_ = 0f;

        // The event flag stays false while the shot is in flight and is set true once the first
        // phase ends.
        SetIsEvent(false);

        var camera_ = EffectControl.self.GetCarame3D(EffectControl.LAYER.TOP);

        // Half of this camera Z becomes the peak Z offset of the arc at its midpoint.
        float scaleZ_ = camera_.transform.localPosition.z;

        // The first child is the launch visual; it is shown during flight and hidden on arrival.
        Transform trs_ = gameObject.transform.GetChild(0);

        if (effectObj != null)
        {
            for (int i = 0; i < effectObj.Length; i++)
            {
                // Each part is moved to this object's position, reset to unit scale and hidden.
                effectObj[i].transform.position = this.transform.position;
                effectObj[i].transform.localScale = Vector3.one;
                effectObj[i].SetActive(false);
            }
        }

        float cameraZ_ = -1f * camera_.transform.localPosition.z;

        // The tangent of half the vertical field of view, times the distance, gives half the
        // visible height; with 60 degrees and distance 10 that is about 5.77, and times 1.5 about
        // 8.66.
        float tan_ = Mathf.Tan(camera_.fieldOfView / 2f * Mathf.Deg2Rad);

        float x_ = tan_ * cameraZ_ * 1.5f;
        float y_ = tan_ * cameraZ_ * 1.5f;
        float random_ = 1f;
        // For enemy targets random_ 8 gives x minus x/4, so 8.66 becomes 6.50, with a start below
        // centre. For player targets random_ 1 gives x minus 2x, so -8.66, with a start above
        // centre. Any other target leaves effectPos[0] unchanged.
        switch (effectTarget)
        {
            case EffectControl.EFFECTTARGET.ENEMY:
            case EffectControl.EFFECTTARGET.ENEMY_UNIT:
                random_ = 8f;
                x_ -= (2f * (x_ / random_));
                effectPos[0] = new Vector3(x_, -y_);
                break;
            case EffectControl.EFFECTTARGET.PLAYER:
            case EffectControl.EFFECTTARGET.PLAYER_UNIT:
                x_ -= (2f * (x_ / random_));
                effectPos[0] = new Vector3(x_, y_);
                break;
        }

        //発射音
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_1);

        //エフェクトのAの表示
        trs_.gameObject.SetActive(true);

        effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(false);

        // The burst is hidden and placed at the destination so it appears there when it is
        // switched on.
        effectObj[(int)EFFECT_PARTS.PARTS_01].transform.position = effectPos[1];

        // The loop increment adds each finished phase length to baseTime_, which is passed to
        // GetNowTime for the next phase.
        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;
            while (true)
            {
                // The rate is clamped at 1; for example 0.15 against a limit of 0.3 gives 0.5.
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                switch (i)
                {
                    case 0:
                        Vector3 zVec3_ = Vector3.forward * (scaleZ_ / 2f);
                        // The straight-line point is lifted along Z by sin(180*rate) times the
                        // peak: zero at both ends and the full peak at a rate of 0.5.
                        Vector3 nowPos_ = Vector3.Lerp(effectPos[0], effectPos[1], rate_);
                        float deg_ = 180f * rate_;
                        float sin_ = Mathf.Sin(deg_ * Mathf.Deg2Rad);
                        nowPos_ += (zVec3_ * sin_);
                        // Turning toward the new point before moving makes the object face along
                        // its path.
                        transform.LookAt(nowPos_);
                        gameObject.transform.localPosition = nowPos_;
                        break;
                    default:
                        break;
                }

                // The final position is applied before the exit, so the shot ends exactly on
                // effectPos[1].
                if (1f <= rate_)
                {
                    break;
                }

                yield return null;
            }

            switch (i)
            {

                //発射のエフェクトを消して、飛び散る音をならせる
                case 0:
                    //移動終了
                    SetIsEvent(true);

                    //発射のエフェクトを消す
                    trs_.gameObject.SetActive(false);

                    //飛び散るエフェクトを表示
                    effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(true);

                    ConnectControl.self.StartSe(SoundConfig.SE_Type.EXPLOSION_1);
                    break;
                default:
                    break;
            }
        }

        // Checks GetEndTimer once per frame.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }

            yield return null;
        }



        // The child and the burst are hidden after deactivation so the next run starts with them
        // off.
        gameObject.SetActive(false);

        trs_.gameObject.SetActive(false);
        effectObj[(int)EFFECT_PARTS.PARTS_01].SetActive(false);

        btg = null;
    }

    /// <summary>
    /// エフェクトのパーツ
    /// </summary>
    private enum EFFECT_PARTS
    {
        /// <summary>
        /// Index of the burst part in effectObj.
        /// </summary>
        PARTS_01,
    }
}
