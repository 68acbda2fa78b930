/*
 * Plays one sound and waits limitTimes[0] seconds, then calls SetIsEvent(true) and waits
 * limitTimes[1] before deactivating this object and clearing btg. With the defaults that is 1.7
 * seconds, then 2.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_023 : EffectBase
{
	public enum PARTS 
	{
		PARTS_001
	}

	[SerializeField]
	private float[] limitTimes = new float[2]{1.7f, 2f};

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
		InitEffectPartsObj();
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_23, false);
		yield return StartCoroutine(Move_One());
		yield return StartCoroutine(Move_Two());
		this.gameObject.SetActive(false);
		btg = null;
		yield break;
	}

	private IEnumerator Move_One()
	{
		float limitTime_ = limitTimes[0];
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_Two()
	{
		// The fixed index needs a second entry in limitTimes; a one-element array throws here.
		float limitTime_ = limitTimes[1];
		SetIsEvent(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}
}
