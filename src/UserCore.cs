/*
 * Controls the frame drawn around a user's core in the battle UI, and selects that core as a
 * target. Init must run first: it stores the UIControl and PnlBottomUI references and the sibling
 * CollBase, which the handlers and SetFrameTex all use. Trigger enter and exit read the CollBase
 * type of the touching object, then report this core to UIControl as selected or removed and
 * repaint the frame. Press and release branch on the shared CollControl base type to open or close
 * emotes, or to confirm a skill, spell or ability target. SetFrameTex picks a frame state from
 * game type, phase and drag type, then swaps the mask material or hides the mask.
 */
using UnityEngine;

public class UserCore : MonoBehaviour
{
	private UIControl uiControl;
	private PnlBottomUI bottomUI;
	private CollBase collBase;
	/// <summary>
	/// Set to false at the end of each release.
	/// </summary>
	bool isPush;

	/// <summary>
	/// The mask widget whose material and active state SetFrameTex controls.
	/// </summary>
	[SerializeField]UITexture texCoreMask;

	void Start()
	{
	}

	void Update()
	{
		// The draw call can be null. When it is, this frame skips the shader update. When it is
		// not, _Flip follows the bottom panel's frame rate value for index 1.
		if(texCoreMask.drawCall != null)
		{
			texCoreMask.drawCall.dynamicMaterial.SetFloat("_Flip", bottomUI.GetFrameRate(1));
		}
	}

	/// <summary>
	/// Must run before the mask gets a draw call, because Update reads bottomUI. The closing
	/// SetFrameTex call uses the default SELECT_PLAYER_OK state.
	/// </summary>
	public void Init( UIControl uiControl_, PnlBottomUI bottomUI_ )
	{
		uiControl = uiControl_;
		bottomUI = bottomUI_;
		collBase = GetComponent<CollBase>();
		SetFrameTex();
	}

	void SetIsPush( bool isPush_ )
	{
		isPush = isPush_;
	}

	bool GetIsPush()
	{
		return isPush;
	}

	/// <summary>
	/// The type stored here tells the core handlers whether this is the player's core, the enemy's
	/// core, or a guardian-protected enemy core.
	/// </summary>
	public void SetCollType( CollControl.COLLTYPE type_ )
	{
		collBase.SetCollType(type_);
	}

	CollControl.COLLTYPE GetCollType()
	{
		return collBase.GetCollType();
	}

	/// <summary>
	/// In tutorial game types, a contact counts only once TutorialSelectOK allows it; otherwise it
	/// is dropped.
	/// </summary>
	void OnTriggerEnter( Collider col_ )
	{
		switch(ConnectControl.self.GetGameType())
		{
		case TCGCommon.GAMETYPE.TUTORIAL_01:
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:
			OnTrrigerEnter_Tutorial( col_ );
			break;
		default:
			OnTrrigerEnter_Normal( col_ );
			break;
		}
	}

	/// <summary>
	/// The other collider's CollBase type names the kind of object being dragged. Objects without a
	/// CollBase, and any other types, are ignored.
	/// </summary>
	void OnTrrigerEnter_Normal( Collider col_ )
	{
		CollBase collBase = col_.gameObject.GetComponent<CollBase>();
		if( collBase != null )
		{
			switch(collBase.GetCollType())
			{
			case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
				OnEnter_BASE_FIELD_UNIT_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
				OnEnter_BASE_HAND_UNIT_PLAYER_SKILL();
				break;
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
				OnEnter_BASE_HAND_SPELL_PLAYER_SELECT();
				break;
			}
		}
	}

	void OnTrrigerEnter_Tutorial( Collider col_ )
	{
		if( ConnectControl.self.TutorialSelectOK() )
		{
			OnTrrigerEnter_Normal( col_ );
		}
	}

	/// <summary>
	/// The enemy core is always selected and set to the NOW frame. The player's own core is
	/// selected only while isAbility is set, and the UI then switches to HANDCARD_OUT. A
	/// guardian-protected enemy shows a caution dialog and is not selected.
	/// </summary>
	void OnEnter_BASE_FIELD_UNIT_PLAYER()
	{
		CollControl.COLLTYPE userType = GetCollType();
		switch(userType)
		{
		case CollControl.COLLTYPE.USER_ENEMY:
			uiControl.SetSelectObj( gameObject.GetComponent<CollBase>() );
			SetFrameTex( PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW );
			break;
		case CollControl.COLLTYPE.USER_PLAYER:
			if( uiControl.isAbility )
			{
				uiControl.SwitchUI(UIControl.UI_STATE.HANDCARD_OUT);
				uiControl.SetSelectObj( gameObject.GetComponent<CollBase>() );
				SetFrameTex( PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW );
			}
			break;
		case CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND:
			uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.FIELD_GURDIAN);
			break;
		}
	}

	/// <summary>
	/// Selects this core only when UIControl accepts it as a skill target. The frame is left
	/// unchanged.
	/// </summary>
	void OnEnter_BASE_HAND_UNIT_PLAYER_SKILL()
	{
		CollControl.COLLTYPE userType = GetCollType();
		CollBase collBase_ = gameObject.GetComponent<CollBase>();

		if( uiControl.GetSkillSelect( collBase_ ) )
		{
			uiControl.SetSelectObj( collBase_ );
		}
	}

	/// <summary>
	/// Spell targeting uses the same acceptance check as skills.
	/// </summary>
	void OnEnter_BASE_HAND_SPELL_PLAYER_SELECT()
	{
		CollControl.COLLTYPE userType = GetCollType();
		CollBase collBase_ = gameObject.GetComponent<CollBase>();

		if( uiControl.GetSkillSelect( collBase_ ) )
		{
			uiControl.SetSelectObj( collBase_ );
		}
	}

	/// <summary>
	/// Unlike enter, exit does not check the tutorial gate, so a removal can reach UIControl for an
	/// object that was never selected.
	/// </summary>
	void OnTriggerExit( Collider col_ )
	{
		CollBase collBase = col_.gameObject.GetComponent<CollBase>();

		if( collBase != null )
		{
			switch(collBase.GetCollType())
			{
			case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
				OnExit_BASE_FIELD_UNIT_PLAYER();
				break;
			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
				OnExit_BASE_HAND_UNIT_PLAYER_SKILL();
				break;
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
				OnExit_BASE_HAND_SPELL_PLAYER_SELECT();
				break;
			}
		}
	}

	/// <summary>
	/// Mirrors the enter handler and sets the frame back to USER_OK. The guardian case selected
	/// nothing, so it has nothing to undo.
	/// </summary>
	void OnExit_BASE_FIELD_UNIT_PLAYER()
	{
		CollControl.COLLTYPE userType = GetCollType();
		switch(userType)
		{
		case CollControl.COLLTYPE.USER_PLAYER:
			if( uiControl.isAbility )
			{
				uiControl.SetRemoveObj( gameObject.GetComponent<CollBase>() );
				SetFrameTex( PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK );
			}
			break;
		case CollControl.COLLTYPE.USER_ENEMY:
			uiControl.SetRemoveObj( gameObject.GetComponent<CollBase>() );
			SetFrameTex( PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK );
			break;
		}
	}

	void OnExit_BASE_HAND_UNIT_PLAYER_SKILL()
	{
		CollControl.COLLTYPE userType = GetCollType();
		CollBase collBase_ = gameObject.GetComponent<CollBase>();

		uiControl.SetRemoveObj( collBase_ );
	}

	void OnExit_BASE_HAND_SPELL_PLAYER_SELECT()
	{
		CollControl.COLLTYPE userType = GetCollType();
		CollBase collBase_ = gameObject.GetComponent<CollBase>();

		uiControl.SetRemoveObj( collBase_ );
	}

	void OnPress( bool isDown )
	{
		if( isDown )
		{
			OnPressEvent();
		}
		else
		{
			OnReleaseEvent();
		}
	}

	/// <summary>
	/// Emotes can open only while the shared base type is BASE and this is the player's own core.
	/// For example, in MULLIGUN nothing happens, and a tutorial phase shows the tutorial caution
	/// instead. An open player hand also blocks emotes. When the emote count check passes, the base
	/// type becomes BASE_EMOTES, which release uses to close them.
	/// </summary>
	void OnPressEvent()
	{
		CollControl.COLLTYPE type = CollControl.self.GetCollBaseType();
		switch(type)
		{
		case CollControl.COLLTYPE.BASE:
			CollControl.COLLTYPE userType = GetCollType();
			switch(userType)
			{
			case CollControl.COLLTYPE.USER_PLAYER:
				bool isEmotes = true;
				switch(uiControl.GetNowPhase())
				{
				case TCGCommon.PHASE.BEGIN:
				case TCGCommon.PHASE.MULLIGUN:
					isEmotes = false;
					break;
				case TCGCommon.PHASE.TUTORIAL_01:
				case TCGCommon.PHASE.TUTORIAL_02:
				case TCGCommon.PHASE.TUTORIAL_03:
				case TCGCommon.PHASE.TUTORIAL_04:
				case TCGCommon.PHASE.TUTORIAL_05:
					isEmotes = false;
					uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.TUTORIAL);
					break;
				}

				if( uiControl.GetUI_F(UIControl.UI_F.HAND, ConnectControl.STATUS.PLAYER) )
				{
					isEmotes = false;
				}

				if( isEmotes )
				{
					if( ConnectControl.self.GetEmotesCountF() )
					{
						CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE_EMOTES);
						uiControl.SwitchUI(UIControl.UI_STATE.EMOTES_IN);		// エモーション　表示切替
					}
					else
					{
						uiControl.SetCautionDialog(PnlBattleCaution_Dialog.STATE.WINDOW_IN, PnlBattleCaution_Dialog.MAINSTATUS.PLAYER_EMOTES);
					}
				}
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Dispatches on the shared base type that the current drag or press set. The BASE_EMOTES
	/// branch undoes OnPressEvent by restoring BASE and hiding the emotes.
	/// </summary>
	void OnReleaseEvent()
	{
		CollControl.COLLTYPE type = CollControl.self.GetCollBaseType();
		bool isDrop = true;
		switch(type)
		{
		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
			isDrop = OnRelease_BASE_HAND_UNIT_PLAYER_SKILL();
			break;
		case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
			isDrop = OnRelease_BASE_HAND_SPELL_PLAYER_SELECT();
			break;
		case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
			isDrop = OnRelease_BASE_FIELD_UNIT_ABILITY();
			break;
		case CollControl.COLLTYPE.BASE_EMOTES:
			CollControl.self.SetCollBaseType(CollControl.COLLTYPE.BASE);
			uiControl.SwitchUI(UIControl.UI_STATE.EMOTES_OUT);			// エモーション　非表示切替
			break;
		}

		SetIsPush( false );
	}

	/// <summary>
	/// Opens CONNECT_WAIT only when this core is a valid skill target and also the last selected
	/// object. Releasing over a core that was not the final selection does nothing.
	/// </summary>
	bool OnRelease_BASE_HAND_UNIT_PLAYER_SKILL()
	{
		bool isDrop = true;
		CollBase collBase_ = GetComponent<CollBase>();
		CollBase select = uiControl.GetSelectLast();
		if( uiControl.GetSkillSelect( collBase_ ) && this.gameObject.Equals( select.gameObject ) )
		{
			bottomUI.SetSelect( PnlSelect.WINDOW.CONNECT_WAIT );
		}
		return isDrop;
	}

	bool OnRelease_BASE_HAND_SPELL_PLAYER_SELECT()
	{
		bool isDrop = true;
		CollBase collBase_ = GetComponent<CollBase>();
		CollBase select = uiControl.GetSelectLast();
		if(  uiControl.GetSkillSelect( collBase_ ) && this.gameObject.Equals( select.gameObject ) )
		{
			bottomUI.SetSelect( PnlSelect.WINDOW.CONNECT_WAIT );
		}
		return isDrop;
	}

	/// <summary>
	/// Unlike the skill and spell paths, the ability path does not compare against the last
	/// selection. It selects this core itself before opening CONNECT_WAIT.
	/// </summary>
	bool OnRelease_BASE_FIELD_UNIT_ABILITY()
	{
		bool isDrop = true;
		CollBase collBase_ = GetComponent<CollBase>();
		CollBase select = uiControl.GetSelectLast();
		CollControl.COLLTYPE userType = GetCollType();
		if(  uiControl.GetAbilitySelect( collBase_ ) )
		{
			uiControl.SetSelectObj( collBase_ );
			bottomUI.SetSelect( PnlSelect.WINDOW.CONNECT_WAIT );
		}
		return isDrop;
	}

	/// <summary>
	/// Returns true only for USER on a core typed USER_PLAYER. Every other case returns false.
	/// </summary>
	bool GetIsDrop( CHECK_SELECT selectState_ )
	{
		bool isFlag = false;
		switch(selectState_)
		{
		case CHECK_SELECT.USER:
			if(GetCollType() == CollControl.COLLTYPE.USER_PLAYER)
			{
				isFlag = true;
			}
			else
			{
				isFlag = false;
			}
			break;
		}
		return isFlag;
	}

	/// <summary>
	/// Returns MAX, which makes SetFrameTex hide the mask, unless the current drag type makes this
	/// core a possible target. For example, with BASE_FIELD_UNIT_PLAYER and isAbility false, tex_
	/// is kept only if GetAttackSelect accepts this core.
	/// </summary>
	PnlBottomUI.TEX_STATE MAIN_FRAME( PnlBottomUI.TEX_STATE tex_, bool user_ )
	{
		CollControl.COLLTYPE type = CollControl.self.GetCollBaseType();
		switch(type)
		{
		case CollControl.COLLTYPE.BASE:
		case CollControl.COLLTYPE.BASE_CHOICE:
		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
		case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
		case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
		case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
			tex_ = PnlBottomUI.TEX_STATE.MAX;
			break;
		case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
			CollBase collBase_ = gameObject.GetComponent<CollBase>();
			if( uiControl.isAbility )
			{
			}
			else if( !uiControl.GetAttackSelect( collBase_ ) )
			{
				tex_ = PnlBottomUI.TEX_STATE.MAX;
			}
			break;
		case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
			CollBase collBase_select_ = gameObject.GetComponent<CollBase>();
			if( !uiControl.GetSkillSelect( collBase_select_ ) )
			{
				tex_ = PnlBottomUI.TEX_STATE.MAX;
			}
			break;
		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
			CollBase collBase_skill_ = gameObject.GetComponent<CollBase>();
			if( !uiControl.GetSkillSelect( collBase_skill_ ) )
			{
				tex_ = PnlBottomUI.TEX_STATE.MAX;
			}
			break;
		default:
			tex_ = PnlBottomUI.TEX_STATE.MAX;
			break;
		}
		return tex_;
	}

	/// <summary>
	/// First sets the state from game type and phase. A tutorial game passes through MAIN_FRAME
	/// only after TutorialSelectOK. Other game types pass through it only in the MAIN phase.
	/// Example: Init during MAIN with base type BASE gives MAX, so the mask is hidden.
	/// </summary>
	public void SetFrameTex( PnlBottomUI.TEX_STATE tex_ = PnlBottomUI.TEX_STATE.SELECT_PLAYER_OK )
	{
		bool isDrop = GetIsDrop(CHECK_SELECT.USER) ? true : false;
		switch(ConnectControl.self.GetGameType())
		{
		case TCGCommon.GAMETYPE.TUTORIAL_01:
		case TCGCommon.GAMETYPE.TUTORIAL_02:
		case TCGCommon.GAMETYPE.TUTORIAL_03:
		case TCGCommon.GAMETYPE.TUTORIAL_04:
		case TCGCommon.GAMETYPE.TUTORIAL_05:
			if( ConnectControl.self.TutorialSelectOK() )
			{
				tex_ = MAIN_FRAME( tex_, isDrop );
			}
			else
			{
				tex_ = PnlBottomUI.TEX_STATE.MAX;
			}
			break;
		default:
			switch(uiControl.GetNowPhase())
			{
			case TCGCommon.PHASE.TUTORIAL_01:
			case TCGCommon.PHASE.TUTORIAL_02:
			case TCGCommon.PHASE.TUTORIAL_03:
			case TCGCommon.PHASE.TUTORIAL_04:
			case TCGCommon.PHASE.TUTORIAL_05:
				tex_ = PnlBottomUI.TEX_STATE.MAX;
				break;
			case TCGCommon.PHASE.MAIN:
				tex_ = MAIN_FRAME( tex_, isDrop );
				break;
			default:
				tex_ = PnlBottomUI.TEX_STATE.MAX;
				break;
			}
			break;
		}

		// The mask is switched on before the state check, and the default branch turns it off
		// again. Any state other than the four below hides it, including MAX and the default
		// SELECT_PLAYER_OK.
		texCoreMask.gameObject.SetActive(true);
		switch(tex_)
		{
		case PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW:
			tex_ = isDrop ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW : PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW;
			texCoreMask.material = bottomUI.GetFrameMat(tex_, TCGCommon.COUNTRY.MAX);
			break;
		case PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK:
			tex_ = isDrop ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK : PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK;
			texCoreMask.material = bottomUI.GetFrameMat(tex_, TCGCommon.COUNTRY.MAX);
			break;
		case PnlBottomUI.TEX_STATE.SELECT_ENEMY_USER_NOW:
			// The enemy NOW and OK states are drawn with the player-side NOW and OK materials. The
			// country argument is COUNTRY.MAX in every branch.
			tex_ = isDrop ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW : PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_NOW;
			texCoreMask.material = bottomUI.GetFrameMat(tex_, TCGCommon.COUNTRY.MAX);
			break;
		case PnlBottomUI.TEX_STATE.SELECT_ENEMY_USER_OK:
			tex_ = isDrop ? PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK : PnlBottomUI.TEX_STATE.SELECT_PLAYER_USER_OK;
			texCoreMask.material = bottomUI.GetFrameMat(tex_, TCGCommon.COUNTRY.MAX);
			break;
		default:
			texCoreMask.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// GetIsDrop acts only on USER. Any other value gives false.
	/// </summary>
	public enum CHECK_SELECT
	{
		USER,

		MAX,
	}
}
