/*
 * Shows a first-turn or second-turn badge by fading a panel and bouncing its main sprite's
 * vertical scale. Init caches the UIPanel, takes the sprite and label components from the
 * serialized obj slots, and hides the object, so it must run before SwitchCor. SwitchCor stores
 * the state. For WINDOW_IN it activates the object, picks the badge sprite and starts Window_In.
 * WINDOW_OUT starts Window_Out, which fades to zero over 0.2 s and then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PnlBattleOrder : MonoBehaviour
{
	private UIControl uiControl = null;
	private UIPanel pnl = null;

	[SerializeField]
	private BATTLE_ORDER_STATE state = BATTLE_ORDER_STATE.MAX;
	[SerializeField]
	private GameObject[] obj = new GameObject[(int)BATTLE_ORDER_PARTS.MAX];
	[SerializeField]
	private UISprite[] spr = new UISprite[(int)SPR_PARTS.MAX];
	[SerializeField]
	private UILabel[] lbl = new UILabel[(int)LBL_PARTS.MAX];

	public enum BATTLE_ORDER_STATE
	{
		WINDOW_IN,
		WINDOW_OUT,
		MAX,
	}
	public enum BATTLE_ORDER_PARTS
	{
		SPR_MAIN_FRAME,
		LBL_ORDER,
		MAX,
	}
	public enum SPR_PARTS
	{
		MAIN_FRAME,
		MAX,
	}
	public enum LBL_PARTS
	{
		ORDER,
		MAX,
	}

	public void Init( UIControl uiControl_ )
	{
		this.uiControl = uiControl_;

		this.pnl = this.GetComponent<UIPanel>(  );
		this.pnl.alpha = 0.0f;

		this.gameObject.SetActive( false );

		for( int i = 0; i < (int)BATTLE_ORDER_PARTS.MAX; i++ )
		{
			BATTLE_ORDER_PARTS key = (BATTLE_ORDER_PARTS)i;

			switch( key )
			{
				case BATTLE_ORDER_PARTS.SPR_MAIN_FRAME:
					{
						// obj slots are indexed by BATTLE_ORDER_PARTS while spr and lbl use their
						// own enums, so each case copies one slot's component into the matching
						// array entry.
						this.spr[(int)SPR_PARTS.MAIN_FRAME] = this.obj[i].GetComponent<UISprite>(  );
					}
					break;
				case BATTLE_ORDER_PARTS.LBL_ORDER:
					{
						this.lbl[(int)LBL_PARTS.ORDER] = this.obj[i].GetComponent<UILabel>(  );
					}
					break;
			}
		}
	}

	private void UpdateObj(  )
	{
		// A true result from GetTurnMID for the local MiD selects the first-turn sprite, otherwise
		// the second-turn sprite. The label is always cleared.
		bool firstFlag_ = ConnectControl.self.GetTurnMID( ConnectControl.self.GetMiD(  ) );
		this.lbl[(int)LBL_PARTS.ORDER].text = string.Empty;
		this.spr[(int)SPR_PARTS.MAIN_FRAME].spriteName = firstFlag_ ? "mulligun_First_symbol" : "mulligun_Second_symbol";
	}

	private void SwitchState( BATTLE_ORDER_STATE state_ )
	{
		this.state = state_;
	}
	public void SwitchCor( BATTLE_ORDER_STATE state_ )
	{
		this.SwitchState( state_ );

		switch( state_ )
		{
			case BATTLE_ORDER_STATE.WINDOW_IN:
				{
					this.gameObject.SetActive( true );
					this.UpdateObj(  );

					this.StartCoroutine( this.Window_In(  ) );
				}
				break;

			case BATTLE_ORDER_STATE.WINDOW_OUT:
				{
					this.StartCoroutine( this.Window_Out(  ) );
				}
				break;
		}
	}

	private IEnumerator Window_In(  )
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0.0f;
		while( true )
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min( 1.0f, nowTime_ / limitTime_ );
			this.pnl.alpha = rate_;

			float deg_ = 180.0f * rate_;
			float sin_ = Mathf.Sin( deg_ * Mathf.Deg2Rad );
			Vector3 baseVec3_ = new Vector3( 1.0f, 0.0f, 1.0f );
			// Y scale is 1 + sin: it peaks at 2 when rate is 0.5, returns to 1 at rate 1, and
			// stays there afterwards.
			Vector3 changeVec3_= Vector3.up + Vector3.up * sin_;
			this.spr[(int)SPR_PARTS.MAIN_FRAME].transform.localScale = baseVec3_ + changeVec3_;

			// There is no exit on rate reaching 1. The loop keeps running each frame until
			// SwitchCor sets WINDOW_OUT.
			if( this.state == BATTLE_ORDER_STATE.WINDOW_OUT )
			{
				break;
			}

			yield return null;
		}

		yield break;
	}
	private IEnumerator Window_Out(  )
	{
		float startTime_ = Time.realtimeSinceStartup;
		float limitTime_ = 0.2f;
		float rate_ = 0.0f;
		while( true )
		{
			float nowTime_ = Time.realtimeSinceStartup - startTime_;
			rate_ = Mathf.Min( 1.0f, nowTime_ / limitTime_ );
			// Alpha falls linearly, for example to 0.5 after 0.1 s, and the loop ends at rate 1
			// before the object is deactivated.
			this.pnl.alpha = 1.0f - rate_;

			if( rate_ >= 1.0f )
			{
				break;
			}

			yield return null;
		}

		this.gameObject.SetActive( false );

		yield break;
	}
}
