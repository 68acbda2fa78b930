/*
 * Plays the status-replace sound, then runs a one-stage timer that updates the effect position
 * each frame. It raises the event flag once the stage ends, waits for GetEndTimer, and then
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_003 : EffectBase {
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
		// The stage lasts half the total time; for example, a GetAllTime of 1.2 gives 0.6.
		limitTimes[0] = GetAllTime() / 2;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.STATUS_REPLACE);
		// エフェクトタイマー処理
		for (int i = 0; i < limitTimes.Length; baseTime_ += limitTime_, ++i) {
			limitTime_ = limitTimes[i];
			rate_ = 0;
			while (true) {
				rate_ = Mathf.Min (1.0f, GetNowTime (baseTime_) / limitTime_);
				UpdateEffectPos ();
				// UpdateEffectPos runs before this check, so it also runs on the frame where the
				// ratio reaches 1.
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
