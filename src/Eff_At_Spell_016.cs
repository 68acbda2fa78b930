/*
 * Runs a timed two-phase spell effect once the delegate built in Awake is invoked. EffectMove
 * moves the object to effectPos[1] and starts the sound coroutine alongside. It then waits
 * limitTimes[0] with SetIsEvent false, sets the flag true and waits limitTimes[1], and finally
 * hides the object and clears btg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_016)制御クラス
/// </summary>
public class Eff_At_Spell_016 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 1.5f, 0.5f };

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

		SetIsEvent( false );
		yield return StartCoroutine( Move_One( baseTime_, limitItera_ ) );
		// With the defaults, baseTime_ goes from 0 to 1.5 to 2.0. limitTimes needs at least two
		// entries, or the second phase throws IndexOutOfRangeException.
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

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

	/// <summary>
	/// SE制御
	/// </summary>
	private IEnumerator CtrlSE()
	{
		//----->

		yield return new WaitForSeconds( 0.1f );

		// This sound plays 0.1 s in, and the coroutine ends at 1.1 s. That is before the 2.0 s
		// deactivation, which in Unity stops the coroutines on this object.
		ConnectControl.self.StartSe( SoundConfig.SE_Type.SHOOT_EFFECT_2 );

		yield return new WaitForSeconds( 1.0f );

		//<-----

		yield break;
	}
}
