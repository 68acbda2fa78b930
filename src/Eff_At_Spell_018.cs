/*
 * Times a two-phase spell effect started through the delegate set in Awake. EffectMove plays its
 * sound at once, moves the object to effectPos[1] and waits limitTimes[0]. Move_Two then sets
 * SetIsEvent true and waits limitTimes[1], after which the object is hidden and btg cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_018)制御クラス
/// </summary>
public class Eff_At_Spell_018 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 2.5f, 0.5f };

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

		ConnectControl.self.StartSe( SoundConfig.SE_Type.SPELL_EFFECT_18 );

		transform.localPosition	= effectPos[1];

		// SetIsEvent is never reset to false in this class, so the flag keeps its earlier value
		// until Move_Two sets it.
		yield return StartCoroutine( Move_One( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

		// With the defaults this phase starts 2.5 s in and the object hides at 3.0 s. limitTimes
		// must hold at least two entries.
		yield return StartCoroutine( Move_Two( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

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

	/// <summary>
	/// エフェクト動作２
	/// </summary>
	private IEnumerator Move_Two( float baseTime_, int limitItera_ )
	{
		float	limitTime_	= limitTimes[limitItera_];

		//----->

		SetIsEvent( true );
		yield return new WaitForSeconds( limitTime_ );

		//<-----

		yield break;
	}
}
