/*
 * Starts or stops all its tap particle systems together and moves the group to a point from
 * EffectControl.
 */
using UnityEngine;

public class BattleEffectTap_Always : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	public enum PARTICLE{
		TAP_001, //!< スターマーク
		TAP_SUB, //!< 六角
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
