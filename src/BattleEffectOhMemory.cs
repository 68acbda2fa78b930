/*
 * Plays or stops all seven inspector-assigned particle systems of this field effect together. Each
 * loop runs to PARTICLE.MAX, so every slot needs a system.
 */
using UnityEngine;

/// <summary>
/// フィールド魔法配置
/// </summary>
public class BattleEffectOhMemory : EffectBase {

	public enum PARTICLE {
		SQUARE_01,
		SQUARE_02,
		SQUARE_03,
		SQUARE_04,
		DUST,
		FOG,
		FLASH,
		MAX
	}

	[SerializeField]
	ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	/// <summary>
	/// 開始
	/// </summary>
	public void EffectOn() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Play();
		}

	}

	/// <summary>
	/// 停止
	/// </summary>
	public void EffectOff() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Stop();
		}

	}

}
