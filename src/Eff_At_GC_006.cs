/*
 * Plays this effect's own attack sound and waits until GetNowTime(0) reaches GetAllTime. It then
 * calls SetIsEvent, holds until GetEndTimer returns true and deactivates the object. Awake routes
 * the inherited action delegate to StartCor, which stores the coroutine handle in btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_At_GC_006 : EffectBase {
    [SerializeField] private float[] limitTimes = new float[]{
        0f,
    };

    private void Awake() {
        action = StartCor;
    }

    private void StartCor() {
        btg = StartCoroutine(EffectMove());
    }

    //時間計算移動
    private IEnumerator EffectMove() {
        float baseTime_ = 0f;
        float limitTime_ = 0f;
        float rate_ = 0f;

        limitTimes[0] = GetAllTime();

        ConnectControl.self.StartSe(SoundConfig.SE_Type.GCATK_06);

        for(int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_) {
            limitTime_ = limitTimes[i];

            while(true) {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                if(rate_ >= 1f) {
                    break;
                }

                yield return null;
            }

            switch(i) {
                case 0:
                    SetIsEvent();
                    break;
            }
        }

        while(true) {
            if(GetEndTimer()) {
                break;
            }
            
            yield return null;
        }

        // The object is hidden before btg is nulled, which marks that this coroutine is no longer
        // running.
        gameObject.SetActive(false);
        btg = null;

        yield break;
    }
}
