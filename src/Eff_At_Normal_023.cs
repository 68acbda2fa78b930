/*
 * Plays a two-phase projectile effect as a coroutine. Awake points the inherited action at
 * StartCor, which starts EffectMove and keeps its handle in btg. Phase one eases the object's
 * local z out to a third of the top camera's local z. Phase two eases it from there to
 * effectPos[1]; on arrival it sets the event flag, replays the fire sound, hides the first child
 * and shows effectObj[0]. It then follows the tracked position each frame until the end timer
 * fires, deactivates itself and clears btg.
 */
using System.Collections;
using UnityEngine;

public class Eff_At_Normal_023 : EffectBase
{
	/// <summary>
	/// Seconds per phase, in order: push-out, then travel to effectPos[1].
	/// </summary>
	[SerializeField]
	private float[] limitTimes = new float[2]
	{
		0.5f,
		0.3f
	};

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
		float rate_ = 0f;
		Transform transform = base.gameObject.transform.GetChild(0);
		transform.transform.gameObject.SetActive(value: true);
		float scaleX_ = EffectControl.self.GetCarame3D(EffectControl.LAYER.TOP).transform.localPosition.z;
		Vector3 startPos_ = base.transform.localPosition;
		Vector3 endPos_ = effectPos[1];
		Vector3 _ofs = new Vector3(0f, 0.1f, 0f);
		SetIsEvent(flag: false);
		if (effectObj != null)
		{
			effectObj[0].transform.parent = base.transform;
			effectObj[0].transform.localPosition = Vector3.forward * 0.1f + _ofs;
			effectObj[0].transform.localScale = Vector3.one;
			effectObj[0].SetActive(value: false);
		}
		ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_FIRE, false);
		for (int i = 0; i < limitTimes.Length; i++)
		{
			limitTime_ = limitTimes[i];
			rate_ = 0f;
			while (true)
			{
				// Cases 0 and 1 overwrite this linear rate with an eased one, and that eased value
				// decides when the phase ends.
				rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);
				switch (i)
				{
				case 0:
				{
					rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_OUT, 0f, 1f, GetNowTime(baseTime_), limitTime_);
					Vector3 localPosition = base.transform.localPosition;
					Vector3 vec = new Vector3(localPosition.x, localPosition.y, scaleX_ / 3f * rate_);
					base.transform.localPosition = vec;
					break;
				}
				case 1:
				{
					rate_ = EffectControl.self.GetEasing(EffectControl.EASING.Quartic_IN, 0f, 1f, GetNowTime(baseTime_), limitTime_);
					base.gameObject.transform.localPosition = Vector3.Lerp(startPos_, endPos_, rate_);
					break;
				}
				}
				if (!(rate_ < 1f))
				{
					break;
				}
				yield return null;
			}
			switch (i)
			{
			case 0:
				// Phase two starts from wherever phase one left the object, not from the spawn
				// position.
				startPos_ = base.transform.localPosition;
				endPos_ = effectPos[1];
				break;
			case 1:
				SetIsEvent(flag: true);
				ConnectControl.self.StartSe(SoundConfig.SE_Type.ATTACK_FIRE, false);
				transform.transform.gameObject.SetActive(value: false);
				if (effectObj != null)
				{
					effectObj[0].SetActive(value: true);
				}
				break;
			}
			// baseTime_ is the sum of the earlier phase lengths (0.5 before phase two with the
			// defaults), so each phase is timed from its own offset.
			baseTime_ += limitTime_;
		}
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
		effectObj[0].SetActive(value: false);
		btg = null;
	}

	private enum EFFECT_PARTS
	{
		HIT_EFFECT
	}
}
