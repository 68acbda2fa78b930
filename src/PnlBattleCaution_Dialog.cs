/*
 * Shows a short caution label over the battle screen and fades it in and out. Callers use
 * SwitchCor with a target state and a status. SwitchCor sets the text, panel depth and label
 * position through UpdateObj, then starts the Window_In or Window_Out coroutine. The coroutines
 * share the state, status and statusF fields: a status change sets statusF so a running fade-in
 * restarts its clock, and setting state to WINDOW_OUT ends Window_In on its next frame. Init must
 * run first, because it fills the sprite and label arrays and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class PnlBattleCaution_Dialog : MonoBehaviour
{
	private UIControl uiControl;

	//----------------------------------------------------------
	// enum.

	public enum LBL{
		CAUTION,
		MAX,
	}

	/// <summary>
	/// Each value selects a message in UpdateObj. MAX means no status: Init starts with it and the
	/// auto-close passes it. Only the statuses listed in Window_In close by themselves; the rest
	/// stay until a caller sends WINDOW_OUT.
	/// </summary>
	public enum MAINSTATUS{
		FIELD_GURDIAN					,
		FIELD_SHADOW					,
		FIELD_FIRST_TURN				,
		FIELD_ATK_00					,
		FIELD_SELECT_PLAYER_ATK			,
		HAND_MEMORY						,
		HAND_TRAP						,
		SOULBURST_00					,
		SOULBURST_ONCE					,
		MULLIGUN_SELECT_NOW				,
		MULLIGUN_SELECT_OK				,
		MULLIGUN_SELECT_END				,
		PLAYER_CONNECT_NOW				,
		PLAYER_EMOTES					,
		ENEMY_TURN_NOW					,
		ENEMY_CONNECT_NOW				,
		TUTORIAL						,
		NOT_USE							,
		ERRORNOT_USE					,
		PLAYER_DROP_NOW					,
		ENEMY_DROP_NOW					,
		SOULBURST_IMPROPER				,
		SOUL_NOT_ATTACK					,
		NOT_USE_CARD_UNIT				,
		NOT_USE_CARD_SPELL				,
		NOT_USE_CARD_TRAP				,
		MAX								,
	}

	public enum OBJ
	{
		SPR_WINDOW			,
		LBL_CAUTION			,
		MAX					,
	}
	public enum SPR
	{
		WINDOW				,
		MAX					,
	}

	/// <summary>
	/// MAX means neither open nor closed, so after Init the first SwitchCor call of either kind
	/// always acts.
	/// </summary>
	public enum STATE{
		WINDOW_IN,		
		WINDOW_OUT,		

		MAX,
	}
	
	[SerializeField]
	private STATE state;
	[SerializeField]
	private MAINSTATUS status;
	/// <summary>
	/// Set by SwitchStatus and cleared by Window_In, which takes it as a signal to restart its
	/// timer for the new message.
	/// </summary>
	[SerializeField]
	private bool statusF = false;

	/// <summary>
	/// Indexed by OBJ; Init reads each entry's component into mainSpr[0] or mainLbl[0], so every
	/// slot must be assigned in the inspector.
	/// </summary>
	[SerializeField]
	private GameObject[] mainObj	= new GameObject[(int)PnlBattleCaution_Dialog.OBJ.MAX];
	[SerializeField]
	private UISprite[] mainSpr		= new UISprite[(int)PnlBattleCaution_Dialog.SPR.MAX];
	[SerializeField]
	private UILabel[] mainLbl		= new UILabel[(int)PnlBattleCaution_Dialog.LBL.MAX];

	private UIPanel pnl;
	private Coroutine cor = null;

	public void Init(UIControl uiControl_)
	{
		uiControl 		= uiControl_;
		
		SwitchState	(STATE.MAX);
		// SwitchStatus also raises statusF, so it is lowered again just below.
		SwitchStatus(MAINSTATUS.MAX);
		
		pnl			= GetComponent<UIPanel>();
		pnl.alpha	= 0;
		
		SetSwitchStatusF	(false);
		
		gameObject.SetActive(false);
		
		// label work.
		for( int i = 0; i < (int)PnlBattleCaution_Dialog.OBJ.MAX ; ++i )
		{
			// Maps each OBJ slot to the array that holds its component.
			var k = ((PnlBattleCaution_Dialog.OBJ)i);
			switch( k )
			{
			case OBJ.SPR_WINDOW:
				mainSpr[0] = mainObj[i].GetComponent<UISprite>();
				break;
			case OBJ.LBL_CAUTION:
				mainLbl[0] = mainObj[i].GetComponent<UILabel>();
				break;
			}
		}
	}

	// 状態切り替え.
	private void SwitchState(STATE state_)
	{ state = state_; }

	// ステータス切り替え.
	private void SwitchStatus(MAINSTATUS status_)
	{ status = status_; SetSwitchStatusF(true); }
	
	private void SetSwitchStatusF(bool statusF_)
	{ statusF = statusF_; }
	
	private bool GetStatusF()
	{ return statusF; }

	/// <summary>
	/// Picks the message for the current status. posEx decides how it is applied: 1 puts the label
	/// at the caller's world position wPos, 2 puts it at a local position, and 0 leaves the label
	/// as it was. For MULLIGUN_SELECT_END and MAX, posEx stays 0, so the previous text stays.
	/// </summary>
	private void UpdateObj(Vector3 wPos)
	{
		string message = string.Empty;
		int depth = 0;
		int posEx = 0;

		switch( status )
		{
		case MAINSTATUS.FIELD_GURDIAN:
			message	= "ガーディアンが存在しています。";
			posEx = 1;
			
			break;
		case MAINSTATUS.FIELD_SHADOW:
			message	= "シャドウをユニットで攻撃することはできません。";
			posEx = 1;
			break;
		case MAINSTATUS.FIELD_FIRST_TURN:
			message	= "そのユニットは行動できません。";
			posEx = 1;
			break;
		case MAINSTATUS.FIELD_ATK_00:
			message	= "そのユニットは行動できません。";
			posEx = 1;
			break;
		case MAINSTATUS.HAND_MEMORY:
			message	= "使用できるメモリーが不足しています。";
			posEx = 1;
			break;
		case MAINSTATUS.HAND_TRAP:
			message	= "トラップは設置できません。";
			posEx = 1;
			break;
		case MAINSTATUS.SOULBURST_00:
			message	= "ソウルが不足しています。";
			posEx = 1;
			break;
		case MAINSTATUS.FIELD_SELECT_PLAYER_ATK:
			message	= "プレイヤー以外には攻撃できません。";
			posEx = 1;
			break;
		case MAINSTATUS.SOULBURST_ONCE:
			message	= "ソウルバーストは使用済みです。";
			posEx = 1;
			break;
		// 対戦時（自分）.
		case MAINSTATUS.MULLIGUN_SELECT_NOW:

			// Top-left anchor relative to the panel's window size: for 1280x720 this is (-640+150,
			// 360-50) = (-490, 310).
			Vector2 s0_winSize	=  pnl.GetWindowSize();
			Vector3 s0_pos		= new Vector3( (- ( s0_winSize.x / 2 ))+150, ( s0_winSize.y / 2 )-50, 0);
			
			wPos	= s0_pos;
			depth	= 11;
			message	= "相手が手札を選択中です";
			posEx	= 2;

			break;
		case MAINSTATUS.MULLIGUN_SELECT_OK:

			Vector2 s1_winSize	=  pnl.GetWindowSize();
			Vector3 s1_pos		= new Vector3( (- ( s1_winSize.x / 2 ))+150, ( s1_winSize.y / 2 )-50, 0);
			
			wPos	= s1_pos;
			depth	= 11;
			message	= "相手が手札を選択済みです";
			posEx	= 2;

			break;
		case MAINSTATUS.MULLIGUN_SELECT_END:
			break;
		// プレイヤーデータ （エモート使用）.
		case MAINSTATUS.PLAYER_EMOTES:
			
			depth	= 0;
			message	= "エモートは1ターンに3回までしか行えません。";
			posEx	= 2;
			
			break;
		// プレイヤーデータ.
		case MAINSTATUS.PLAYER_CONNECT_NOW:
			
			// Bottom centre: for a 720-high window, y = -360+100 = -260. Depth 20 places this
			// panel above the others set here.
			Vector2 s2_winSize	=  pnl.GetWindowSize();
			Vector3 s2_pos		= new Vector3( 0 , - ( s2_winSize.y / 2 )+100, 0);
			
			wPos	= s2_pos;
			depth	= 20;
			message	= " 通信中・・・";
			posEx	= 2;
			
			break;
		// 相手思考中.
		case MAINSTATUS.ENEMY_TURN_NOW:
			
			// Top centre, y = h/2-100, used for the opponent's side. The label stays hidden for an
			// extra second, given by Window_OpenWait.
			Vector2 s3_winSize	=  pnl.GetWindowSize();
			Vector3 s3_pos		= new Vector3( 0 , ( s3_winSize.y / 2 )-100, 0);
			
			wPos	= s3_pos;
			depth	= 0;
			message	= "思考中・・・";
			posEx	= 2;
			
			break;
		// 相手データ.
		case MAINSTATUS.ENEMY_CONNECT_NOW:
			
			Vector2 s4_winSize	=  pnl.GetWindowSize();
			Vector3 s4_pos		= new Vector3( 0 , ( s4_winSize.y / 2 )-100, 0);
			
			wPos	= s4_pos;
			depth	= 0;
			message	= " 通信中・・・";
			posEx	= 2;
			
			break;
		// チュートリアル.
		case MAINSTATUS.TUTORIAL:
			message	= "チュートリアルでは行えない動作です。";
			posEx	= 2;
			
			break;
		// 操作不可（共通）.
		case MAINSTATUS.NOT_USE:
			message	= "その行動は今行えません。";
			posEx	= 1;
			
			break;
		case MAINSTATUS.ERRORNOT_USE:
			message	= "再接続中です、少々お待ちください。";
			posEx	= 1;
			
			break;
		// バトルドロップ停止について.
		case MAINSTATUS.PLAYER_DROP_NOW:
			
			Vector2 s5_winSize	=  pnl.GetWindowSize();
			Vector3 s5_pos		= new Vector3( 0 , - ( s5_winSize.y / 2 )+100, 0);
			
			wPos	= s5_pos;
			message	= "通信が不安定になっています";
			posEx	= 2;
			
			break;
		// バトルドロップ停止について.
		case MAINSTATUS.ENEMY_DROP_NOW:
			
			Vector2 s6_winSize	=  pnl.GetWindowSize();
			Vector3 s6_pos		= new Vector3( 0 , ( s6_winSize.y / 2 )-100, 0);
			
			wPos	= s6_pos;
			message	= "通信が不安定になっています";
			posEx	= 2;
			
			break;
        case MAINSTATUS.SOULBURST_IMPROPER:
            message = "現在ソウルバーストは使用できません。";
            posEx = 1;
            break;
		case MAINSTATUS.SOUL_NOT_ATTACK:
			message	= "ソウルが0で攻撃できません。";
			posEx	= 1;
			break;
		case MAINSTATUS.NOT_USE_CARD_UNIT:
			message	= "召喚することができません。";
			posEx = 1;
			break;
		case MAINSTATUS.NOT_USE_CARD_SPELL:
			message	= "スペルを使用できません。";
			posEx = 1;
			break;
		case MAINSTATUS.NOT_USE_CARD_TRAP:
			message	= "トラップを使用できません。";
			posEx = 1;
			break;
		case PnlBattleCaution_Dialog.MAINSTATUS.MAX:
			break;
		}
		
		// depth stays 0 unless a case set it, so only the mulligan and player-connect messages
		// raise the panel.
		switch( posEx )
		{
		case 0:
			break;
		case 1:
			mainLbl[0].transform.position	= wPos;
			mainLbl[0].text					= message;
			pnl.depth						= depth;

			break;
		// Cases without their own position, such as PLAYER_EMOTES and TUTORIAL, use the caller's
		// wPos here as a local position rather than a world one.
		case 2:
			mainLbl[0].transform.localPosition	= wPos;
			mainLbl[0].text						= message;
			pnl.depth							= depth;

			break;
		}
		
	}

	/// <summary>
	/// WINDOW_IN only rewrites the text and position if the status changed or the warning was not
	/// open. Changing status also restarts the running fade-in timer. Repeating the same status
	/// while the warning is open does nothing.
	/// </summary>
	public void SwitchCor( STATE state_, MAINSTATUS status_, Vector3 wPos )
	{
		// A state equal to the current one is ignored, so repeated calls do not stack coroutines.
		switch( state_ )
		{
		case STATE.WINDOW_IN:

			// Runs before the state check below, so even the first open has its text in place
			// before the fade begins.
			if( status != status_ || state != state_ )
			{
				SwitchStatus(status_);
				UpdateObj(wPos);
			}
			if( state != state_ )
			{
				SwitchState	(state_);
				gameObject.SetActive(true);
				cor = StartCoroutine(Window_In());
			}
			break;

		case STATE.WINDOW_OUT:
			
			// status is left unchanged, so a later WINDOW_IN with the same status still refreshes,
			// because state then differs.
			if( state != state_ )
			{
				SwitchState	(state_);
				gameObject.SetActive(true);
				cor = StartCoroutine(Window_Out());
			}
			break;
		}
	}

	//---------------------------------------------------
	// 実体.

	private IEnumerator Window_In()
	{
		// The timing uses unscaled real time, so the fade runs the same when the game's time scale
		// changes.
		float startTime = Time.realtimeSinceStartup;
		float rate = 0;
		float actionLimit = 0.2f;
		float maxLimit = 0.7f;

		//----- WHILE START -----

		while(true)
		{
			if( GetStatusF() )
			{
				startTime = Time.realtimeSinceStartup;
				SetSwitchStatusF(false);
			}
			float nowTime =Time.realtimeSinceStartup - startTime;
			// Subtracts the open delay: for ENEMY_CONNECT_NOW, 3.1 s after the start gives 0.1 s
			// of fade.
			nowTime = Mathf.Max( 0, ( nowTime - Window_OpenWait())); 

			// 画像操作.
			rate		= Mathf.Min( 1, nowTime / actionLimit );
			// The half sine goes 0 → 1 → 0 while rate goes 0 → 1, so the label's height bulges to
			// 1.4 at rate 0.5 (0.1 s) and settles at 1.
			float deg	= 180 * rate;
			float sinRate = Mathf.Sin( deg * Mathf.Deg2Rad );
			
			pnl.alpha = rate;
			
			// x and z stay 1; only y is animated, with a base of 1 from Vector3.up.
			Vector3 cautionBase = new Vector3( 1, 0, 1);
			Vector3 cautionChange	= Vector3.up + Vector3.up*sinRate *0.4f;
			mainLbl[0].transform.localScale = cautionBase + cautionChange;


			// 時間経過で閉じる処理.
			rate		= Mathf.Min( 1, nowTime / maxLimit );
			// STATEが閉じたときはコルーチンを終了.
			if( state == STATE.WINDOW_OUT )
			{
				cor = null;
				break;
			}

			// Transient warnings close themselves once 0.7 s of visible time has passed. SwitchCor
			// then sets WINDOW_OUT, and the check above ends this loop on the next frame.
			switch( status )
			{
				// ガーディアン存在.
			case PnlBattleCaution_Dialog.MAINSTATUS.FIELD_GURDIAN:
			case PnlBattleCaution_Dialog.MAINSTATUS.FIELD_SHADOW:
			case PnlBattleCaution_Dialog.MAINSTATUS.FIELD_FIRST_TURN:
			case PnlBattleCaution_Dialog.MAINSTATUS.FIELD_ATK_00:
			case PnlBattleCaution_Dialog.MAINSTATUS.FIELD_SELECT_PLAYER_ATK:
			case PnlBattleCaution_Dialog.MAINSTATUS.HAND_MEMORY:
			case PnlBattleCaution_Dialog.MAINSTATUS.HAND_TRAP:
			case PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_00:
			case PnlBattleCaution_Dialog.MAINSTATUS.SOULBURST_ONCE:
			case PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_EMOTES:
			case PnlBattleCaution_Dialog.MAINSTATUS.TUTORIAL:
			case PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE:
			case MAINSTATUS.ERRORNOT_USE:
			case MAINSTATUS.SOULBURST_IMPROPER:
			case PnlBattleCaution_Dialog.MAINSTATUS.SOUL_NOT_ATTACK:
			case PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_UNIT:
			case PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_SPELL:
			case PnlBattleCaution_Dialog.MAINSTATUS.NOT_USE_CARD_TRAP:

				if( rate >= 1 )
				{ SwitchCor(STATE.WINDOW_OUT, MAINSTATUS.MAX, Vector3.zero); }
				break;
			}
			yield return null;
		}
		
		//----- WHILE END -----		
		
		if( state == STATE.WINDOW_IN ){ cor = null; }
		yield break;
	}
	
	private IEnumerator Window_Out()
	{
		float startTime = Time.realtimeSinceStartup;
		float rate = 0;
		float actionLimit = 0.2f;

		//----- WHILE START -----

		while(true)
		{
			float nowTime = Time.realtimeSinceStartup - startTime;

			// 画像操作.
			rate		= Mathf.Min( 1, nowTime / actionLimit );
			// Min keeps the fade from brightening a panel that was only partly faded in: starting
			// from alpha 0.3, nothing changes until 1-rate falls below 0.3.
			pnl.alpha 	= Mathf.Min( pnl.alpha, (1-rate ) );

			// STATEが変化した場合途中でもコルーチンを終了.
			if( state == STATE.WINDOW_IN )
			{ break; }

			// 完全に透明になったらメインのオブジェクトを非表示.
			if( rate >= 1 )
			{
				// Reached after 0.2 s. A reopen before then breaks out above and leaves the object
				// active.
				gameObject.SetActive(false);
				break;
			}
			yield return null;
		}
		//----- WHILE END -----
		
						
		cor = null;
		yield break;
	}


	/// <summary>
	/// Seconds the fade-in waits before starting: 3 for either connect message, 1 for
	/// ENEMY_TURN_NOW, 0 otherwise.
	/// </summary>
	private float Window_OpenWait()
	{
		float pase = 0f;

		switch(status)
		{
		case PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_CONNECT_NOW:
		case PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_CONNECT_NOW:

			pase = 3f;
			
			break;
		case PnlBattleCaution_Dialog.MAINSTATUS.ENEMY_TURN_NOW :

			pase = 1f;

			break;
		default:
			
			pase = 0f;
			
			break;
		}
		
		return pase;
	}
}
