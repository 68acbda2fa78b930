/*
 * Plays a charge sound, waits one third of the effect's total time, sets the event flag, waits for
 * the end timer, then deactivates the object. Awake assigns StartCor to the inherited action, and
 * btg holds the running coroutine until it finishes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class Eff_Key_004 : EffectBase
{
	[SerializeField]
	float[] limitTimes = new float[1]{0f};

	void Awake(){
		action = StartCor;
	}
	void StartCor(){
		btg = StartCoroutine (EffectMove());
	}
	IEnumerator EffectMove(){
		float baseTime_ = 0f;
		float limitTime_ = 0f;
		float rate_ = 0f;
		ConnectControl.self.StartSe (SoundConfig.SE_Type.CHARGE, false);

		// Overwrites the serialized value on every run; a total of 3 gives a first stage of 1.
		limitTimes [0] = GetAllTime () / 3f;
		// baseTime_ adds up the earlier stage lengths, so each stage is timed from its own start.
		for (int i_ = 0; i_ < limitTimes.Length; baseTime_ += limitTime_, ++i_) {
			limitTime_ = limitTimes [i_];

			rate_ = 0f;
			while (true) {
				rate_ = Mathf.Min(1f, GetNowTime (baseTime_) / limitTime_);
				if(rate_ >= 1f){
					break;
				}
				yield return null;
			}

			// Only the first stage raises the event.
			switch(i_){
			case 0:
				SetIsEvent (true);
				break;
			}
		}
		while (true) {
			if(GetEndTimer ()){
				break;
			}
			yield return null;
		}

		gameObject.SetActive (false);
		btg = null;
	}
}
