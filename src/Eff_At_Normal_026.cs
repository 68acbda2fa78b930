/*
 * Keeps the effect following its tracked position each frame until the end timer fires, then
 * deactivates it and clears btg. A side coroutine plays the all-targets ice sound 0.1 s after
 * start.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Normal_026 : EffectBase
{
	private void Awake()
	{
		action = StartCor;
	}

	private void StartCor()
	{
		btg = StartCoroutine(EffectMove());
	}

	private IEnumerator EffectMove()
	{
		StartCoroutine(CtrlSE());
		while (true)
		{
			UpdateEffectPos(null, null);
			if (GetEndTimer())
			{
				break;
			}
			yield return null;
		}
		base.gameObject.SetActive(value: false);
		btg = null;
	}

	private IEnumerator CtrlSE()
	{
		yield return new WaitForSeconds(0.1f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_ICE_ALL, false);
	}
}
