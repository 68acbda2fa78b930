/*
 * Plays a one-shot effect via a coroutine. It places the object at the player or enemy dummy per
 * effectTarget, plays SOUL_TAOSHIN_01, and waits through the limitTimes stages, where stage 0
 * lasts half of GetAllTime(). SetIsEvent(true) fires when that stage ends. After GetEndTimer()
 * returns true it hides the GameObject and clears btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Eff_Soul_Taosin_001 : EffectBase
{
	//===Editor===

	//===Field===
	[SerializeField] private float[] limitTimes = new float[1];

	//===Method(Unity)===
	
	private void Awake()
	{
		// Awake only stores StartCor in the inherited action delegate, so the effect starts when
		// that delegate is invoked.
		action = StartCor;
	}
	
	/// <summary>
    /// フェーズ段階の開始
    /// </summary>
	private void StartCor()
	{
		btg = StartCoroutine(EffectMove());
	}

    /// <summary>
    /// エフェクト演出
    /// </summary>
	private IEnumerator EffectMove()
	{
		//ローカル変数定義
		float baseTime_ = 0.0f;
		float limitTime_ = 0.0f;
		float rate_ = 0.0f;
		
		//すべての演出時間を取得
		limitTimes[0] = GetAllTime() / 2.0f;
		
		//位置攻防
		switch (effectTarget)
		{
		case EffectControl.EFFECTTARGET.PLAYER:
			SetPos(EffectControl.self.dummy_Player, EffectControl.self.dummy_Player);
			break;
		case EffectControl.EFFECTTARGET.ENEMY:
			SetPos(EffectControl.self.dummy_Enemy, EffectControl.self.dummy_Enemy);
			break;
		}
		
		ConnectControl.self.StartSe(SoundConfig.SE_Type.SOUL_TAOSHIN_01);

		// Stage 0 is halved, so SetIsEvent(true) comes midway through the full time. With
		// GetAllTime() at 3.0, stage 0 is 1.5 and the event fires once GetNowTime(0) reaches 1.5.
		for (int i0_ = 0; i0_ < limitTimes.Length; i0_++)
		{
			//各待機時間を設定
			limitTime_ = limitTimes[i0_];
			
			//待機
			rate_ = 0.0f;
			while (true)
			{
				rate_ = Mathf.Min(1.0f, GetNowTime(baseTime_) / limitTime_);
				
				//次へ
				if (rate_ >= 1.0f)break;
				//待機が完了していない場合は待機
				yield return null;
			}
			
			//各状態へ移行
			switch (i0_)
			{
			case 0:
				SetIsEvent(true);
				break;
			default:
				break;
			}
			
			//次へ
			baseTime_ += limitTime_;
		}

		//処理可能になるまで待機
		while (true)
		{
			if (GetEndTimer())break;
			yield return null;
		}
		
        //自身を非表示
        gameObject.SetActive(false);
		btg = null;
	}
}
