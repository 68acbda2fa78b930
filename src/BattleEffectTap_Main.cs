/*
 * Plays or stops its two tap particle systems together and places the object at the point that
 * EffectControl.self.GetWorldPoint returns.
 */
using UnityEngine;

public class BattleEffectTap_Main : MonoBehaviour {

	[SerializeField]
	private ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

	public enum PARTICLE{
		TAP_003,
		TAP_004,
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

	
	/// <summary>
	/// wPos_ is passed together with this transform, and the result is assigned directly as the
	/// world position.
	/// </summary>
	public void UpdatePos(Vector3 wPos_){
		this.transform.position = EffectControl.self.GetWorldPoint(this.transform, wPos_);
	}
}
