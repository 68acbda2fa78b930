/*
 * Runs a four-step timeline that is polled each frame. Each step waits until GetNowTime(baseTime_)
 * reaches that step's limitTimes entry and then fires the step's action. baseTime_ then advances
 * by the entry, so the next step is measured from there. The actions show the landing smoke piece
 * with SetIsEvent(true) and start two quakes. The coroutine then waits for GetEndTimer before
 * hiding everything and clearing btg.
 */
using System.Collections;
using UnityEngine;

public class Eff_Ap_GC_027 : EffectBase
{
	private enum EFFECT_PARTS
	{
		LAND_SMOKE
	}

	[SerializeField]
	private float[] limitTimes = new float[4]{
		2.5f,
		0.5f,
		0.7f,
		0.3f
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
		float limitTime_ = 0f;
		float rate_ = 0f;
		float startTime_ = GetNowTime(baseTime_);
		Transform trs_ = null;
		base.transform.localPosition = Vector3.zero;
		// Every piece starts hidden at effectPos[0] with unit scale, so each run begins from the
		// same state.
		if (effectObj != null)
		{
			for (int i = 0; i < effectObj.Length; i++)
			{
				effectObj[i].transform.localPosition = effectPos[0];
				effectObj[i].transform.localScale = Vector3.one;
				effectObj[i].SetActive(false);
			}
		}
		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_27, false);
		int num = 0;
		while (num < limitTimes.Length)
		{
			startTime_ = GetNowTime(baseTime_);
			limitTime_ = limitTimes[num];
			rate_ = 0f;
			while (true)
			{
				rate_ = Mathf.Min(1f, GetNowTime(baseTime_) / limitTime_);
				if (!(rate_ < 1f))
				{
					break;
				}
				yield return null;
			}
			// Step 1 has no case and fires nothing. With the defaults, baseTime_ is 0, 2.5, 3.0
			// and 3.7 when steps 0 to 3 begin.
			switch (num)
			{
			case 0:
				SetIsEvent(true);
				effectObj[0].SetActive(true);
				break;
			case 2:
			{
				BattleData.IMAGEEFFECTDATA iData_2 = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE, 0.3f, 0.05f);
				EffectControl.self.StartPostEffect(iData_2);
				break;
			}
			case 3:
			{
				BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY, 0.95f, 0.05f);
				EffectControl.self.StartPostEffect(iData_);
				break;
			}
			}
			baseTime_ += limitTime_;
			num++;
		}
		while (true)
		{
			if (GetEndTimer())
			{
				break;
			}
			yield return null;
		}
		this.gameObject.SetActive(false);
		effectObj[0].SetActive(false);
		btg = null;
		yield break;
	}
}
