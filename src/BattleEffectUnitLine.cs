/*
 * Drives three particle systems, a main line and upper and lower sub lines, as one unit effect:
 * EffectOn starts them, EffectOff stops them, and UpdatePos moves the object to a point converted
 * by EffectControl.
 */
using UnityEngine;

/// <summary>ユニットのラインエフェクトのまとめクラス</summary>
public class BattleEffectUnitLine : MonoBehaviour
{
	/// <summary>パーティクルの列挙型</summary>
	public enum PARTICLE
	{
		/// <summary>ライン</summary>
		LINE = 0,
		/// <summary>サブライン</summary>
		SUB_LINE_U,
		/// <summary>サブライン</summary>
		SUB_LINE_D,
		/// <summary>MAX</summary>
		MAX
	}
	
	/// <summary>パーティクル</summary>
	[SerializeField]
	private ParticleSystem[] particleSystem_ = new ParticleSystem[(int)BattleEffectUnitLine.PARTICLE.MAX];

	/// <summary>エフェクト挙動 表</summary>
	public void EffectOn(bool check_ = true)
	{
		for (int i = 0; i < (int)BattleEffectUnitLine.PARTICLE.MAX; i++)
		{
			// With check_ true only systems not already playing are started, so repeated calls
			// leave running ones alone; with false, Play is called on all three.
			if (!check_)	particleSystem_[i].Play();
			else if (!particleSystem_[i].isPlaying)		particleSystem_[i].Play();
		}
	}
	
	/// <summary>エフェクト挙動 裏</summary>
	public void EffectOff()
	{
		for (int i = 0; i < (int)BattleEffectUnitLine.PARTICLE.MAX; i++)
		{
			particleSystem_[i].Stop();
		}
	}

	/// <summary>エフェクトの位置調整</summary>
	public void UpdatePos(Vector3 wPos_)
	{
		transform.position = EffectControl.self.GetWorldPoint(transform, wPos_);
	}
}
