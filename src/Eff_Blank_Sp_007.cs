/*
 * Plays a stepped effect started through the delegate set in Awake. For each limitTimes entry,
 * EffectMove waits until a Quartic_OUT ease over that entry's length completes, and then it fires
 * that step's screen quake, sound or event flag. Afterwards it polls GetEndTimer every frame
 * before hiding the object and clearing btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_Blank_Sp_007)制御クラス
/// </summary>
public class Eff_Blank_Sp_007 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 0.3f, 0.3f };

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		//=====>

		action	= new EffectAction( StartCor );

		//<=====
	}

	/// <summary>
	/// 開始処理
	/// </summary>
	private void StartCor()
	{
		//----->

		btg		= StartCoroutine( EffectMove() );

		//<-----
	}

	/// <summary>
	/// エフェクト動作
	/// </summary>
	private IEnumerator EffectMove()
	{
		float	baseTime_	= 0.0f;
		float	limitTime_	= 0.0f;
		float	rate_		= 0.0f;

		//----->
		SetIsEvent( false );

		transform.localPosition	= effectPos[1];

		for( int i = 0; i < limitTimes.Length; ++ i )
		{
			limitTime_	= limitTimes[i];
			rate_		= 0.0f;
			while( true )
			{
				rate_	= EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, GetNowTime( baseTime_ ), limitTime_ );

				if( rate_ >= 1.0f )
				{
					break;
				}

				yield return null;
			}

			// Only indices 0 and 1 trigger anything. Step 0 starts QUAKE and plays SLASH_2, and
			// step 1 starts QUAKE_WEEKLY and sets SetIsEvent true. Any further entries only add
			// ease time.
			switch( i )
			{
				case 0:
				{
					BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA
					(
						ImageEffect.POSTEFFECT.QUAKE,
						0.3f,
						0.05f
					);
					EffectControl.self.StartPostEffect( iData_ );
				}

				ConnectControl.self.StartSe( SoundConfig.SE_Type.SLASH_2 );
				break;
				case 1:
				{
					BattleData.IMAGEEFFECTDATA iData_ = new BattleData.IMAGEEFFECTDATA
					(
						ImageEffect.POSTEFFECT.QUAKE_WEEKLY,
						0.9f,
						0.01f
					);
					EffectControl.self.StartPostEffect( iData_ );
				}

				SetIsEvent( true );
				break;
			}

			// baseTime_ is assigned, not accumulated. With {0.3, 0.3} the second step is timed
			// from 0.3, and a third would also get only the previous entry's length.
			baseTime_	= limitTime_;
		}

		while( true )
		{
			// The effect stays visible after the last step until GetEndTimer reports true.
			if( GetEndTimer() )
			{
				break;
			}

			yield return null;
		}

		gameObject.SetActive( false );

		btg	= null;

		//<-----

		yield break;
	}
}
