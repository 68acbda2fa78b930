/*
 * Flies a spell projectile toward its target in two eased phases, then shows a hit effect. The
 * object faces targetObj and gets a z-roll of ±85° plus a 30° turn about y, with signs set by
 * whether the target is an enemy or a player. Phase one pushes it forward from effectPos[0] by up
 * to a third of the top camera's local z. Phase two lerps from where phase one stopped to
 * effectPos[1] while the y turn swings from +30° to −30°. At the end it sets the event flag, swaps
 * its first child for effectObj[0], plays an explosion sound and waits for the end timer.
 */
using System;
using System.Collections;
using UnityEngine;

public class Eff_At_Spell_006 : EffectBase
{
	[SerializeField]
	private float[] limitTimes = new float[2] { 0.6f, 0.6f };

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
		Vector3[] actionPos_ = new Vector3[2];
		Vector3 eulerAngle_ = Vector3.zero;
		Vector3 forword_ = Vector3.zero;
		float scaleX_ = EffectControl.self.GetCarame3D(EffectControl.LAYER.TOP).transform.localPosition.z;
		Transform this_Trs_ = null;
		base.transform.LookAt(targetObj.transform);
		actionPos_[0] = effectPos[0];
		// This halfway value is overwritten when phase one ends, so phase two starts from the
		// pushed-out position.
		actionPos_[1] = effectPos[0] / 2f;
		eulerAngle_ = base.transform.localRotation.eulerAngles;
		switch (effectTarget)
		{
		case EffectControl.EFFECTTARGET.ENEMY:
		case EffectControl.EFFECTTARGET.ENEMY_UNIT:
		{
			forword_ = Vector3.up;
			// The roll sign is opposite for the two sides (−85° here, +85° for players), and
			// forword_ likewise flips the y turn.
			eulerAngle_ = new Vector3(eulerAngle_.x, eulerAngle_.y, -85f);
			Vector3 xEulerAngle_ = forword_ * 30f;
			base.transform.localRotation = Quaternion.Euler(eulerAngle_ + xEulerAngle_);
			break;
		}
		case EffectControl.EFFECTTARGET.PLAYER:
		case EffectControl.EFFECTTARGET.PLAYER_UNIT:
		{
			forword_ = Vector3.down;
			eulerAngle_ = new Vector3(eulerAngle_.x, eulerAngle_.y, 85f);
			Vector3 xEulerAngle_ = forword_ * 30f;
			base.transform.localRotation = Quaternion.Euler(eulerAngle_ + xEulerAngle_);
			break;
		}
		}
		this_Trs_ = base.transform.GetChild(0);
		this_Trs_.gameObject.SetActive(value: true);
		// Hit effects wait at the impact point, hidden until phase two finishes.
		if (effectObj != null)
		{
			for (int j = 0; j < effectObj.Length; j++)
			{
				effectObj[j].transform.localPosition = effectPos[1];
				effectObj[j].transform.localScale = Vector3.one;
				effectObj[j].SetActive(value: false);
			}
		}
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SPELL_EFFECT_06, false);
		for (int i = 0; i < limitTimes.Length; i++)
		{
			limitTime_ = limitTimes[i];
			rate = 0f;
			while (true)
			{
				switch (i)
				{
				case 0:
				{
					rate = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_OUT, 0f, 1f, GetNowTime(baseTime_), limitTime_);
					Vector3 baseVec3_ = actionPos_[0];
					// The offset along local forward grows from 0 to scaleX_/3 as the eased rate
					// goes from 0 to 1.
					Vector3 zVec3_ = Vector3.forward * rate * (scaleX_ / 3f);
					base.transform.localPosition = baseVec3_ + zVec3_;
					break;
				}
				case 1:
				{
					rate = EffectControl.self.GetEasing(EffectControl.EASING.Exponential_IN, 0f, 1f, GetNowTime(baseTime_), limitTime_);
					Vector3 baseVec3_ = Vector3.Lerp(actionPos_[1], effectPos[1], rate);
					base.transform.localPosition = baseVec3_;
					float deg_ = 180f * rate;
					// rad_ is a cosine: rate 0 gives 1, 0.5 gives 0 and 1 gives −1, so the y turn
					// sweeps from +30° through 0 to −30° along forword_.
					float rad_ = Mathf.Cos(deg_ * ((float)Math.PI / 180f));
					Vector3 baseEulerAngle_ = eulerAngle_;
					Vector3 xEulerAngle_ = forword_ * rad_ * 30f;
					baseEulerAngle_ = eulerAngle_ + xEulerAngle_;
					base.transform.localRotation = Quaternion.Euler(baseEulerAngle_);
					break;
				}
				}
				if (!(rate < 1f))
				{
					break;
				}
				yield return null;
			}
			switch (i)
			{
			case 0:
				actionPos_[1] = base.transform.localPosition;
				break;
			case 1:
				// The event flag fires only on impact, after both phases.
				SetIsEvent(flag: true);
				this_Trs_.gameObject.SetActive(value: false);
				effectObj[0].SetActive(value: true);
				ConnectControl.self.StartSe(SoundConfig.SE_Type.EXPLOSION_1, false);
				break;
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
		effectObj[0].SetActive(value: false);
		btg = null;
	}
}
