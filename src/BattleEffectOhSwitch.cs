/*
 * Starts or stops the four particle systems of this field effect as one group, indexed by
 * PARTICLE. Every slot up to MAX must be filled in the inspector.
 */
using UnityEngine;

/// <summary>
/// フィールド魔法発動
/// </summary>
public class BattleEffectOhSwitch : EffectBase {

	public enum PARTICLE {
		SQUARE_01,
		FOG,
		DUST,
		FLASH,
		MAX
	}

	[SerializeField]
	ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	public void EffectOn() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Play();
		}

	}

	public void EffectOff() {

		for (int i = 0; i < (int)PARTICLE.MAX; i++) {
			particleSystem_[i].Stop();
		}

	}

	void OnDestroy() {
	}

}
