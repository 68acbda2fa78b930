/*
 * Shows one detail entry of a card as a small window. InitParts fills the text, chooses the frame
 * sprite and tints the border by owning side. SwitchWindow records the state and starts the
 * matching coroutine, and SetPos and GetHeight let a caller place and stack several windows. Init
 * must come before InitParts, because the tint reads colours from UIControl.
 */
using UnityEngine;
using System.Collections;

public class WgtDetialKey : MonoBehaviour {

	//----------------------------------------------
	//		定数
	//----------------------------------------------

	// 状態遷移
	public enum DETIALPARTS {
		IN,
		OUT,
		MAX,
	}

	// UISprite
	public enum SPR {

		MAIN_FRAME,

		MAX
	};

	// UISpriteフレーム
	public enum SPR_FRAME {

		MAIN_FRAME,

		MAX
	};

	// LBL
	public enum LBL {
		KEYWORD,
		MAX
	};

	//----------------------------------------------
	//		プライベート変数
	//----------------------------------------------
	private UIControl		uiControl;		//	UIControlを登録

	/// <summary>
	/// Each array is indexed by its enum. The loops in InitParts run over the array's actual
	/// Length, and any index beyond the listed enum values matches no case and is skipped.
	/// </summary>
	[SerializeField] private UISprite[]	spr			= new UISprite[(int)SPR.MAX];				//	ウィジット設定
	[SerializeField] private UILabel[]	lbl			= new UILabel[(int)LBL.MAX];		
	[SerializeField] private UISprite[]	sprFrame	= new UISprite[(int)SPR_FRAME.MAX];			//	ウィジット設定


	private ConnectControl.STATUS				status;
	private WgtDetialKey.DETIALPARTS			state;
	private Coroutine cor = null;
	//----------------------------------------------
	//		初期化
	//----------------------------------------------

	public void Init( UIControl uiConrol_ ) {
		uiControl = uiConrol_;
	}

	/// <summary>
	/// カード情報取得し各処理へ
	/// </summary>
	/// <param name="cData_">Detail data.</param>
	public void InitParts( BattleData.DetialData cData_ ) {

		status = cData_.GetStatus();
		// The object stays hidden while its widgets are filled and is shown again at the end.
		gameObject.SetActive( false );

		for( int i = 0; i < lbl.Length; i++ )
		{
			LBL lbl = ( WgtDetialKey.LBL)i;

			switch( lbl ) {

			case WgtDetialKey.LBL.KEYWORD:
				this.lbl[i].text = cData_.GetToken();
				this.lbl[i].ProcessText();
				break;
			}
		}

		for( int i = 0; i < spr.Length; i++ )
		{
			WgtDetialKey.SPR spr = ( WgtDetialKey.SPR)i;

			switch( spr ) {

			case WgtDetialKey.SPR.MAIN_FRAME:

				// KEYWORD and TRIGGER details share one window sprite. Every other detail kind
				// uses the other one.
				switch( cData_.GetDetial() ) {
				case TCGCommon.CARDDETIAL.KEYWORD:
				case TCGCommon.CARDDETIAL.TRIGGER:
				this.spr[i].spriteName = "key_Window";
				break;
				default:
				this.spr[i].spriteName = "common_window_02";
					break;
				}
				this.spr[i].alpha = 1f;
				this.spr[i].Update();
				break;
			}
		}

		for( int i = 0; i < sprFrame.Length; i++ )
		{
			WgtDetialKey.SPR_FRAME spr = ( WgtDetialKey.SPR_FRAME)i;

			switch( spr ) {

			case WgtDetialKey.SPR_FRAME.MAIN_FRAME:

				Color frame = Color.white;
				// Statuses other than PLAYER and ENEMY keep the white default.
				switch( status ) {

				case ConnectControl.STATUS.PLAYER:	frame = uiControl.GetColorState( UIControl.COLORSTATE.PLAYER, -1 );	break;
				case ConnectControl.STATUS.ENEMY:	frame = uiControl.GetColorState( UIControl.COLORSTATE.ENEMY, -1 );	break;
				}
				this.sprFrame[i].color = frame;


				break;
			}
		}

		gameObject.SetActive( true );
	}
	//----------------------------------------------
	//		状態遷移
	//----------------------------------------------
	private void SwitchState( WgtDetialKey.DETIALPARTS state_ ) {
		state = state_;
	}

	/// <summary>
	/// The state is recorded before the coroutine starts. cor keeps only the latest coroutine
	/// handle.
	/// </summary>
	public void SwitchWindow( WgtDetialKey.DETIALPARTS state_ ) {
		SwitchState( state_ );

		switch( state_ ) {

		
		case WgtDetialKey.DETIALPARTS.IN :

			cor = StartCoroutine( IN() );

			break;
		
		case WgtDetialKey.DETIALPARTS.OUT :

			cor = StartCoroutine( OUT() );

			break;
		}
	}
	
		// 入場
	private IEnumerator IN() {

		yield break;
	}

	// 退場
	private IEnumerator OUT() {

		// Leaving hides the window at once. Entering needs no extra step because InitParts already
		// made it visible.
		gameObject.SetActive( false );


		yield break;
	}


	//----------------------------------------------
	// ゲッターセッター
	//----------------------------------------------

	public void SetPos( Vector3 vec3_ ) {
		transform.localPosition = vec3_;
	}

	public Vector3 GetHeight() {

		Vector3 val = Vector3.zero;
		// Example: a frame 80 units tall gives (0, 90, 0), with 10 added to the frame height.
		val = new Vector3( 0f, spr[(int)SPR.MAIN_FRAME].height + 10f, 0f );
		return val;
	}
	
}
