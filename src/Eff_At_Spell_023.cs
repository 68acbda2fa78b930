/*
 * Runs a single-phase spell effect started through the delegate set in Awake. The sound plays at
 * once and the object moves to effectPos[1]. After limitTimes[0] (1.5 s by default), SetIsEvent is
 * set true and the object is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_023)制御クラス
/// </summary>
public class Eff_At_Spell_023 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 1.5f };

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
		float	baseTime_ = 0.0f;
		int		limitItera_ = 0;

		//----->

		ConnectControl.self.StartSe( SoundConfig.SE_Type.SPELL_EFFECT_23 );

		transform.localPosition	= effectPos[1];

		yield return StartCoroutine( Move_One( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

		// Only limitTimes[0] is read, so a one-entry array is enough. The flag turns true in the
		// same frame the object is hidden.
		SetIsEvent( true );
		gameObject.SetActive( false );

		btg	= null;

		//<-----

		yield break;
	}

	/// <summary>
	/// エフェクト動作１
	/// </summary>
	private IEnumerator Move_One( float baseTime_, int limitItera_ )
	{
		float	limitTime_	= limitTimes[limitItera_];

		//----->

		yield return new WaitForSeconds( limitTime_ );

		//<-----

		yield break;
	}
}
