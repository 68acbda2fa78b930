/*
 * Runs a two-phase spell effect whose phases go through UpdateLimitPosCor instead of plain waits.
 * After the delegate from Awake starts EffectMove, the sound plays and Move_One runs for
 * limitTimes[0]. Move_Two then sets SetIsEvent true and runs for limitTimes[1], after which the
 * object is hidden and btg cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_021)制御クラス
/// </summary>
public class Eff_At_Spell_021 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 1.3f, 0.5f };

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
		//----->

		ConnectControl.self.StartSe( SoundConfig.SE_Type.ATTACK_SHINE_ALL );
		// No effectPos entry is applied here before the phases start.
		yield return StartCoroutine( Move_One() );

		yield return StartCoroutine( Move_Two() );

		gameObject.SetActive( false );

		btg	= null;

		//<-----

		yield break;
	}

	/// <summary>
	/// エフェクト動作１
	/// </summary>
	private IEnumerator Move_One()
	{
		float	limitTime_	= limitTimes[0];

		//----->

		yield return StartCoroutine( UpdateLimitPosCor( limitTime_, 0 ) );

		//<-----

		yield break;
	}

	/// <summary>
	/// エフェクト動作２
	/// </summary>
	private IEnumerator Move_Two()
	{
		float	limitTime_	= limitTimes[1];

		//----->

		SetIsEvent( true );
		// The second argument is the time already elapsed when each phase begins. It is
		// limitTimes[0] here (1.3 s by default), where Move_One passes 0.
		yield return StartCoroutine( UpdateLimitPosCor( limitTime_, limitTimes[0] ) );

		//<-----

		yield break;
	}
}
