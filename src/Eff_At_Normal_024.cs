/*
 * Runs a timed effect placed on the opposing side. Player targets put it at the world point of the
 * dummy enemy with no rotation; enemy targets put it at the dummy player, rolled 180° about z. A
 * side coroutine plays the sound 0.7 s after start. The event flag is set when the first half of
 * the time elapses; after the second half the object deactivates and btg is cleared.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Normal_024 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[2];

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
		// The inspector values are replaced each run: for example, a total of 1.6 s gives 0.8 s
		// per phase.
		limitTimes[0] = GetAllTime() / 2f;
		limitTimes[1] = GetAllTime() / 2f;
		StartCoroutine(CtrlSE());
		switch (effectTarget)
		{
		case EffectControl.EFFECTTARGET.PLAYER:
		case EffectControl.EFFECTTARGET.PLAYER_UNIT:
			base.transform.localRotation = Quaternion.Euler(Vector3.zero);
			base.transform.position = EffectControl.self.GetWorldPoint(base.transform, EffectControl.self.dummy_Enemy.transform.position);
			break;
		case EffectControl.EFFECTTARGET.ENEMY:
		case EffectControl.EFFECTTARGET.ENEMY_UNIT:
			base.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
			base.transform.position = EffectControl.self.GetWorldPoint(base.transform, EffectControl.self.dummy_Player.transform.position);
			break;
		}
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
			switch (i)
			{
			case 0:
				SetIsEvent(flag: true);
				break;
			}
			baseTime_ += limitTime_;
		}
		base.gameObject.SetActive(value: false);
		btg = null;
	}

	private IEnumerator CtrlSE()
	{
		yield return new WaitForSeconds(0.7f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_FIRE_ALL, false);
	}
}
