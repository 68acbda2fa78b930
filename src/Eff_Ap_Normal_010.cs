/*
 * Plays ENTER_EFFECT_10, then runs two fixed phases in sequence. Move_One waits 0.8 seconds, and
 * Move_Two calls SetIsEvent(true) on entry and waits 1.7 seconds more. The object then deactivates
 * and btg is cleared, 2.5 seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_010 : EffectBase {

	[SerializeField] private float[] limitTimes = { 0.8f, 1.7f };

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

		ConnectControl.self.StartSe (SoundConfig.SE_Type.ENTER_EFFECT_10, false);

		yield return StartCoroutine (Move_One (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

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

		// Called before the wait, so the event flag is set at 0.8 seconds rather than at the end.
		SetIsEvent (true);

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}
}
