/*
 * Times a two-phase spell effect started through the delegate set in Awake. The sound plays at
 * once, Move_One waits limitTimes[0], and Move_Two sets SetIsEvent true and waits limitTimes[1].
 * The object is then hidden and btg cleared, 1.8 s in total with the defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクト(Eff_At_Spell_019)制御クラス
/// </summary>
public class Eff_At_Spell_019 : EffectBase
{
	/// <summary>
	/// 移動時間
	/// </summary>
	[SerializeField] private float[] limitTimes = new float[]{ 1.0f, 0.8f };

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

		ConnectControl.self.StartSe( SoundConfig.SE_Type.SPELL_EFFECT_19 );

		// localPosition is left as it was, because this class applies no effectPos entry.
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
		// The index is fixed rather than passed in, so limitTimes must hold at least two entries
		// for Move_Two.
		float	limitTime_	= limitTimes[0];

		//----->

		yield return new WaitForSeconds( limitTime_ );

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
		yield return new WaitForSeconds( limitTime_ );

		//<-----

		yield break;
	}
}
