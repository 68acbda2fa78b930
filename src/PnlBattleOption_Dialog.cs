/*
 * Shows a battle option dialog. Its main frame scales in and out while the panel fades, and its
 * one checkbox toggles an emotes setting saved in PlayerPrefs. Init stores the controllers, hides
 * the frame and panel, sets the checkbox sprite from the saved value and deactivates the object,
 * so it must run before SwitchCor. SwitchCor records the target window state and starts In or Out.
 * Each coroutine reads that shared field every frame and stops early when the other direction is
 * requested. In registers OnClickCancel with the back-button manager, and Out pops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PnlBattleOption_Dialog : MonoBehaviour
{
	private UIControl uiControl = null;
	private PnlTopUI topUI = null;

	/// <summary>
	/// Shared with the coroutines: In and Out poll it each frame to abort on a direction change,
	/// and GetScale reads it to pick the scale endpoints.
	/// </summary>
	[SerializeField]
	private WINDOW window = WINDOW.IN;
	[SerializeField]
	private UIPanel pnl = null;

	[SerializeField]
	private UISprite[] sprs = new UISprite[(int)SPR.MAX];
	[SerializeField]
	private UISprite[] checkBoxs = new UISprite[(int)CHECKBOX.MAX];

	public enum WINDOW
	{
		IN,
		OUT,
		MAX,
	}
	public enum SPR
	{
		MAIN_FRAME,
		BTN_CANCEL,
		MAX,
	}
	public enum CHECKBOX
	{
		EMOTES,
		MAX,
	}

	public void Init( UIControl uiControl_, PnlTopUI topUI_ )
	{
		this.uiControl = uiControl_;
		this.topUI = topUI_;

		InitPart(  );

		InitCheckBox(  );

		this.gameObject.SetActive( false );
	}

	private void InitPart(  )
	{
		for( int i = 0; i < (int)SPR.MAX; i++ )
		{
			SPR key = (SPR)i;
			UISprite spr = sprs[i];

			switch( key )
			{
				case SPR.MAIN_FRAME:
					{
						// With zero scale and zero panel alpha, nothing shows until In animates it
						// back.
						spr.transform.localScale = Vector3.zero;
					}
					break;
			}
		}
		pnl.alpha = 0.0f;
	}

	private void InitCheckBox(  )
	{
		for( int i = 0; i < (int)CHECKBOX.MAX; i++ )
		{
			CHECKBOX key = (CHECKBOX)i;
			UISprite spr = checkBoxs[i];

			string typeText = this.GetCheckBoxName( key );
			spr.spriteName = typeText;
		}
	}

	public void SwitchCor( WINDOW window_ )
	{
		this.SetWindow( window_ );
		switch( this.GetWindow(  ) )
		{
			case WINDOW.IN:
				{
					this.gameObject.SetActive( true );
					this.StartCoroutine( this.In(  ) );
				}
				break;

			case WINDOW.OUT:
				{
					this.StartCoroutine( this.Out(  ) );
				}
				break;
		}
	}

	IEnumerator In(  )
	{
		AndroidBackButtonMgr.self.Push( this, "OnClickCancel" );

		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		InitPart(  );
		Vector3[] winScale_ = this.GetScale(  );
		UISprite spr_ = sprs[(int)SPR.MAIN_FRAME];
		while( true )
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min( nowTime_ / limitTime_, 1.0f );
			// rate_ goes from 0 to 1 over 0.2 s of real time, so Time.timeScale does not affect
			// it. The half-sine added to the lerped Y overshoots: at rate 0.75, Y is 0.75 + 0.5 ×
			// sin(135°) ≈ 1.10, settling at 1 when rate reaches 1.
			float deg_ = 180.0f * rate_;
			float sin_ = Mathf.Sin( deg_ * Mathf.Deg2Rad );
			Vector3 nowVec3_ = Vector3.Lerp( winScale_[0], winScale_[1], rate_ );
			nowVec3_ += ( Vector3.up * sin_ * 0.5f );
			spr_.transform.localScale = nowVec3_;
			pnl.alpha = rate_;

			if( this.GetWindow(  ) == WINDOW.OUT )
			{
				break;
			}

			if( rate_ >= 1.0f )
			{
				break;
			}

			yield return null;
		}

		yield break;
	}
	IEnumerator Out(  )
	{
		AndroidBackButtonMgr.self.Pop(  );

		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		Vector3[] winScale_ = this.GetScale(  );
		UISprite spr_ = sprs[(int)SPR.MAIN_FRAME];
		while( true )
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			float rate_ = Mathf.Min( nowTime_ / limitTime_, 1.0f );
			Vector3 nowVec3_ = Vector3.Lerp( winScale_[0], winScale_[1], rate_ );
			spr_.transform.localScale = nowVec3_;
			pnl.alpha = 1.0f - rate_;

			if( this.GetWindow(  ) == WINDOW.IN )
			{
				// Returning here skips the deactivation below, so a dialog reopened mid-close
				// stays active.
				yield break;
			}

			if( rate_ >= 1.0f )
			{
				break;
			}

			yield return null;
		}

		this.gameObject.SetActive( false );

		yield break;
	}

	private void SetWindow( WINDOW window_ )
	{
		this.window = window_;
	}
	private WINDOW GetWindow(  )
	{
		return this.window;
	}
	private string GetCheckBoxName( CHECKBOX box_ )
	{
		string path = "menu_CheckBox_";
		switch( box_ )
		{
			case CHECKBOX.EMOTES:
				{
					// A saved 0 gives suffix 01 and a saved 1 gives 02, for example
					// menu_CheckBox_02 when the option is 1.
					int option_ = PlayerPrefs.GetInt( "BattleEmotes_Option", 0 );
					option_ += 1;
					path += option_.ToString( "D2" );
				}
				break;
		}
		return path;
	}
	private Vector3[] GetScale(  )
	{
		Vector3[] base_ = new Vector3[2];
		// Element 0 is the start scale and element 1 the end scale for the current direction.
		switch( this.GetWindow(  ) )
		{
			case WINDOW.IN:
				{
					base_[(int)WINDOW.IN] = new Vector3( 1.0f, 0.0f, 1.0f );
					base_[(int)WINDOW.OUT] = new Vector3( 1.0f, 1.0f, 1.0f );
				}
				break;
			case WINDOW.OUT:
				{
					base_[(int)WINDOW.IN] = new Vector3( 1.0f, 1.0f, 1.0f );
					base_[(int)WINDOW.OUT] = new Vector3( 1.0f, 0.0f, 1.0f );
				}
				break;
		}
		return base_;
	}

	public void OnClickEmotes(  )
	{
		int option_ = PlayerPrefs.GetInt( "BattleEmotes_Option", 0 );
		// Adding one and masking with 1 flips between 0 and 1. InitCheckBox below then shows the
		// matching sprite.
		option_ = ( option_ + 1 ) & 1;
		PlayerPrefs.SetInt( "BattleEmotes_Option", option_ );
		PlayerPrefs.Save(  );
		ConnectControl.self.StartSe( SoundConfig.SE_Type.OK );
		this.InitCheckBox(  );
	}

	public void OnClickCancel(  )
	{
		// Acts only while UIControl reports the option dialog as shown, so clicks or back presses
		// in other states do nothing here.
		if( this.uiControl.GetUI_F( UIControl.UI_F.OPTION_DIALOG_UI, ConnectControl.STATUS.MAX ) )
		{
			this.uiControl.SwitchUI( UIControl.UI_STATE.OPTION_DIALOG_OUT, ConnectControl.STATUS.MAX );
			ConnectControl.self.StartSe( SoundConfig.SE_Type.WINDOW_CLOSE );
		}
	}
}
