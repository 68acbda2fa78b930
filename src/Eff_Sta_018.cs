/*
 * Clears the event flag, waits through one stage as long as GetAllTime, and sets the flag at its
 * end. It then deactivates the object and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_018 : EffectBase {
	
	[SerializeField]
	private float[] limitTimes = new float[]{0};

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
		SetIsEvent (false);
		limitTimes[0] = GetAllTime ();
		for (int i = 0; i < limitTimes.Length; i++) {
			switch (i) {
				case 0:
					limitTime_ = limitTimes [i];
					rate_ = 0;
					while (true) {
						rate_ = Mathf.Min (1, GetNowTime (baseTime_) / limitTime_);
						if (rate_ >= 1) break;
						yield return null;
					}
					break;
			}
			switch (i) {
			case 0:
				// イベント処理
				SetIsEvent (true);
				break;
			default:
				break;
			}
			baseTime_ += limitTime_;
			// GetEndTimer is tested once per stage rather than polled; with the default single
			// entry, the loop ends here either way and the object is deactivated.
			if (GetEndTimer ()) break;
		}
		gameObject.SetActive (false);
		btg = null;
	}
}
