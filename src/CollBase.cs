/*
 * Polls the left mouse button every frame and moves this object to the pointer's world position,
 * showing two tap effects while the button is down. CollControl.Init calls Init, which stores the
 * camera and layer used for positioning, creates both effects through EffectControl and starts the
 * polling coroutine, so nothing here works before it. Input is handled only while the collision
 * type, set through SetCollType, is one of the thirteen BASE types listed in UpdateCor. Between
 * presses the object rests at x = -10000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollBase : MonoBehaviour {
	
	/// <summary>
	/// Read by UpdateCor every frame, so a change made through SetCollType takes effect from the
	/// next frame on.
	/// </summary>
	[SerializeField] private CollControl.COLLTYPE type_;

	/// <summary>
	/// Whatever is assigned in the inspector is replaced in Init by freshly created effect
	/// instances.
	/// </summary>
	[SerializeField] private BattleEffectTap_Main tapEffect_Main = null;
	[SerializeField] private BattleEffectTap_Always tapEffect_Always = null;

	private CollControl collControl;

	private Camera mainCamera;
	private Transform mainLayer;

	private CollControl.PUSHTYPE pushType;
	private CollControl.CHECKRESET resetType = CollControl.CHECKRESET.WAIT;

	public void Init(CollControl coll_, Camera camera_, Transform layer_){
		TCGCommon.BattleDebugLog("------------------------------------------------------------------------------------");

		collControl = coll_;

		mainCamera = camera_;
		mainLayer = layer_;

		// Starts at (-10000, 0, 0), the same resting point UpdatePos returns to on release.
		transform.position = Vector3.left * 10000f;

		GameObject effObj_Main = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT_FLASH, Vector3.zero);

		tapEffect_Main = effObj_Main.GetComponent<BattleEffectTap_Main>();

		GameObject effObj_Always = EffectControl.self.StartClientEffect(EffectControl.EFFECT_CLIENT.TAPEFFECT_ALWAYS, Vector3.zero);

		tapEffect_Always = effObj_Always.GetComponent<BattleEffectTap_Always>();

		// Both effects stay hidden until the first press.
		tapEffect_Main.EffectOff();
		tapEffect_Always.EffectOff();

		StartCoroutine(UpdateCor());
	}

	private IEnumerator UpdateCor(){
		while(true){

			// If the type leaves this set while the button is held, the release of that press is
			// not handled here.
			switch(GetCollType()){
			case CollControl.COLLTYPE.BASE:
			case CollControl.COLLTYPE.BASE_MULLIGUN:
			case CollControl.COLLTYPE.BASE_CHOICE:
			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER:
			case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER_SKILL:
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER:
			case CollControl.COLLTYPE.BASE_HAND_SPELL_PLAYER_SELECT:
			case CollControl.COLLTYPE.BASE_HAND_TRAP_PLAYER:
			case CollControl.COLLTYPE.BASE_HAND_VIRUS_PLAYER:
			case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER:
			case CollControl.COLLTYPE.BASE_FIELD_UNIT_ABILITY:
			case CollControl.COLLTYPE.BASE_EMOTES:
			case CollControl.COLLTYPE.BASE_SELECT_CARD:

				// Down is tested first because GetMouseButton is also true on the press frame; on
				// the release frame GetMouseButton is false, so the chain reaches
				// GetMouseButtonUp.
				if(Input.GetMouseButtonDown(0)){
					UpdatePos(CollControl.PUSHTYPE.DOWN);

					tapEffect_Main.EffectOn();
					tapEffect_Always.EffectOn();

				}else if(Input.GetMouseButton(0)){
					UpdatePos(CollControl.PUSHTYPE.HOLD);
				}else if(Input.GetMouseButtonUp(0)){
					UpdatePos(CollControl.PUSHTYPE.UP);

					tapEffect_Main.EffectOff();
					tapEffect_Always.EffectOff();

				}
				break;
			}

			// Resumes on the next frame, so input is sampled once per frame.
			yield return null;
		}
	}

	private void UpdatePos(CollControl.PUSHTYPE pushType_){
		// Every phase first moves the object to the pointer; the UP case then overwrites that
		// position below.
		transform.position = GetPos(Input.mousePosition);
		pushType = pushType_;

		switch(pushType){
		case CollControl.PUSHTYPE.DOWN:
			tapEffect_Main.EffectOn();
			tapEffect_Always.EffectOn();
			// Both effects start at the press point; HOLD moves only the Always effect, so the
			// Main effect stays where the press began.
			tapEffect_Main.UpdatePos(transform.position);
			tapEffect_Always.UpdatePos(transform.position);
			break;
		case CollControl.PUSHTYPE.HOLD:
			tapEffect_Always.UpdatePos(transform.position);
			break;
		case CollControl.PUSHTYPE.UP:
			transform.position = Vector3.left * 10000f;
			tapEffect_Main.EffectOff();
			tapEffect_Always.EffectOff();
			break;
		}
	}
	
	public Vector3 GetPos(Vector3 mousePos_){
		// Screen z becomes the depth at which ScreenToWorldPoint places the point: a camera local
		// z of -700 and a layer z scale of 1 give 700 units in front of the camera.
		mousePos_ = new Vector3(mousePos_.x, mousePos_.y, mainCamera.transform.localPosition.z * -1.0f * mainLayer.transform.localScale.z);
		Vector3 objFunction = mainCamera.ScreenToWorldPoint(mousePos_);
		return objFunction;
	}
	
	private void OnTriggerEnter(Collider col_){

		switch(GetCollType()){
		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER: break;
		case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER: break;
		}
	}

	private void OnEnter_BASE_HAND_UNIT_PLAYER(GameObject col_){
		CollBase collBase = col_.GetComponent<CollBase>();
		if(collBase != null){
			switch(collBase.GetCollType()){
			case CollControl.COLLTYPE.UNIT_PLAYER:
			case CollControl.COLLTYPE.FILELD_PLAYER:
				collControl.GetUiControl().SetSelectObj(collBase, true);
				break;
			}
		}
	}

	private void OnEnter_BASE_HAND_SKILL_PLAYER(GameObject col_){
	}
	
	private void OnEnter_BASE_FIELD_UNIT_PLAYER(GameObject col_){
		CollBase collBase = col_.GetComponent<CollBase>();
		if(collBase != null){
			switch(collBase.GetCollType()){
			case CollControl.COLLTYPE.USER_ENEMY:
				break;
			case CollControl.COLLTYPE.UNIT_ENEMY:
			case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:

				col_.GetComponent<BattleFieldCard>().SetFrameTex();

				collControl.GetUiControl().SetSelectObj(collBase, true);
				break;
			}
					
		}
	}

	private void OnTriggerExit(Collider col_){

		switch(GetCollType()){
		case CollControl.COLLTYPE.BASE_HAND_UNIT_PLAYER: break;
		case CollControl.COLLTYPE.BASE_FIELD_UNIT_PLAYER: break;
		}
	}

	private void OnExit_BASE_HAND_UNIT_PLAYER(GameObject col_){
		CollBase collBase = col_.GetComponent<CollBase>();
		if(collBase != null){
			switch(collBase.GetCollType()){
			case CollControl.COLLTYPE.UNIT_PLAYER:
			case CollControl.COLLTYPE.FILELD_PLAYER:
				collControl.GetUiControl().SetRemoveObj(collBase, false);
				break;
			}
		}
	}

	private void OnExit_BASE_FIELD_UNIT_PLAYER(GameObject col_){
		CollBase collBase = col_.GetComponent<CollBase>();
		if(collBase != null){
			switch(collBase.GetCollType()){
			case CollControl.COLLTYPE.USER_ENEMY:
				break;
			case CollControl.COLLTYPE.UNIT_ENEMY:
			case CollControl.COLLTYPE.UNIT_ENEMY_SPELL_SKILL:

				col_.GetComponent<BattleFieldCard>().SetFrameTex();

				collControl.GetUiControl().SetRemoveObj(collBase, false);
				break;
			}
			
		}
	}
	
	/// <summary>
	/// Only changes what UpdateCor reacts to; the position and the effects are left as they are.
	/// </summary>
	public void SetCollType(CollControl.COLLTYPE collType_){
		type_ = collType_;
	}
	
	public CollControl.COLLTYPE GetCollType(){
		return type_;
	}
	
}
