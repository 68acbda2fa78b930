/*
 * Runs a two-phase timed effect from the action field set in Awake. EffectMove zeroes the local
 * position and plays GCAPR_38, then Move_One waits 3.5 seconds. SetIsEvent(true) is called,
 * Move_Two waits 1 second more, and the object deactivates and btg is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_GC_038 : EffectBase {

	/// <summary>
	/// Gives the seconds for each phase, read by index in Move_One and Move_Two; the defaults total
	/// 4.5 seconds.
	/// </summary>
	[SerializeField] private float[] limitTimes = { 3.5f, 1 };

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

		transform.localPosition = Vector3.zero;

		ConnectControl.self.StartSe (SoundConfig.SE_Type.GCAPR_38, false);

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
