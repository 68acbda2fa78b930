/*
 * Plays one sound from the parent's origin, waits limitTimes[0], calls SetIsEvent(true) from
 * EffectMove, then waits limitTimes[1]. When that wait ends, it deactivates this object and clears
 * btg.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_031 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[2]{4f, 0f};

	private void Awake()
	{
		base.action = StartCor;
	}

	private void StartCor()
	{
		btg = StartCoroutine(EffectMove());
	}

	private IEnumerator EffectMove()
	{
		float baseTime_ = 0f;
		int limitItera_ = 0;
		base.transform.localPosition = Vector3.zero;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_31, false);
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		SetIsEvent(true);
		yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		this.gameObject.SetActive(false);
		btg = null;
		yield break;
	}

	private IEnumerator Move_One(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_Two(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}
}
