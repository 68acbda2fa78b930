/*
 * Shows its single effect piece at the parent's origin for the whole run, plays one sound and
 * steps through two timed stages. The first is a plain wait of limitTimes[0]; the second calls
 * SetIsEvent(true) and waits limitTimes[1]. Afterwards the piece and this object are hidden and
 * btg is cleared.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_025 : EffectBase
{
	public enum PARTS 
	{
		PARTS_001
	}

	[SerializeField]
	private float[] limitTimes = new float[2]{2.3f, 1.5f};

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
		InitEffectPartsObj();
		// Local position is used, so the effect sits at its parent's origin rather than the world
		// origin.
		base.transform.localPosition = Vector3.zero;
		effectObj[0].gameObject.SetActive(true);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_25, false);
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		effectObj[0].gameObject.SetActive(false);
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
		SetIsEvent(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}
}
