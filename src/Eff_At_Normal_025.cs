/*
 * Keeps the effect following its tracked position each frame until the end timer fires, then
 * deactivates it and clears btg. A side coroutine plays the ice sound 0.2 s after start.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Normal_025 : EffectBase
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
		yield return new WaitForSeconds(0.2f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_ICE, false);
	}
}
