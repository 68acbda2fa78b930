/*
 * Drives a two-stage spell effect started through the delegate set in Awake. The object eases
 * toward effectPos[1] while its first child is shown, and then SetIsEvent is set true. In the
 * second stage the child is hidden and effectObj[0] shown for limitTimes[1], and then both are
 * deactivated while two sounds play on a parallel schedule.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_024)制御クラス
/// </summary>
public class Eff_At_Spell_024 : EffectBase
{
	/// <summary>
	/// パーツ
	/// </summary>
	public enum PARTS
	{
		PARTS_001,
	}

	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 0.0f, 1.0f };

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

		InitEffectPartsObj();
		StartCoroutine( CtrlSE() );

		transform.localPosition		= effectPos[0];

		// effectObj[0] is placed at effectPos[1], the point the body eases toward, before Move_Two
		// activates it. Child 0 must exist, or GetChild throws.
		effectObj[0].transform.localPosition	= effectPos[1];
		Transform trs_	= transform.GetChild( 0 );
		trs_.gameObject.SetActive( true );

		yield return StartCoroutine( Move_One( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

		yield return StartCoroutine( Move_Two( baseTime_, limitItera_ ) );
		baseTime_ += limitTimes[limitItera_];
		limitItera_ ++;

		effectObj[0].gameObject.SetActive( false );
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
		float		limitTime_	= limitTimes[limitItera_];

		Vector3[]	actionPos_	= new Vector3[2];
		actionPos_[0]			= effectPos[0];
		// The ease starts from half of effectPos[0], not from effectPos[0] where the object was
		// just placed. For example, (4, 2, 0) becomes (2, 1, 0).
		actionPos_[1]			= effectPos[0] / 2.0f;

		//=====>

		float rate_	= 0.0f;
		while( true )
		{
			// The duration is fixed at 0.5 s rather than taken from limitTimes, and baseTime_ is 0
			// here. The loop ends only when the eased rate reaches 1.0.
			rate_	= EffectControl.self.GetEasing( EffectControl.EASING.Exponential_IN, 0.0f, 1.0f, GetNowTime( baseTime_ ), 0.5f );

			Vector3	baseVec3_	= Vector3.Lerp( actionPos_[1], effectPos[1], rate_ );

			transform.localPosition	= baseVec3_;

			if( rate_ >= 1.0f )
			{
				break;
			}

			yield return null;
		}

		//<=====

		SetIsEvent( true );
		// With the default limitTimes[0] of 0.0, no set hold follows the ease.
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
		effectObj[0].gameObject.SetActive( true );
		Transform trs_	= transform.GetChild( 0 );
		// This swaps the visuals: effectObj[0] appears and the first child is hidden. Both then
		// stay that way for limitTimes[1] (1.0 s by default).
		trs_.gameObject.SetActive( false );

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

		ConnectControl.self.StartSe( SoundConfig.SE_Type.ATTACK_FIRE );

		yield return new WaitForSeconds( 0.7f );

		// The second sound plays 0.8 s after the start.
		ConnectControl.self.StartSe( SoundConfig.SE_Type.ATTACK_FIRE_ALL );

		//<-----

		yield break;
	}
}
