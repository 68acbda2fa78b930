/*
 * Runs a two-phase timed effect. Awake puts StartCor in the inherited action field, and StartCor
 * runs EffectMove and keeps its handle in btg. EffectMove waits through Move_One and then
 * Move_Two. With the defaults, SetIsEvent(true) is called 2.5 seconds in and the object hides at
 * 6.0 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_GC_037 : EffectBase {

	/// <summary>
	/// Holds one entry per phase; with fewer than two entries, the index read in Move_Two throws.
	/// </summary>
	[SerializeField] private float[] limitTimes = { 2.5f, 3.5f };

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

		ConnectControl.self.StartSe (SoundConfig.SE_Type.GCAPR_37, false);

		yield return StartCoroutine (Move_One (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		SetIsEvent (true);

		yield return StartCoroutine (Move_Two (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		gameObject.SetActive (false);
		btg = null;
		yield break;
	}

	private IEnumerator Move_One(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}

	private IEnumerator Move_Two(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}
}
