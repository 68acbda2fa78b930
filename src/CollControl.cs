/*
 * Owns the single collision object used for battle pointer input and handles taps on the
 * background. Awake publishes this component through the static self; Init then copies the
 * serialized CollBase under the bottom 2D layer and initialises it with that layer's camera, after
 * which the getters and SetCollBaseType act on the copy. The type set here decides whether
 * CollBase processes input. OnClick_BG combines the game type from ConnectControl with the current
 * collision type and tutorial or mulligan state to decide whether to switch the UI to
 * HANDCARD_OUT.
 */
using UnityEngine;

public class CollControl : MonoBehaviour {

	public static CollControl self;

	public enum CHECKRESET{
		WAIT,
		ON,
		OFF,
		MAX,
	}

	/// <summary>
	/// Phase of a press as passed from CollBase.UpdateCor to UpdatePos: DOWN on the press frame,
	/// HOLD while held, UP on release.
	/// </summary>
	public enum PUSHTYPE{
		DOWN,
		HOLD,
		UP,
	}

	/// <summary>
	/// BASE through BASE_SELECT_CARD are the types for which CollBase handles input. Values are
	/// numbered in order and Unity stores serialized enums by number, so inserting a value shifts
	/// every later value and changes what saved inspector fields resolve to.
	/// </summary>
	public enum COLLTYPE{
		HAND_PLAYER,
		HAND_ENEMY,
		UNIT_PLAYER,
		UNIT_ENEMY,
		USER_PLAYER,
		USER_ENEMY,
		FILELD_PLAYER,
		TRAP_PLAYER,
		EMOTES_PARTS,
		LOG_PARTS,
		DECK_FRAME_PLAYER,
		DECK_FRAME_ENEMY,
		BG,
		BASE,
		BASE_MULLIGUN,
		BASE_CHOICE,
		BASE_HAND_UNIT_PLAYER,
		BASE_HAND_UNIT_PLAYER_SKILL,
		BASE_HAND_SPELL_PLAYER,
		BASE_HAND_SPELL_PLAYER_SELECT,
		BASE_HAND_TRAP_PLAYER,
		BASE_HAND_VIRUS_PLAYER,
		BASE_FIELD_UNIT_PLAYER,
		BASE_FIELD_UNIT_ABILITY,
		BASE_EMOTES,
		BASE_SELECT_CARD,
		BASE_MAX,

		USER_ENEMY_GURDIAN_FRIEND,
		UNIT_ENEMY_GURDIAN_FRIEND,
		UNIT_ENEMY_HIDDON,
		UNIT_ENEMY_SPELL_SKILL,
		UNIT_ENEMY_GURDIAN_FRIEND_SPELL_SKILL,
		UNIT_ENEMY_HIDDON_SPELL_SKILL,

		MAX,
	}

	public enum OBJTYPE{
		START,
		HOLD,
		RELEASE,
		MAX,
	}

	public enum COLLEVENT{
		ENTER,
		EXIT,
		MAX,
	}

	/// <summary>
	/// Set by Init and handed out by GetUiControl.
	/// </summary>
	[SerializeField]private UIControl uiCotrol;

	/// <summary>
	/// In the inspector this is the template; after Init it refers to the instantiated copy, which
	/// is the object every getter returns.
	/// </summary>
	[SerializeField] private CollBase collBase = null;
	[SerializeField] private COLLTYPE type_ = COLLTYPE.BASE;

	void Awake(){
		// OnClick_BG reads the collision type through this static reference; with more than one
		// instance, the last to wake wins.
		self = GetComponent<CollControl>();
	}
	
	void Update(){
	}

	private void Destroy(){
		self = null;
	}

	/// <summary>
	/// Must run after Awake; until it does, the getters and SetCollBaseType act on the template
	/// rather than on a live object.
	/// </summary>
	public void Init(UIControl uiControl_){
		uiCotrol = uiControl_;

		// NGUITools.AddChild instantiates a copy as a child of the bottom layer, and the field is
		// then pointed at that copy.
		GameObject avater = NGUITools.AddChild(uiCotrol.GetLayer2D(UIControl.LAYER.BOTTOM).gameObject, collBase.gameObject);
		collBase = avater.GetComponent<CollBase>();
		// The bottom layer's camera and transform are what CollBase.GetPos uses to turn mouse
		// positions into world points.
		collBase.Init(GetComponent<CollControl>(), uiCotrol.GetCamera2D(UIControl.LAYER.BOTTOM), uiCotrol.GetLayer2D(UIControl.LAYER.BOTTOM));
	}

	public void SetCollBaseType(COLLTYPE collType_){
		
		// Logged before the change so the line shows the old and the new type.
		TCGCommon.BattleDebugLog(" <color=green> COLLCONTROL::BeforeCollBase::" + GetCollBaseType().ToString() + "::AfterCollBase::" + collType_.ToString() + "</color>");

		collBase.SetCollType(collType_);
		// Read back from the CollBase so the mirror matches what it now holds.
		type_ = collBase.GetCollType();
	}

	public CollBase GetCollBase(){
		return collBase;
	}

	public GameObject GetCollBaseObj(){
		return collBase.gameObject;
	}

	public COLLTYPE GetCollBaseType(){
		return collBase.GetCollType();
	}

	public UIControl GetUiControl(){
		return uiCotrol;
	}

	public void OnClick_BG(){

		COLLTYPE checkCollBase = self.GetCollBaseType();

		TCGCommon.GAMETYPE GameType = ConnectControl.self.GetGameType(false);

		PnlCenterUI pnlCenterUI;

		switch(GameType){
		case TCGCommon.GAMETYPE.TUTORIAL_01:

			// In the first tutorial only the BASE type reacts, and only when ConnectControl
			// reports the mulligan step flag.
			switch (checkCollBase) {
			case COLLTYPE.BASE:
				// 1戦目
				// コストカード退場 
				if(ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_01_PLAYER_05_MULIIGIN, true)){
					uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
				}
				break;
			}
			break;
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:

			switch (checkCollBase) {
			case COLLTYPE.BASE:
				
				// コストカード退場 
				if(ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAl_02_PLAYER_07_DRAW, true)){
					uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
				}

				if(ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_02_PLAYER_27_DRAW, true)){
					uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
				}

				break;
			}

			// Runs for any collision type, after the switch above. The || chain stops at the first
			// flag that reports true, and a match only writes a log line.
			if(ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_01, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_02, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_03, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_04, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_05_2, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_06_2, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_07, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_08, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_09, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_10, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_11, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_12, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_13, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_14, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_15_2, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_16_2, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_17_2, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_18, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_04_TEXT_19, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_01, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_02, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_03, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_04, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_05, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_06, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_07, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_08, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_01, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_09, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_10, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_11, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_12, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_13, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_14, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_15, true)
				|| ConnectControl.self.GetTutorialF(TCGCommon.TUTORIAL_STATE.TUTORIAL_05_TEXT_16, true)){

				Debug.Log("########## NEXT TEXT");

			}

			break;
		default:
			switch (checkCollBase){
			case COLLTYPE.BASE:
				
				// モリ中なら退場
				pnlCenterUI = uiCotrol.GetPnlCenterUI();
				// A missing center panel leaves the tap without effect; otherwise the hand is sent
				// out only while GetMulligun reports the PLAYER_OUT window.
				if (pnlCenterUI != null && pnlCenterUI.GetMulligun(PnlMulligun.WINDOW.PLAYER_OUT))
				{
					uiCotrol.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
				}
				break;
			}
			
			break;
		}

	}
}
