/*
 * Plays the status-down sound, then moves the effect every frame until the event flag is cleared,
 * and finally hides itself and clears btg.
 */
using UnityEngine;
using System.Collections;

public class Eff_Sta_Bad_005 : EffectBase
{
	private void Awake () {
		action = StartCor;
	}

	private void StartCor(){
		btg = StartCoroutine(EffectMove());
	}

	private IEnumerator EffectMove(){
		SetIsEvent(true);
		ConnectControl.self.StartSe(SoundConfig.SE_Type.STATUS_DOWN);
		while(true){
			UpdateEffectPos();
			if(!GetIsEvent()){break;}
			yield return null;
		}
		gameObject.SetActive(false);
		btg = null;
		yield break;
	}
}
