using UnityEngine;
using System.Collections;

/// <summary>
/// 国選択画面の演出
/// </summary>
public class EffectArenaSelectCountry : MonoBehaviour {
	[SerializeField] private ParticleSystem countryEffect = null;	//国の演出
	
	// Use this for initialization
	void Start () {
		StartCoroutine("StopEffect");
	}
	
	/// <summary>
	/// After 2.5 seconds the particles are paused rather than stopped, so the effect stays on
	/// screen frozen instead of fading out.
	/// </summary>
	IEnumerator StopEffect(){
		yield return new WaitForSeconds(2.5f);
		countryEffect.Pause();
	}
}
