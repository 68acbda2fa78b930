/*
 * Plays the thunder sound once at start, then updates the effect's position each frame until the
 * end timer fires, deactivates the object and clears btg.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Normal_029 : EffectBase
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
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_THUNDER, false);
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
}
