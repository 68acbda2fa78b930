/*
 * Runs one phase whose serialized length defaults to 0 and calls SetIsEvent(true) when the rate
 * reaches 1. It then polls GetEndTimer every frame and deactivates the object once it returns
 * true; no sound is played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Overheat_001 : EffectBase {

	[SerializeField] private float[] limitTimes = { 0 };

	void Awake()
	{
		action = StartCor;
	}

	void StartCor()
	{
		btg = StartCoroutine (EffectMove ());
	}

	private IEnumerator EffectMove()
	{
		float baseTime_ = 0;
		float limitTime_ = 0;
		float rate_ = 0;

		for (int i = 0; i < limitTimes.Length; i++, baseTime_ += limitTime_) {
			limitTime_ = limitTimes [i];
			rate_ = 0;

			while (rate_ < 1) {
				rate_ = Mathf.Min (1, GetNowTime (baseTime_) / limitTime_);
				yield return null;
			}

			switch (i) {
			case 0:
				SetIsEvent (true);
				break;
			}
		}

		while (true) {
			if (GetEndTimer ()) {
				break;
			}
			yield return null;
		}

		gameObject.SetActive (false);
		btg = null;
		yield break;
	}
}
