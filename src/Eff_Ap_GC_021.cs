/*
 * Runs two timed stages in sequence while a separate coroutine plays three sounds on its own
 * schedule. The second stage calls SetIsEvent(true). When it ends, this object is deactivated and
 * btg is cleared.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_021 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[2]{2f, 1f};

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
		// Started without yield, so the sounds run alongside the stages. They fire at 0.2, 0.5 and
		// 1.2 seconds, all before the 3-second total of limitTimes.
		StartCoroutine(CtrlSE());
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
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
		SetIsEvent(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator CtrlSE()
	{
		yield return new WaitForSeconds(0.2f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_SHINE_ALL, false);
		yield return new WaitForSeconds(0.3f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.METAL_FLASH, false);
		yield return new WaitForSeconds(0.7f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GAS_SPOUT, false);
		yield break;
	}
}
