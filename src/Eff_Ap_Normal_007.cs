/*
 * Runs one timed phase with no sound. Once GetNowTime(0) reaches 0.8, giving a rate of 0.8/0.8 =
 * 1, it calls SetIsEvent(true) and waits for GetEndTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_007 : EffectBase {

	[SerializeField] private float[] limitTimes = { 0.8f };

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

		// Checks before yielding, so if GetEndTimer is already true, the object hides in the same
		// frame.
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
