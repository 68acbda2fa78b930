/*
 * Fades a turn-line sprite toward the color of whoever holds the turn. Init must run first,
 * because it stores the UIControl that supplies the colors. SetTurnFrame(true) sets the sprite to
 * the MAX color state at once. SetTurnFrame(false) goes through SwitchUI to a coroutine that eases
 * from the sprite's current color to the player or enemy color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PnlUnderLineUI : MonoBehaviour {
	public enum TURN_PARTS {
		TURN_LINE,
		MAX
	}
	private	UIControl					uiCotrol;
	[SerializeField] private UISprite	sprTurnParts;
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {}

	public void Init( UIControl uiControl_ ) {
		uiCotrol = uiControl_;
	}
	public void SetTurnFrame( bool init_ ) {
		if ( init_ == true ) {
			UIControl.COLORSTATE state_ = UIControl.COLORSTATE.MAX;
			sprTurnParts.color = uiCotrol.GetColorState( state_, -1L );
			return;
		}

		SwitchUI( UIControl.UI_STATE.TURN_CHANGE );
	}
	public void SwitchUI( UIControl.UI_STATE state_ ) {
		switch( state_ ) {
		case UIControl.UI_STATE.TURN_CHANGE:
			StartCoroutine( Turn_Change() );
			break;
		}
	}
	private IEnumerator Turn_Change() {
		// Real time is used, so the fade runs the same under any Time.timeScale, including a
		// paused game.
		float	startTime_	= Time.realtimeSinceStartup;
		float	limitTime_	= 1.0f;
		float	rate_		= 0.0f;
		Color	baseColor_	= sprTurnParts.color;
		// A true result from GetTurnMID selects the PLAYER color, and false selects ENEMY.
		bool	f_			= ConnectControl.self.GetTurnMID( -1L, false, false );
		UIControl.COLORSTATE state_ = (f_ == true) ? UIControl.COLORSTATE.PLAYER : UIControl.COLORSTATE.ENEMY;
		while( true ) {
			float nowTime_ = Time.realtimeSinceStartup-startTime_;
			rate_ = EffectControl.self.GetEasing( EffectControl.EASING.Quartic_OUT, 0.0f, 1.0f, nowTime_, limitTime_ );
			// Lerping from the captured start color means a restart mid-fade continues from
			// whatever tint is showing.
			sprTurnParts.color = Color.Lerp( baseColor_, uiCotrol.GetColorState( state_, -1L ), rate_ );
			if ( rate_ >= 1.0f ) { break; }
			yield return null;
		}
		yield break;
	}
}
