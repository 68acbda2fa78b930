/*
 * Runs two phases whose lengths add up to GetAllTime. Move_One waits a third of its phase, plays
 * GCATK_06, waits the rest and calls SetIsEvent(true). Move_Two plays SLASH_2 and waits out its
 * phase, and EndLimitWaitCor then completes before the object deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_009 : EffectBase {

	[SerializeField] private float[] limitTimes = { 1.5f, 1};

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
		int limitItera_ = 0;

		// Example: if GetAllTime returns 4, this entry becomes 4 - 1.5 = 2.5.
		limitTimes [1] = GetAllTime () - limitTimes [0];

		yield return StartCoroutine (Move_One (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		yield return StartCoroutine (Move_Two (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		yield return StartCoroutine (EndLimitWaitCor());



		gameObject.SetActive (false);
		btg = null;
		yield break;
	}

	private IEnumerator Move_One(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];
		// With 1.5 seconds, this gives 0.5 seconds before the sound and 1.0 second after it.
		float waitTime_ = limitTime_ / 3;

		yield return new WaitForSeconds (waitTime_);

		ConnectControl.self.StartSe (SoundConfig.SE_Type.GCATK_06, false);

		yield return new WaitForSeconds (limitTime_ - waitTime_);

		SetIsEvent (true);

		yield break;
	}

	private IEnumerator Move_Two(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];


		ConnectControl.self.StartSe (SoundConfig.SE_Type.SLASH_2, false);

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}
}
