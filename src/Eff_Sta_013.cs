/*
 * Plays the ability sound and updates the effect position through a single stage as long as
 * GetAllTime. It sets the event flag, keeps updating until GetEndTimer is true, and then
 * deactivates.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_013 : EffectBase {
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
		limitTimes[0] = GetAllTime();
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ABILITY);
		// エフェクトタイマー処理
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, ++i) {
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				// Unlike the ratio-first variants, the position is updated before the ratio is
				// computed.
				UpdateEffectPos ();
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
			// The position keeps tracking each frame while the code waits for the end timer.
			UpdateEffectPos ();
			if (GetEndTimer ()) break;
			yield return null;
		}
		gameObject.SetActive (false);
		btg = null;
	}
}
