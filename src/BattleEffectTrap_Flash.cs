/*
 * Plays a single flash particle system for a trap, first shifting its child object according to
 * the side it belongs to. UpdatePos places the root through EffectControl.GetWorldPoint.
 */
using UnityEngine;

/// <summary>
/// トラップ開始エフェクト
/// </summary>
public class BattleEffectTrap_Flash : MonoBehaviour {

	public enum PARTICLE {
		FLASH,
		MAX
	}

	[SerializeField]
	ConnectControl.STATUS status;

	[SerializeField]
	GameObject childObj;

	[SerializeField]
	ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];


	/// <summary>
	/// エフェクト始動
	/// </summary>
	public void EffectOn() {

		// The inspector-set side picks the offset: PLAYER lifts the child 1.5 local units and
		// ENEMY lowers it 1.5, while any other status keeps the current position.
		switch (status) {
		case ConnectControl.STATUS.PLAYER:
			childObj.transform.localPosition = Vector3.up * 1.5f;
			break;
		case ConnectControl.STATUS.ENEMY:
			childObj.transform.localPosition = Vector3.down * 1.5f;
			break;
		}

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

}
