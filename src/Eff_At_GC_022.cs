/*
 * Places the effect at a point derived from the top 2D UI layer's size and plays a sound. It waits
 * out one timed phase, raises the event flag, then waits for the end timer and deactivates.
 * StartCor keeps the coroutine in btg until the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class Eff_At_GC_022 : EffectBase
{

    /// <summary>
    /// 移動速度制限
    /// </summary>
    [SerializeField]
    float[] limitTimes = new float[1];

    void Awake()
    {

        // Registers StartCor as the action that starts the effect.
        action = new EffectAction(StartCor);
    }

    /// <summary>
    /// エフェクトの開始
    /// </summary>
    private void StartCor()
    {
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


        UIRoot root_ = EffectControl.self.GetLayer2D(UIControl.LAYER.TOP).gameObject.GetComponent<UIRoot>();
        // The root's Z scale converts UI sizes into world units below.
        float scaleZ_ = root_.transform.localScale.z;

        // The phase lasts two thirds of GetAllTime(); a total of 3 gives 2.
        limitTimes[0] = GetAllTime() / 1.5f;

        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_22);


        // x is half the manual width and y is minus a quarter of the manual height, both scaled; a
        // width of 1280, a height of 720 and a scale of 0.002 give 1.28 and -0.36.
        float x_ = (root_.manualWidth / 2f) * scaleZ_;
        float y_ = -(root_.manualHeight) / 4f * scaleZ_;

        // The world point becomes the destination in effectPos[1] and the object's position.
        Vector3 vec3_ = EffectControl.self.GetWorldPoint(null, new Vector3(x_, y_));

        effectPos[1] = vec3_;

        this.transform.position = effectPos[1];

        for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_)
        {
            limitTime_ = limitTimes[i];
            rate_ = 0f;
            while (true)
            {
                // The rate is the time from GetNowTime over the phase length, clamped at 1.
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);


                if (1f <= rate_)
                {
                    break;
                }

                yield return null;
            }

            switch (i)
            {

                //発射をみてから爆発する
                case 0:

                    // The event is raised only after the whole phase has elapsed.
                    SetIsEvent(true);

                    break;
                default:
                    break;
            }
        }

        // Waits frame by frame until GetEndTimer returns true.
        while (true)
        {
            if (GetEndTimer())
            {
                break;
            }

            yield return null;
        }



        // The object is deactivated and btg is cleared to show that no coroutine is running.
        gameObject.SetActive(false);

        btg = null;
    }

}
