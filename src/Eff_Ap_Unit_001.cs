/*
 * Plays the unit effect sound, waits one timed stage, calls SetIsEvent, then waits each frame
 * until GetEndTimer returns true and deactivates its object. Awake points the inherited action
 * delegate at StartCor. The running coroutine is kept in btg and set back to null when it ends.
 */
using UnityEngine;
using System.Collections;

public class Eff_Ap_Unit_001 : EffectBase {
    [SerializeField] private float[] limitTimes = new float[]{
        1f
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

        ConnectControl.self.StartSe(SoundConfig.SE_Type.UNIT_EFFECT);

        // Stages run back to back because baseTime_ grows by each stage's length. With the default
        // {1f}, SetIsEvent runs once GetNowTime(0) reaches 1.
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

        gameObject.SetActive(false);
        btg = null;

        yield break;
    }
}
