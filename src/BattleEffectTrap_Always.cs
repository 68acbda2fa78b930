/*
 * Drives a trap effect made of four particle systems, playing or stopping all of them at once and
 * moving the object through EffectControl.
 */
using UnityEngine;

public class BattleEffectTrap_Always : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	public enum PARTICLE{
		EDGE, //!< Edge
		FLASH, //!< スター
		CIRCLUT, //!< 円
		DUST, //!< ダスト

		/// <summary>
		/// MAX is four and sizes the array and both loops, so any new entry must go above it.
		/// </summary>
		MAX, //!< 最大
	}

	public void EffectOn(){
		for(int i = 0; i < (int)PARTICLE.MAX; i++){
			particleSystem_[i].Play();
		}
	}

	public void EffectOff(){
		for(int i = 0; i < (int)PARTICLE.MAX; i++){
			particleSystem_[i].Stop();
		}
	}

	
	public void UpdatePos(Vector3 wPos_){
		this.transform.position = EffectControl.self.GetWorldPoint(this.transform, wPos_);
	}



	
}
