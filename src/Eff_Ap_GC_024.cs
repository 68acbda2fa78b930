/*
 * Runs three timed stages while a separate coroutine plays a burst of scratch sounds and a shot.
 * The first stage only waits, the second calls SetIsEvent(true), and the third shows the single
 * effect piece. When the third stage ends, the piece and this object are hidden and btg is
 * cleared. Stage lengths come from limitTimes by index.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_024 : EffectBase
{
	public enum PARTS 
	{
		PARTS_001
	}

	/// <summary>
	/// The defaults call SetIsEvent at 0.5 seconds, show the piece at 1.5 and end the run at 3.0.
	/// </summary>
	[SerializeField]
	private float[] limitTimes = new float[3]{
		0.5f,
		1f,
		1.5f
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
		// Not awaited, so it runs alongside the stages. Scratches play at 0, 0.2, 0.25 and 0.3
		// seconds, then the shot at 0.8.
		StartCoroutine(CtrlSE());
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
		SetIsEvent(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator Move_Three(float baseTime_, int limitItera_)
	{
		float limitTime_ = limitTimes[limitItera_];
		// The piece stays visible for the whole final stage, 1.5 seconds by default.
		effectObj[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(limitTime_);
		yield break;
	}

	private IEnumerator CtrlSE()
	{
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1, false);
		yield return new WaitForSeconds(0.2f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1, false);
		yield return new WaitForSeconds(0.05f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1, false);
		yield return new WaitForSeconds(0.05f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SCRATCH_1, false);
		yield return new WaitForSeconds(0.5f);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_2, false);
		yield break;
	}
}
