/*
 * One effect request: its ID, target, start and end objects, an int parameter and an open mode.
 * The full constructor fills the public fields, and unset fields keep their defaults of MAX, NONE,
 * null and 0.
 */
using UnityEngine;

/// <summary>
/// 再生するエフェクト1件：ID・対象・始点と終点・パーツ・値（ダメージなど）・起動の種類。
/// </summary>
public class EffectData
{
	public TCGCommon.EFFECT_ID effect_id_ = TCGCommon.EFFECT_ID.MAX;
	public EffectControl.EFFECTTARGET effect_target_ = EffectControl.EFFECTTARGET.NONE;
	public GameObject startObj_;
	public GameObject endObj_;
	public int param_;
	/// <summary>
	/// Stays NONE until SetEffectOpen is called; neither constructor sets it.
	/// </summary>
	EffectControl.EFFECTOPEN effectOpen = EffectControl.EFFECTOPEN.NONE;

	public EffectData()
	{
	}

	public EffectData(TCGCommon.EFFECT_ID effect_id, EffectControl.EFFECTTARGET effect_target, GameObject startObj, GameObject endObj, GameObject[] partsObj = null, int param = 0)
	{
		effect_id_ = effect_id;
		effect_target_ = effect_target;
		startObj_ = startObj;
		endObj_ = endObj;
		param_ = param;
	}

	public EffectControl.EFFECTOPEN GetEffectOpen() { return effectOpen; }
	public void SetEffectOpen(EffectControl.EFFECTOPEN effectOpen_) { effectOpen = effectOpen_; }
}
