/*
 * Shows a coin-toss intro that tells the local player whether they move first. Init hides the
 * panel and label and deactivates the object; only when InitF_ is false does it pick the message
 * from ConnectControl.self.GetTurnMID(), reactivate and start CoinTossCor. The coroutine spawns
 * the coin effect, plays a sound, then runs timed phases: color change, label fade-in, hold,
 * fade-out, and a final wait before hiding everything. GetCorEnd turns true when cor is cleared,
 * which happens before the fade-out starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BattleCoinToss : MonoBehaviour {
	private const string firstStr_ = "あなたは先攻です";
	private const string secondStr_ = "あなたは後攻です";
	private Coroutine cor = null;
	[SerializeField]
	private UIPanel pnl = null;
	[SerializeField]
	private UILabel lbl = null;

	//------------//

	public void Init( bool InitF_ ) {
		pnl.alpha = 0f;
		lbl.alpha = 0f;
		lbl.gameObject.SetActive( false );
		this.gameObject.SetActive( false );

		if( !InitF_ ) {
			// The message is chosen here, before the object is activated, so the label already
			// holds the right text when it appears.
			string str_ = ConnectControl.self.GetTurnMID() ? firstStr_ : secondStr_;

			lbl.text = str_;
			this.gameObject.SetActive( true );
			cor = this.StartCoroutine( CoinTossCor() );
		}
	}




	void Start() {
	}

	void Update() {
	}

	private IEnumerator CoinTossCor() {
		float answerTime_ = 0f;
		float waitTime_ = 1.5f;
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = EffectControl.self.GetClientTime(EffectControl.EFFECT_CLIENT.COINTOSS);
		float rate_ = 0f;

		//演出対象キャラを取得。
	var		 pData_ = ConnectControl.self.GetPcData( ConnectControl.STATUS.PLAYER );
		ConnectControl.STATUS status_ = ConnectControl.STATUS.PLAYER;

		pnl.alpha = 1f;

		var obj_ = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.COINTOSS, lbl.transform.position);

		// The coin's color side is the player if the player's MID holds the turn, otherwise the
		// enemy.
		if ( ConnectControl.self.GetTurnMID( pData_.GetLong( BattleData.PCDATA.LONG.MID ) ) ) {
			status_ = ConnectControl.STATUS.PLAYER;
		} else {
			status_ = ConnectControl.STATUS.ENEMY;
		}

		obj_.GetComponent<BattleEffectCoinToss>().Init( status_ );

		//エフェクトコインをカラーを変えるよ～
		obj_.SetActive( true );

		ConnectControl.self.StartSe( SoundConfig.SE_Type.COIN_TOSS );

		//ちょい待ち
		waitTime_ = 1.5f;
		yield return new WaitForSeconds( waitTime_ );
		// answerTime_ sums each phase's length so the final wait can fill up to limitTime_.
		answerTime_ += waitTime_;

		waitTime_ = 0.5f;
		// Fades are timed with realtimeSinceStartup, which ignores Time.timeScale, unlike
		// WaitForSeconds.
		startTime_ = Time.realtimeSinceStartup;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;

			// Clamping makes the last step exactly 1, e.g. 0.6s into a 0.5s phase gives 1.2,
			// clamped to 1.
			rate_ = Mathf.Min(1f, nowTime_ / waitTime_);

			obj_.GetComponent<BattleEffectCoinToss>().ChangeColor ( rate_ );

			if (rate_ >= 1f ) {
				break;
			}
			yield return null;
		}
		answerTime_ += waitTime_;

		//表示
		waitTime_ = 0.2f;
		startTime_ = Time.realtimeSinceStartup;
		lbl.gameObject.SetActive( true );

		while ( true ) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;

			rate_ = Mathf.Min( 1f, nowTime_ / waitTime_ );
			lbl.alpha = rate_;

			if ( rate_ >= 1f ) {
				break;
			}
			yield return null;
		}
		answerTime_ += waitTime_;

		//ちょい待ち
		waitTime_ = 0.5f;
		yield return new WaitForSeconds( waitTime_ );
		answerTime_ += waitTime_;

		//終わり
		this.cor = null;

		waitTime_ = 1f;
		startTime_ = Time.realtimeSinceStartup;
		while (true) {
			float nowTime_ = Time.realtimeSinceStartup - startTime_;

			rate_ = nowTime_ / waitTime_;
			lbl.alpha = 1f - rate_;
			obj_.GetComponent<BattleEffectCoinToss>().ChangeColor ( rate_, true );

			if (rate_ >= 1f ) {
				break;
			}
			yield return null;
		}

		lbl.gameObject.SetActive( false );
		answerTime_ += waitTime_;

		// Phases total 1.5+0.5+0.2+0.5+1 = 3.7s, so a limitTime_ of 5 leaves 1.3s.
		waitTime_ = limitTime_ - answerTime_;
		yield return new WaitForSeconds( waitTime_ );
		pnl.alpha = 0f;

		obj_.SetActive( false );

		this.gameObject.SetActive( false );
		yield break;
	}

	public bool GetCorEnd() {
		return this.cor == null;
	}

}
