/*
 * Plays a sound effect, then runs one timed stage per limitTimes entry and fires an action when
 * each stage's wait ends. Stage 0 calls SetIsEvent and shows the landing smoke, and stages 2 and 3
 * start quake post effects. After the last stage it waits for GetEndTimer and then hides
 * everything.
 */
using UnityEngine;

public class Eff_Ap_GC_035 : EffectBase
{
	[SerializeField]
	private float[]		limitTimes = new float[]{2.5f,0.5f,0.7f,0.3f};

	private enum EFFECT_PARTS : int
	{
		LAND_SMOKE		// 着弾時煙
	}

	void Awake()
	{
		action = new EffectAction(StartCor);
	}

	void StartCor()
	{
		btg = StartCoroutine(EffectMove());
	}

	// マルド、地震
	System.Collections.IEnumerator EffectMove()
	{
		float baseTime_ = 0;
		float limitTime_ = 0;
		float rate_ = 0;
		float startTime_ = GetNowTime(baseTime_);
		Transform trs_ = null;

		transform.localPosition	= Vector3.zero;

		// エフェクトを初期化
		if(effectObj != null)
		{
			for(int i=0; i<effectObj.Length; i++)
			{
				// Every object is placed at the LAND_SMOKE slot of effectPos, not at a slot of its
				// own.
				effectObj[i].transform.localPosition = effectPos[(int)EFFECT_PARTS.LAND_SMOKE];
				effectObj[i].transform.localScale = Vector3.one;
				effectObj[i].SetActive(false);
			}
		}

		ConnectControl.self.StartSe(SoundConfig.SE_Type.GCAPR_35, false);

		// The increment adds each finished stage's duration to baseTime_. With the defaults,
		// baseTime_ is 0, 2.5, 3.0 and 3.7 when stages 0 to 3 start.
		for(int i=0; i<limitTimes.Length; baseTime_ += limitTime_, i++)
		{
			startTime_ = GetNowTime(baseTime_);
			limitTime_ = limitTimes[i];
			rate_ = 0f;

			while(true)
			{
				// The clamped ratio reaches 1 once GetNowTime(baseTime_) is at least limitTime_.
				// The loop checks this once per frame.
				rate_ = Mathf.Min(1, GetNowTime(baseTime_)/limitTime_);
				if(rate_ >= 1)	break;
				yield return null;
			}

			// The stage index picks the action that runs after that stage's wait. Indexes above 3
			// fall to default and do nothing, so extra limitTimes entries only add delay.
			switch(i)
			{
			//----------
			case 0:
				//---------- 着弾
				// 起動エフェクト
				SetIsEvent(true);
				// 着弾エフェクト
				effectObj[(int)EFFECT_PARTS.LAND_SMOKE].SetActive(true);
				break;
			//----------
			case 1:
				//---------- ヒット
				break;
			//----------
			case 2:
				//---------- 自陣爆発
				BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE,0.3f,0.05f);
				EffectControl.self.StartPostEffect(iData_);
				break;
			//----------
			case 3:
				//---------- 敵陣爆発
				BattleData.IMAGEEFFECTDATA iData_2 = new BattleData.IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY,0.95f,0.05f);
				EffectControl.self.StartPostEffect(iData_2);
				break;
			//----------
			default:
				break;
			}
		}

		// After the last stage the object stays active until GetEndTimer returns true, checked
		// each frame.
		while(true)
		{
			if(GetEndTimer())	break;
			yield return null;
		}

		gameObject.SetActive(false);
		// The smoke shown in stage 0 is hidden here as well.
		effectObj[(int)EFFECT_PARTS.LAND_SMOKE].SetActive(false);
		btg = null;
		yield break;
	}
}
