/*
 * Plays the trans sound and waits one stage without moving the effect. It sets the event flag when
 * the stage ends, waits for GetEndTimer, and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_010 : EffectBase {
	[SerializeField]
	private float[] limitTimes = new float[1];

	// Awake
	private void Awake() {
		action = new EffectAction(StartCor);
	}

	// Start
	private void StartCor() {
		btg = StartCoroutine(EffectMove());
	}

	// エフェクト移動
	private IEnumerator EffectMove() {
		float baseTime_	= 0;
		float limitTime_= 0;
		float rate_		= 0;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.TRANS);
		// エフェクトタイマー処理
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, ++i) {
			// limitTimes is never assigned here, so the stage length is the serialized value,
			// which is 0 by default.
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				rate_ = Mathf.Min (1.0f, GetNowTime (baseTime_) / limitTime_);
				if (rate_ >= 1.0f) break;
				yield return null;
			}
			switch (i) {
			case 0:
				// イベント処理
				SetIsEvent (true);
				break;
			default:
				break;
			}
		}
		while (true) {
			if (GetEndTimer ()) break;
			yield return null;
		}
		gameObject.SetActive (false);
		btg = null;
	}
}
