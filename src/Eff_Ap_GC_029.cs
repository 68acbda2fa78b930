/*
 * Plays a one-shot sound effect, waits the first serialized duration, calls SetIsEvent(true),
 * waits the second duration and then deactivates the object. Awake puts StartCor into action, and
 * StartCor keeps the running coroutine in btg.
 */
using UnityEngine;

public class Eff_Ap_GC_029 : EffectBase
{
	[SerializeField]
	private float[]		limitTimes = new float[]{2.5f,1.5f};

	void Awake()
	{
		action = new EffectAction(StartCor);
	}
	void StartCor()
	{
		btg = StartCoroutine(EffectMove());
	}

	// 実験動物、特攻
	System.Collections.IEnumerator EffectMove()
	{
		float baseTime_ = 0;
		int limitItera_ = 0;

		transform.localPosition	= Vector3.zero;

		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_29, false);
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		// Moving the index on makes Move_Two read limitTimes[1].
		baseTime_ += limitTimes[limitItera_++];

		SetIsEvent(true);

		yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_++];

		gameObject.SetActive(false);
		// Clears the coroutine handle that StartCor stored.
		btg = null;
		yield break;
	}
	System.Collections.IEnumerator Move_One(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];

		yield return new WaitForSeconds(limitTime_);

		yield break;
	}
	System.Collections.IEnumerator Move_Two(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];

		yield return new WaitForSeconds(limitTime_);

		yield break;
	}
}
