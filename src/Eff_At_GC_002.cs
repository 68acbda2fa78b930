/*
 * Flies a slash from a randomly shifted point at the top or bottom of the 3D camera's view,
 * through the target and as far again beyond it. Its position is eased over 0.5 seconds by
 * default. Enemy targets start below the view and player targets start above it. The event and
 * slash sound fire on the first frame of movement. Afterwards the coroutine waits for GetEndTimer,
 * deactivates the object and clears btg.
 */
using UnityEngine;
using System.Collections;

//まっすぐ飛んでくる斬撃
public class Eff_At_GC_002 : EffectBase {
    [SerializeField] private float[] limitTimes = new float[]{
        0.5f,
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
        bool initF_ = false;
        
        SetIsEvent(false);

        Camera camera_ = EffectControl.self.GetCarame3D(EffectControl.LAYER.TOP);
        Transform trs_ = transform.GetChild(0);
        // This is positive when the camera sits at negative local z, and it gives the depth that
        // the view size is measured at.
        float cameraZ_ = -1f * camera_.transform.localPosition.z;
        float tan_ = Mathf.Tan/*三角関数*/(camera_.fieldOfView / 2f/*カメラの角度*/ * Mathf.Deg2Rad);
        // Example: with a 60 degree field of view and camera z of -10, tan_ is about 0.577, y_ is
        // about 5.77 (half the visible height) and x_ is about 8.66.
        float x_ = tan_ * cameraZ_ * 1.5f;
        float y_ = tan_ * cameraZ_;

		//カメラのよじれを防ぐ対策
		//カメラは左右の端から半分の位置で抜かれないと接触する可能性がある。よじれたカメラはカメラの端から斬撃までの距離で判定するため
		float random_ = Random.Range/*乱数*/(1,9);
		// With integer arguments, Range returns 1 to 8. So x_ becomes -x_ (1), 0 (2), x_/2 (4) or
		// 0.75 times x_ (8).
		x_ -= 2 * (x_ / random_);

        switch(effectTarget) {
            case EffectControl.EFFECTTARGET.ENEMY:
            case EffectControl.EFFECTTARGET.ENEMY_UNIT:
                effectPos[0] = new Vector3(x_, -y_, 0f);
                // The end point is mirrored through the target, so it lies as far past the target
                // as the start lies before it.
                effectPos[1] += effectPos[1] - effectPos[0];
                break;

            case EffectControl.EFFECTTARGET.PLAYER:
            case EffectControl.EFFECTTARGET.PLAYER_UNIT:
                effectPos[0] = new Vector3(x_, y_, 0f);
                effectPos[1] += effectPos[1] - effectPos[0];
                break;
        }

        gameObject.transform.localPosition = effectPos[0];
        transform.LookAt(effectPos[1]);
        trs_.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 90f));

        for(int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, i++) {
            limitTime_ = limitTimes[i];
            rate_ = 0f;
            
            while(true) {
                rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);

                switch(i) {
                    case 0:
                        // The eased value replaces the linear rate, so both the position and the
                        // exit test below follow the curve.
                        rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, GetNowTime(baseTime_), limitTime_);

                        Vector3 nowVec3_ = Vector3.Lerp(effectPos[0], effectPos[1], rate_);

                        gameObject.transform.localPosition = nowVec3_;

                        // initF_ limits the event and the sound to the first frame whose elapsed
                        // time is above zero.
                        if(!initF_ && GetNowTime(baseTime_ ) > 0) {
                            initF_ = true;
                            SetIsEvent();
                            ConnectControl.self.StartSe(SoundConfig.SE_Type.SLASH_2);
                        }

                        break;
                }

                if(rate_ >= 1f) {
                    break;
                }
                
                yield return null;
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
