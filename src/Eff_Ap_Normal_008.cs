/*
 * Runs a three-phase effect that also drives child 0 and the inherited effectObj[0]. EffectMove
 * calls InitEffectPartsObj, plays ENTER_EFFECT_8, then runs Move_One, Move_Two and Move_Three in
 * sequence. Move_One shows child 0 and effectObj[0], and Move_Two calls SetIsEvent(true) at 0.5
 * seconds. After 4.0 seconds in total, both this object and effectObj[0] are deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Ap_Normal_008 : EffectBase {

	public enum PARTS{
		PARTS_001
	}
	[SerializeField] private float[] limitTimes = { 0.5f, 0.5f, 3 };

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

		// Runs before Move_One, which reads effectObj[0].
		InitEffectPartsObj ();

		ConnectControl.self.StartSe (SoundConfig.SE_Type.ENTER_EFFECT_8, false);

		yield return StartCoroutine (Move_One (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		yield return StartCoroutine (Move_Two (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		yield return StartCoroutine (Move_Three (baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;

		gameObject.SetActive (false);
		// effectObj[0] gets its own SetActive(false); unless it is a child of this object, hiding
		// this object alone would leave it visible.
		effectObj [0].gameObject.SetActive (false);
		btg = null;
		yield break;
	}

	private IEnumerator Move_One(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];
		Transform trs_ = transform.GetChild (0);

		trs_.gameObject.SetActive (true);
		effectObj [0].gameObject.SetActive (true);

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

	private IEnumerator Move_Three(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes [limitItera_];

		yield return new WaitForSeconds (limitTime_);
		yield break;
	}
}
