/*
 * Plays a two-piece effect at the world origin through three timed stages run one after another: a
 * plain wait, a screen quake, then a stage that calls SetIsEvent(true). EffectMove drives the
 * sequence, and each Move_ coroutine reads its length from limitTimes at the index it is given.
 * When the last stage ends, both pieces and this object are hidden and btg is cleared.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_020 : EffectBase
{
	public enum PARTS 
	{
		PARTS_001,
		PARTS_002
	}

	/// <summary>
	/// Stage lengths in seconds, indexed by stage. With these defaults the run lasts 1.7 + 1.3 + 1
	/// = 4 seconds. Values saved in the Inspector replace these defaults. EffectMove reads three
	/// entries, so a shorter array throws.
	/// </summary>
	[SerializeField]
	private float[] limitTimes = new float[3]{
		1.7f,
		1.3f,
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
		effectObj[0].gameObject.SetActive(true);
		effectObj[1].gameObject.SetActive(true);
		// This sets the world position, so the effect appears at the scene origin whatever its
		// parent is.
		base.gameObject.transform.position = Vector3.zero;
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_20, false);
		yield return StartCoroutine(Move_One(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		yield return StartCoroutine(Move_Two(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		yield return StartCoroutine(Move_Three(baseTime_, limitItera_));
		baseTime_ += limitTimes[limitItera_];
		limitItera_++;
		effectObj[0].gameObject.SetActive(false);
		effectObj[1].gameObject.SetActive(false);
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
		BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.7f, 0.01f);
		EffectControl.self.StartPostEffect(iData_);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_Three(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		SetIsEvent(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}
}
