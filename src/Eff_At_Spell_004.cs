/*
 * Places the effect at effectPos[1], clears the event flag and plays its spell sound. After the
 * single 1.7 s phase it sets the event flag, then waits for the end timer before deactivating and
 * clearing btg. Awake wires StartCor to the inherited action, and btg holds the running coroutine.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Spell_004 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[1] { 1.7f };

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
		base.transform.localPosition = effectPos[1];
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_04, false);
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
