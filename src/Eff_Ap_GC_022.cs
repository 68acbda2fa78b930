/*
 * Plays a shot in four timed stages. The first plays a sound and waits. The second plays another
 * sound with a long screen quake. The third starts a short quake and calls SetIsEvent(true). The
 * last shows the single effect piece. Each stage's length comes from limitTimes by index. After
 * the last stage, the piece and this object are hidden and btg is cleared.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_022 : EffectBase
{
	public enum PARTS 
	{
		PARTS_001
	}

	/// <summary>
	/// With these defaults the stages begin at 0, 0.5, 2.7 and 3.7 seconds, and the sequence ends
	/// at 4.7. All four entries are read, so the array needs at least four.
	/// </summary>
	[SerializeField]
	private float[] limitTimes = new float[4]{
		0.5f,
		2.2f,
		1f,
		1f
	};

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
		InitEffectPartsObj();
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_2, false);
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_EFFECT_2, false);
		yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		yield return StartCoroutine(Move_three(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		yield return StartCoroutine(Move_four(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		effectObj[0].gameObject.SetActive(false);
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
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 2f, 0.01f);
		EffectControl.self.StartPostEffect(iData_);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_three(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		SetIsEvent(true);
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.1f, 0.1f);
		EffectControl.self.StartPostEffect(iData_);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_four(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		// The piece appears only for this last stage, one second by default, before EffectMove
		// hides it again.
		effectObj[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}
}
