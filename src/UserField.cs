/*
 * Lets the player's field zone react to hand cards dragged onto and off it, and to presses on it,
 * by passing selections and UI switches to UIControl. Init must run first, since every handler
 * reads the stored UIControl and this object's own CollBase. Trigger events pick a tutorial or
 * normal path from UIControl's current phase. In a tutorial phase the normal path runs only when
 * ConnectControl approves the step. The normal path acts only when this zone's type is
 * FILELD_PLAYER: entering registers the zone as the selection target and leaving removes it. Press
 * and release instead branch on ConnectControl's game type and CollControl's global base type.
 */
using UnityEngine;


public class UserField : MonoBehaviour {

	private UIControl		uiControl;		//	生成しておいたUIControlを登録

	private PnlBottomUI		pnlBottomUI;

	/// <summary>
	/// This object's own CollBase, fetched once in Init. Its type decides whether any enter or exit
	/// handler acts, because each one checks it against FILELD_PLAYER.
	/// </summary>
	private CollBase		collBase;
	/// <summary>
	/// Read and written only through the private SetIsPush and GetIsPush accessors below.
	/// </summary>
	private bool isPush;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 初期化をここで一通り
	/// </summary>
	/// <param name="uiControl_">Ui control.</param>
	public void Init( UIControl uiControl_, PnlBottomUI bottomUI_ ) {

		uiControl = uiControl_;
		pnlBottomUI = bottomUI_;

		// Taken from the same GameObject, so a CollBase component must sit beside this one or
		// later calls to SetCollType and GetCollType will fail.
		collBase = GetComponent<CollBase>();
	}

	private void SetIsPush( bool isPush_ ) {
		isPush = isPush_;
	}

	private bool GetIsPush() {
		return isPush;
	}

	/// <summary>
	/// Changing the type changes trigger behaviour: only FILELD_PLAYER makes the enter and exit
	/// handlers register or remove this zone.
	/// </summary>
	public void SetCollType( CollControl.COLLTYPE type_ ) {
		collBase.SetCollType( type_ );
	}

	private CollControl.COLLTYPE GetCollType() {
		return collBase.GetCollType();
	}

	/// <summary>
	/// 触れっぱなしの場合の処理を子Objから
	/// </summary>
	/// <param name="col_">Col.</param>
	private void OnTriggerEnter( Collider col_ ) {


		// The phase comes from UIControl, while OnPress branches on ConnectControl's game type, so
		// the two paths can disagree about whether a tutorial is running.
		TCGCommon.PHASE state = uiControl.GetNowPhase();
		switch( state ) {
		case TCGCommon.PHASE.TUTORIAL_01:
		case TCGCommon.PHASE.TUTORIAL_02:
		case TCGCommon.PHASE.TUTORIAL_03:
		case TCGCommon.PHASE.TUTORIAL_04:
		case TCGCommon.PHASE.TUTORIAL_05:
			OnTriggerEnter_Tutorial( col_ );
			break;

		default:
			OnTriggerEnter_Normal( col_ );
			break;
		}

	}

	/// <summary>
	/// チュートリアル用のエンターイベント
	/// </summary>
	/// <param name="col_">Col.</param>
	private void OnTriggerEnter_Tutorial( Collider col_ ) {

		// When ConnectControl rejects the selection for the current tutorial step, the contact is
		// ignored, with no selection and no UI change.
		if( ConnectControl.self.TutorialSelectOK(
			TCGCommon.TUTORIAL_STATE.MAX,
			0,
			false,
			false,
			true ) ) {

			OnTriggerEnter_Normal( col_ );
		}
	}

	/// <summary>
	/// ノーマル用のエンターイベント
	/// </summary>
	/// <param name="col_">Col.</param>
	private void OnTriggerEnter_Normal( Collider col_ ) {

		// Colliders without a CollBase are ignored, as is any type other than the four player
		// hand-card types.
		CollBase clBase = col_.gameObject.GetComponent<CollBase>();
	
		if( clBase != null ) {

			switch( clBase.GetCollType() ) {

			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
				OnEnter_BASE_HAND_UNIT_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
				OnEnter_BASE_HAND_TRAP_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
				OnEnter_BASE_HAND_VIRUS_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
				OnEnter_BASE_HAND_SPELL_PLAYER();
				break;

			}
		}
	}

	private void OnEnter_BASE_HAND_UNIT_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:

			bool isBoost = false;
			bool isUnit = false;

			// Checks whether the drag began on a unit hand card whose drop check reports the boost
			// slot.
			CollBase clBaseBef = uiControl.GetSelectStart();

			if( clBaseBef != null ) {
				CollControl.COLLTYPE collTypeBef = clBaseBef.GetCollType();

				switch( collTypeBef ) {
				case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
					BattleHandCard script = clBaseBef.GetComponent<BattleHandCard>();

					if( script != null ) {
						if( script.GetIsDrop( PnlCenterUI.CHECK_SELECT.BOOST ) ) {
							isBoost = true;
						}
					}
				
					break;
				}
			}

			// Checks whether the most recent selection is one of the player's own units.
			CollBase clBaseLast = uiControl.GetSelectLast();

			if( clBaseLast != null ) {
				CollControl.COLLTYPE chkType = clBaseLast.GetCollType();

				switch( chkType ) {
				case CollControl.COLLTYPE.UNIT_PLAYER:
					isUnit = true;
					break;
				}
			}
	
			if( isBoost && isUnit ) {
				//　ブーストを選んだあとに自分のユニットに乗せた場合は反応しない
				uiControl.SetSelectObj( gameObject.GetComponent<CollBase>(), false );

			}  else {

				// Example: a unit card dragged from the boost slot while the last selection is a
				// player unit gives isBoost and isUnit both true, so the zone is registered with
				// false and the UI stays put. Any other combination registers it with true and
				// switches to BOOST_OUT.
				uiControl.SetSelectObj( gameObject.GetComponent<CollBase>(), true );
				uiControl.SwitchUI( UIControl.UI_STATE.BOOST_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
			}
		
			break;
		}
	}

	private void OnEnter_BASE_HAND_TRAP_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			
			// Trap, spell and virus cards all get the same plain registration with true, with no
			// boost check and no UI switch.
			uiControl.SetSelectObj( gameObject.GetComponent<CollBase>(), true );
			
			break;
		}
	}

	private void OnEnter_BASE_HAND_SPELL_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			
			uiControl.SetSelectObj( gameObject.GetComponent<CollBase>(), true );
			
			break;
		}
	}

	private void OnEnter_BASE_HAND_VIRUS_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			
			uiControl.SetSelectObj( gameObject.GetComponent<CollBase>(), true );
			
			break;
		}
	}

	private void OnTriggerExit( Collider col_ ) {
		

		TCGCommon.PHASE state = uiControl.GetNowPhase();
		switch( state ) {
		case TCGCommon.PHASE.TUTORIAL_01:
		case TCGCommon.PHASE.TUTORIAL_02:
		case TCGCommon.PHASE.TUTORIAL_03:
		case TCGCommon.PHASE.TUTORIAL_04:
		case TCGCommon.PHASE.TUTORIAL_05:
			OnTriggerExit_Tutorial( col_ );
			break;

		default:
			OnTriggerExit_Normal( col_ );
			break;
		}
	}

	/// <summary>
	/// チュートリアル用のイグジットイベント
	/// </summary>
	/// <param name="col_">Col.</param>
	private void OnTriggerExit_Tutorial( Collider col_ ) {

		if( ConnectControl.self.TutorialSelectOK(
			TCGCommon.TUTORIAL_STATE.MAX,
			0L,
			false,
			false,
			true ) ) {

			OnTriggerExit_Normal( col_ );
		}
	}

	/// <summary>
	/// ノーマル用のイグジットイベント
	/// </summary>
	/// <param name="col_">Col.</param>
	private void OnTriggerExit_Normal( Collider col_ ) {

		CollBase clBase = col_.gameObject.GetComponent<CollBase>();

		if( clBase != null ) {

			switch( clBase.GetCollType() ) {

			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
				OnExit_BASE_HAND_UNIT_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
				OnExit_BASE_HAND_TRAP_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
				OnExit_BASE_HAND_SPELL_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
				OnExit_BASE_HAND_VIRUS_PLAYER();
				break;
			}
		}
	}

	private void OnExit_BASE_HAND_UNIT_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			// Each card type removes this zone the same way, passing false.
			uiControl.SetRemoveObj( GetComponent<CollBase>(), false );
			break;
		}
	}

	private void OnExit_BASE_HAND_TRAP_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			uiControl.SetRemoveObj( GetComponent<CollBase>(), false );
			break;
		}
	}
	private void OnExit_BASE_HAND_SPELL_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			uiControl.SetRemoveObj( GetComponent<CollBase>(), false );
			break;
		}
	}
	private void OnExit_BASE_HAND_VIRUS_PLAYER() {
		CollControl.COLLTYPE type = GetCollType();

		switch( type ) {
		case CollControl.COLLTYPE.FILELD_PLAYER:
			uiControl.SetRemoveObj( GetComponent<CollBase>(), false );
			break;
		}
	}

	/// <summary>
	/// isDown is true on press and false on release. In tutorial game types a release does nothing.
	/// </summary>
	private void OnPress( bool isDown ) {

		if( isDown ) {
			switch( ConnectControl.self.GetGameType(false) ) {
			case TCGCommon.GAMETYPE.TUTORIAL_01:
			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:
				OnPressEvent_Tutorial();
				break;

			default:
				OnPressEvent();
				break;
			}
		} else {
			switch( ConnectControl.self.GetGameType(false) ) {
			case TCGCommon.GAMETYPE.TUTORIAL_01:
			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:
				break;

			default:
				OnReleaseEvent();
				break;
			}
		}
	}

	private void OnPressEvent() {

		// The reaction depends on CollControl's global base type, not on this zone's own type.
		CollControl.COLLTYPE state = CollControl.self.GetCollBaseType();
	
		switch( state ) {
		case CollControl.COLLTYPE.BASE :
			uiControl.SwitchUI( UIControl.UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
			break;
		}
	}

	private void OnPressEvent_Tutorial() {

		CollControl.COLLTYPE state = CollControl.self.GetCollBaseType();

		switch( state ) {
		case CollControl.COLLTYPE.BASE :

			switch( ConnectControl.self.GetGameType(false) ) {
			case TCGCommon.GAMETYPE.TUTORIAL_01:

				// In the first tutorial, the hand opens only once the mulligan step's flag is
				// reported.
				if( ConnectControl.self.GetTutorialF(
					TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_05_MULIIGIN,
					true ) ) {
					uiControl.SwitchUI( UIControl.UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
				}
				break;

			case TCGCommon.GAMETYPE.TUTORIAL_02:
			case TCGCommon.GAMETYPE.TUTORIAL_03:
			case TCGCommon.GAMETYPE.TUTORIAL_04:
			case TCGCommon.GAMETYPE.TUTORIAL_05:

				// These three checks are separate ifs, not else-ifs, so more than one can fire in
				// a single press. The last SwitchUI call made is the one that takes effect last,
				// so SELECT_END can follow HANDCARD_OUT.
				if( ConnectControl.self.GetTutorialF(
					TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_07_DRAW,
					true ) ) {
					uiControl.SwitchUI( UIControl.UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
				}

				if( ConnectControl.self.GetTutorialF(
					TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_27_DRAW,
					true ) ) {
					uiControl.SwitchUI( UIControl.UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
				}
				if( ConnectControl.self.GetTutorialF(
					TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_18_SPELL,
					false ) ) {
					uiControl.SwitchUI( UIControl.UI_STATE.SELECT_END, ConnectControl.STATUS.MAX, null, Vector3.zero );
				}
			
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Maps each base type to the UI it closes. The skill, spell-select and ability types all end
	/// the selection, and any other type is ignored.
	/// </summary>
	private void OnReleaseEvent() {

		CollControl.COLLTYPE state = CollControl.self.GetCollBaseType();
		switch( state ) {
		case CollControl.COLLTYPE.BASE :
			uiControl.SwitchUI( UIControl.UI_STATE.HANDCARD_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
			break;
		case CollControl.COLLTYPE.BASE_CHOICE:
			uiControl.SwitchUI( UIControl.UI_STATE.CHOICE_OUT, ConnectControl.STATUS.MAX, null, Vector3.zero );
			break;

		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
		case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
		case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
			uiControl.SwitchUI( UIControl.UI_STATE.SELECT_END, ConnectControl.STATUS.MAX, null, Vector3.zero );
			break;
		}
	}


	
}
