/*
 * Shows a lasting soul burst effect whose layers follow a level. EffectOn stacks them: level 1
 * plays the main and first-level systems, 2 adds the second and 3 adds the third, while 0 stops
 * all four and any other value changes nothing. UpdatePos moves the effect to a point converted by
 * EffectControl.
 */
using UnityEngine;

/// <summary>
/// ソウルバースト常時エフェクト
/// </summary>
public class BattleEffectSoulBurst_Always : MonoBehaviour {

	public enum PARTICLE {
		SOUL_MAIN,
		SOUL_Lv_01,
		SOUL_Lv_02,
		SOUL_Lv_03,
		MAX
	}

	[SerializeField]
	ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	/// <summary>
	/// エフェクト始動
	/// </summary>
	public void EffectOn(int lv_) {

		switch( lv_ ){
			case 0:
				EffectOff();
				break;
			// Higher layers are stopped explicitly, so dropping a level, for example from 3 to 1,
			// removes them.
			case 1:
				particleSystem_[(int)PARTICLE.SOUL_MAIN].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_01].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_02].Stop();
				particleSystem_[(int)PARTICLE.SOUL_Lv_03].Stop();
				break;
			case 2:
				particleSystem_[(int)PARTICLE.SOUL_MAIN].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_01].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_02].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_03].Stop();
				break;
			case 3:
				particleSystem_[(int)PARTICLE.SOUL_MAIN].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_01].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_02].Play();
				particleSystem_[(int)PARTICLE.SOUL_Lv_03].Play();
				break;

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

}
