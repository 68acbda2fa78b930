/*
 * Drives the two SOUL_USE particle systems as one group and lets the caller place the effect.
 * UpdatePos converts the point through EffectControl.GetWorldPoint, and UpdateRot sets the world
 * rotation directly.
 */
using UnityEngine;

/// <summary>
/// ソウルバースト開始エフェクト
/// </summary>
public class BattleEffectSoulBurst_Flash_Sub : MonoBehaviour {

	public enum PARTICLE {
		SOUL_USE_001,
		SOUL_USE_002,
		MAX
	}

	[SerializeField]
	ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	/// <summary>
	/// エフェクト始動
	/// </summary>
	public void EffectOn() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Play();
		}

	}

	/// <summary>
	/// エフェクト停止
	/// </summary>
	public void EffectOff() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Stop();
		}

	}

	public void UpdatePos(Vector3 wPos_) {
		transform.position = EffectControl.self.GetWorldPoint(transform, wPos_);
	}

	public void UpdateRot(Quaternion wQua) {
		transform.rotation = wQua;
	}

}
