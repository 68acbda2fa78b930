/*
 * Places the object at effectPos[1], restarts child 0 and plays ENTER_EFFECT_21_002, then waits
 * 0.5 seconds. It calls SetIsEvent(true) and waits 3.5 seconds, so the object deactivates and btg
 * is cleared 4.0 seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_021_002 : EffectBase {

	[SerializeField] private float[] limitTimes = { 0.5f, 3.5f};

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

		Transform trs_ = null;

		// Requires the inherited effectPos array to have at least two entries.
		transform.localPosition = effectPos [1];

		// The off-then-on toggle makes Unity re-run child 0's OnDisable and OnEnable, restarting
		// anything that begins on enable.
		trs_ = gameObject.transform.GetChild (0);
		trs_.gameObject.SetActive (false);
		trs_ = gameObject.transform.GetChild (0);
		trs_.gameObject.SetActive (true);

		ConnectControl.self.StartSe (SoundConfig.SE_Type.ENTER_EFFECT_21_002, false);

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

		SetIsEvent (true);

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}
}
