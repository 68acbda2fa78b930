/*
 * Clears the event flag and plays its spell sound; after the single 4 s phase it sets the flag. It
 * then waits for the end timer, deactivates the object and clears btg. Unlike the moving effects,
 * it never changes its own position.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Spell_009 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[1] { 4f };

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
		float baseTime_ = 0f;
		float limitTime_ = 0f;
		float rate = 0f;
		SetIsEvent(flag: false);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_09, false);
		for (int i = 0; i < limitTimes.Length; i++)
		{
			limitTime_ = limitTimes[i];
			rate = 0f;
			while (true)
			{
				rate = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);
				if (!(rate < 1f))
				{
					break;
				}
				yield return null;
			}
			int num = i;
			if (num == 0)
			{
				SetIsEvent(flag: true);
			}
			baseTime_ += limitTime_;
		}
		while (true)
		{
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
