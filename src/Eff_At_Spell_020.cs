/*
 * Runs a single-phase spell effect started through the delegate set in Awake. The object moves to
 * effectPos[1] and a delayed sound runs alongside. Once limitTimes[0] (3.0 s by default) has
 * passed, SetIsEvent is set true and the object is hidden in the same frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_020)制御クラス
/// </summary>
public class Eff_At_Spell_020 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 3.0f };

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

		StartCoroutine( CtrlSE() );
		transform.localPosition	= effectPos[1];

		yield return StartCoroutine( Move_One( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

		// The flag turns true only when the whole phase has elapsed, immediately before the object
		// is hidden.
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

	/// <summary>
	/// SE制御
	/// </summary>
	private IEnumerator CtrlSE()
	{
		//----->

		yield return new WaitForSeconds( 0.8f );

		// This sound plays 0.8 s in, well inside the 3.0 s phase, so with the defaults the
		// deactivation does not cut the coroutine short.
		ConnectControl.self.StartSe( SoundConfig.SE_Type.ATTACK_DARK );

		//<-----

		yield break;
	}
}
