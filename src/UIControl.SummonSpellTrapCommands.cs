/*
 * Plays the client-side presentation of battle commands (recovery, summons, steals, boosts, pon
 * and spell casts, trap sets and trap triggers) as Unity coroutines on UIControl. Most coroutines
 * read the current command from ConnectControl.self through GetCommondList(0) and GetCommondUser.
 * Each looping coroutine then walks a numbered step machine: a step starts a panel animation or an
 * effect once, guarded by initF_, and polls GetCorEnd or GetIsEvent every frame until it can move
 * on. When the battle phase reaches END, each looping coroutine jumps to its last step. Every
 * coroutine clears the shared cor field as it finishes.
 */
using System.Collections;
using UnityEngine;
public partial class UIControl : MonoBehaviour{

	//==============================
	//Coroutine(System)
	//==============================
	#region SYSTEM
	IEnumerator Recover_User(){//unitUI
		// Starts the center panel's PLAYER_RECOVER animation, then only waits for it to finish or
		// for the phase to reach END; no command data is read here.
		PnlCenterUI centerUI_ = GetPnlCenterUI ();
		centerUI_.SwitchCor (PnlCenterUI.CenterUI_CMD.PLAYER_RECOVER);
		bool initF_ = false;
		bool endF_ = false;
		// nowCount_ is the current step and oldCount_ is the step seen on the previous pass. When
		// they differ, the loop runs again at once without yielding, so a new step's first pass
		// happens in the same frame. Example: step 0 sees GetCorEnd true and sets nowCount_ to 1;
		// oldCount_ becomes 1, initF_ resets, and step 1 runs before the next yield.
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			// This check runs before the switch on every pass. Once the phase is END, the final
			// step runs on this same pass and the coroutine ends without waiting for any
			// animation.
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			// The label is default rather than case 0, so any step value other than 1 keeps
			// waiting on the center panel.
			default:
#region CENTERUI
				bool isCenterCor_ = centerUI_.GetCorEnd ();
				if (isCenterCor_) {
					nowCount_ = 1;
				}
#endregion
				break;

			case 1:
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				// Only an unchanged step yields a frame. A step change costs no frame, and initF_
				// is cleared so the new step's one-time setup runs.
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		// cor is shared by all these coroutines; setting it to null on exit marks that the command
		// presentation has finished.
		cor = null;
		yield break;
	}
	IEnumerator Recover_Unit(){
		// Same wait-only pattern as Recover_User, but driven by the bottom panel's RECOVER_UNIT
		// animation.
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		bottomUI_.SwitchCor(PnlBottomUI.BottomUI_CMD.RECOVER_UNIT);
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			default:
#region BOTTOMUI
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion
	//==============================
	//Coroutine(Summon)
	//==============================
	#region SUMMON

	IEnumerator Summon_Unit(){ //SU
		PnlTopUI pnlTopUI_ = GetPnlTopUI ();
		PnlCenterUI centerUi_ = GetPnlCenterUI ();
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		// Casts the head of the command list to SummonData. This coroutine must only run while a
		// summon command sits at index 0, because a different command type would fail the cast.
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		// The command user is taken as an int side index. Across these coroutines 0 is treated as
		// the local player and 1 as the opponent.
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				// The error path lands on step 2, which still calls UpdateFrame, so the screen is
				// refreshed even when the animations are skipped.
				nowCount_ = 2;
			}
#endregion
			switch(nowCount_){
			case 0:
#region CENTERUI
				if (!initF_) {
					BattleData.PCDATA pData_ = ConnectControl.self.GetPcData ((ConnectControl.STATUS)state_);
					if(pData_.GetLong(BattleData.PCDATA.LONG.USE_SELECT_CDID) == data_.GetCdid()){
					}
					// Step 0 plays the center panel's DUST_CARD animation and waits for it before
					// the summoned card is shown.
					centerUi_.SwitchCor (PnlCenterUI.CenterUI_CMD.DUST_CARD);
					initF_ = true;
				}
				bool isCenterUI_ = centerUi_.GetCorEnd ();
				if (isCenterUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
#region TOPUI
				if (!initF_) {
					// Marks the card as no longer in use for this side. It then attaches a fresh
					// battle record (owner taken from the command, place HAND) so the top panel's
					// entry animation renders the card from that state.
					ConnectControl.self.SetUseCardState (state_,data_.GetCdid (),false);
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (),0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					// The top panel's entry animation and the bottom panel's SUMMON_UNIT start on
					// the same pass, but only the bottom panel's end is polled before advancing.
					pnlTopUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					bottomUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SUMMON_UNIT);
					initF_ = true;
				}
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 2;
				}
#endregion
				break;

			case 2:
#region UPDATE
				UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
#endregion
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		// summonId is a field outside this coroutine. It is reset to 0 only while it still holds
		// this summon's card id, so any other id stored there is kept.
		if(data_.GetCdid() == summonId){
			summonId = 0;
		}
		cor = null;
		yield break;
	}
	IEnumerator Summon_Unit_OS(){
		// Starts the bottom SUMMON_UNIT and top entry animations before the loop, without the
		// DUST_CARD step or the use-state change of Summon_Unit. The loop then only waits for the
		// bottom panel and refreshes with UpdateFrame.
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		PnlTopUI pnlTopUI_ = GetPnlTopUI ();
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		bottomUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SUMMON_UNIT);
		BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
		BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (),0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
		cData_.SetBattleCardData (bData_);
		pnlTopUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			default:
#region BOTTOMUI
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
#region UPDATE
				UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
#endregion
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	IEnumerator Summon_Unit_OS_SUB(){
		// Shows the same display as Summon_Unit_OS, but the panels start inside step 0's one-time
		// setup. If the phase is already END on the first pass, the error path goes straight to
		// step 1 and no animation is started at all.
		PnlTopUI pnlTopUI_ = GetPnlTopUI ();
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			case 0:
#region BOTTOMUI
				if (!initF_) {
					bottomUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SUMMON_UNIT);
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (), 0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					pnlTopUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					initF_ = true;
				}
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
#region UPDATE
				UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
#endregion
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	IEnumerator Summon_Unit_OS_TRS(){//SU
		// Works like Summon_Unit_OS_SUB, but sends SUMMON_UNIT_TRS to the bottom panel instead of
		// SUMMON_UNIT.
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		PnlTopUI pnlTopUI_ = GetPnlTopUI ();
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			case 0:
#region TOPUI
				if (!initF_) {
					bottomUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SUMMON_UNIT_TRS);
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (), 0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					pnlTopUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					initF_ = true;
				}
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
#region UPDATE
				UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
#endregion
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion
	//==============================
	//Coroutine(Rob)
	//==============================
	#region ROB
	IEnumerator Rob_Unit(){//ROB
		// Plays the bottom panel's ROB_UNIT animation, waits for it to end, then refreshes every
		// UI with UpdateFrame before finishing.
		BattleData.SummonData data_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
		PnlBottomUI bottomUI_ = GetPnlBottomUI ();
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 1;
			}
#endregion
			switch(nowCount_){
			case 0:
#region BOTTOMUI
				if (!initF_) {
					bottomUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.ROB_UNIT);
					initF_ = true;
				}
				bool isBottomUI_ = bottomUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 1;
				}
#endregion
				break;
				
			case 1:
#region UPDATE
				UpdateFrame(UIControl.UI.MAX, ConnectControl.STATUS.MAX);
#endregion
				endF_  = true;
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion
	//==============================
	//Coroutine(Boost)
	//==============================
	#region BOOST
	IEnumerator Boost_Unit(){//BOOT
		// Side index of the boosting player, used both to find the unit on that side's field and
		// as the card lookup key.
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		BattleData.BoostData data_ = (BattleData.BoostData)ConnectControl.self.GetCommondList (0);
		// 각종 부분UI
		PnlTopUI topUI_ = GetPnlTopUI();
		PnlCenterUI centerUI_ = GetPnlCenterUI();
		PnlBottomUI bottomUI_ = GetPnlBottomUI();
		// 로직용 변수
		bool initF_ = false;
		bool endF_ = false;
		bool nullF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		//대상 카드 오브젝트 획득
		BattleFieldCard field_= bottomUI_.GetCommondCard_Field (state_, data_.GetSid (), true);
		BattleBaseCard card_ = null;
		// A missing unit sets nullF_, so after the dust animation step 0 goes straight to the end
		// and no boost animation is tried on a null card.
		if (field_ == null) {
			nullF_ = true;
		} else {
			card_ = field_.GetComponent<BattleBaseCard> ();
		}
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				// Unlike the summon coroutines, the final step here does not call UpdateFrame, so
				// reaching END ends the coroutine without a refresh.
				nowCount_ = 2;
			}
#endregion
			switch(nowCount_){
			case 0:
#region Centerui
				if (!initF_) {
					centerUI_.SwitchCor (PnlCenterUI.CenterUI_CMD.DUST_CARD);
					initF_ = true;
				}
				bool isCenterCor_ = centerUI_.GetCorEnd ();
				if (isCenterCor_) {
					// Example: if the Sid is not on the field, the dust animation still plays and
					// then nowCount_ becomes 2, skipping step 1 entirely.
					if(nullF_){
						nowCount_ = 2;
					}else{
						nowCount_ = 1;
					}
				}
#endregion
				break;

			case 1:
#region Topui
				if (!initF_) {
					// Step 1 switches the found card into BOOST_IN and shows the boost card in the
					// top panel with both BOOT_CARD and the entry animation.
					SwitchUI (UIControl.UI_STATE.BOOST_IN, ConnectControl.STATUS.MAX, card_, new Vector3 (0, 0, 0), 0);
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (),0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					topUI_.SwitchCor (PnlTopUI.Top_UI.BOOT_CARD, cData_);
					topUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					initF_ = true;
				}
				bool isTopUi_ = topUI_.GetCorEnd ();
				if (isTopUi_) {
					// Once the top panel finishes, the bottom panel goes to BOOST_IN and the unit
					// card to BOOST_OUT on the same pass, then the coroutine moves to its end
					// step.
					bottomUI_.SwitchUI (UIControl.UI_STATE.BOOST_IN, ConnectControl.STATUS.MAX);
					SwitchUI (UIControl.UI_STATE.BOOST_OUT, ConnectControl.STATUS.MAX, card_, new Vector3(0,0,0), 0);
					nowCount_ = 2;
				}
#endregion
				break;

			case 2:
#region UPDATE
				endF_  = true;
#endregion
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion
	//==============================
	//Coroutine(pon_Spell)
	//==============================
	#region PON
	IEnumerator Use_Pon(){
		PnlCenterUI centerUI_ = GetPnlCenterUI ();
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		// SetSpecailState is called for the commanding side with 1 and true before any animation,
		// so it is already applied even if the phase reaches END.
		ConnectControl.self.SetSpecailState (state_, 1, true);
		centerUI_.SwitchCor (PnlCenterUI.CenterUI_CMD.USE_PON);
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;

		BattleData.CommondData data_ = ConnectControl.self.GetCommondList (0);
		// Side 0 targets PLAYER and any other side ENEMY. The effect's source and target objects
		// are both this controller, since no card or core is involved.
		EffectControl.EFFECTTARGET target_ = (state_ == 0) ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
		EffectData eData_ = new EffectData ((TCGCommon.EFFECT_ID)data_.GetEFID(), target_, gameObject, gameObject, null, 0);
		eData_.SetEffectOpen (EffectControl.EFFECTOPEN.SKILL);

		EffectBase eBase_ = null;
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				nowCount_ = 2;
			}
#endregion
			switch(nowCount_){
			case 0:
				#region TOP UI
				if (!initF_) {	//한번만 실행(1)
					initF_ = true;
					//스펠UI 전환
					switch (state_) {
					case 0:
						pnlTopUI.SwitchCor (PnlTopUI.Top_UI.SOULBURST_PLAYER_IN);
						break;
					case 1:
						pnlTopUI.SwitchCor (PnlTopUI.Top_UI.SOULBURST_ENEMY_IN);
						break;
					}
				}
				#endregion
				if(pnlTopUI.GetCorEnd()){
					nowCount_ = 1;
				}
				break;

			case 1:
				#region EFFECT
				if (!initF_) {	//한번만 실행(1)
					initF_ = true;

					//이펙트 시작
					eBase_ = EffectControl.self.StartEffect (eData_, true);
				}
				// The effect counts as finished when StartEffect returned null or GetIsEvent
				// reports true. A null result therefore moves on at once instead of waiting.
				bool isEffectcEnd = true;
				if (eBase_ != null && !eBase_.GetIsEvent ()) {
					isEffectcEnd = false;
				}
				if(isEffectcEnd){
					nowCount_ = 2;
				}
				#endregion
				break;

			// Step 2 does no work of its own; both the error path and the end of the effect stop
			// here.
			case 2:	//더미칸
				#region UPDATE
				endF_  = true;
				#endregion
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	IEnumerator Use_Spell(){
		// 공통 변수
		int state_ = (int)ConnectControl.self.GetCommondUser ();//User ? Player : Enemy;
		// Casts the head of the command list to SpellData, so this coroutine must only run while a
		// spell command sits at index 0.
		BattleData.SpellData data_ = (BattleData.SpellData)ConnectControl.self.GetCommondList (0);
		// 각종 부분UI
		PnlTopUI topUI_ = GetPnlTopUI();
		PnlCenterUI centerUI_ = GetPnlCenterUI();
		PnlBottomUI bottomUI_ = GetPnlBottomUI();
		// 로직용 변수
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		EffectData eData_ = default(EffectData);	//이펙트용 구조체
		EffectBase eBase_ = null;	//이펙트클래스
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				// The error path lands on step 3, skipping the dust animation, the card display,
				// the use-state change and the effect.
				nowCount_ = 3;
			}
#endregion
			switch(nowCount_){
			case 0:
#region CENTERUI
				if (!initF_) {
					BattleData.PCDATA pData_ = ConnectControl.self.GetPcData ((ConnectControl.STATUS)state_);
					if(pData_.GetLong(BattleData.PCDATA.LONG.USE_SELECT_CDID) == data_.GetCdid()){
					}
					centerUI_.SwitchCor (PnlCenterUI.CenterUI_CMD.DUST_CARD);
					initF_ = true;
				}
				bool isCenterCor_ = centerUI_.GetCorEnd();
				if (isCenterCor_) {
					nowCount_ = 1;
				}
#endregion
				break;

			case 1:
#region Topui
				if (!initF_) {	//한번만 실행(1)
					// Step 1 shows the spell card in the top panel, built the same way as in the
					// summon coroutines, and waits for the top panel to finish.
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (), 0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					topUI_.SwitchCor (PnlTopUI.Top_UI.BOOT_CARD, cData_);
					topUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					initF_ = true;
				}
				bool isTopCor = topUI_.GetCorEnd();
				if (isTopCor) {
					BattleData.PCDATA pData_ = ConnectControl.self.GetPcData ((ConnectControl.STATUS)state_);
					// The card is marked not in use only after the top panel finishes, whereas
					// Summon_Unit does this when its top step begins.
					ConnectControl.self.SetUseCardState(state_, data_.GetCdid(), false);
					if(pData_.GetLong(BattleData.PCDATA.LONG.USE_SELECT_CDID) == data_.GetCdid()){
					}
					nowCount_ = 2;
				}
#endregion
				break;

			case 2:
#region EFFECT
				//이벡트셋팅
				if (!initF_) {

					//======================================================//
					//타겟지정ACTIVE===========================================//
					//======================================================//
					//출현 개체
					GameObject pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
					GameObject sObj_ = gameObject;
					// eState_ is the opposing side: state_ 0 gives 1, and any non-zero state_
					// gives 0.
					ConnectControl.STATUS eState_ = (ConnectControl.STATUS)((state_==0)?1:0);
					EffectControl.EFFECTTARGET eff_Target_ = EffectControl.EFFECTTARGET.NONE;

					//타겟 개체
					bool user_ = (state_==0)?true:false; 
					// GetSel picks the target: 0 a unit, 1 the caster's core, 2 the opposing core,
					// 3 none. A value outside 0 to 3 leaves the source at the boot card position,
					// the target at this controller and the effect target NONE.
					switch (data_.GetSel ()) {
					case 0: //적한체
						// The unit is looked up by Sid on the opposing field first, then on the
						// caster's own field.
						BattleFieldCard fCard_ = bottomUI_.GetCommondCard_Field ((int)eState_, data_.GetSid (), true);
						fCard_ = (fCard_ == null) ? bottomUI_.GetCommondCard_Field (state_, data_.GetSid (), true) : fCard_;
						// If neither field holds the Sid, EffectControl.self.dummy_Enemy is used
						// as the target object.
						sObj_ = (fCard_ == null) ? EffectControl.self.dummy_Enemy : fCard_.gameObject;
						// The effect target depends only on the caster's side, whichever field the
						// unit was found on. A player caster gives PLAYER_UNIT, and an opponent
						// caster gives ENEMY_UNIT.
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.PLAYER_UNIT : EffectControl.EFFECTTARGET.ENEMY_UNIT;
						break;

					case 1: //아군
						// user_ true (side 0) picks USER_CORE and target PLAYER; otherwise
						// ENEMY_CORE and ENEMY are used.
						sObj_ = (user_) ? bottomUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.USER_CORE) : bottomUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE);
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
						break;

					case 2: //적
						sObj_ = (user_) ? bottomUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE) : bottomUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.USER_CORE);
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.ENEMY : EffectControl.EFFECTTARGET.PLAYER;
						break;

					case 3: //없음 (마법만 해당)
						// With no target, both the source and the target object are this
						// controller and the target stays NONE.
						pObj_ = gameObject;
						sObj_ = gameObject;
						break;
					}
					//이펙트데이터 할당
					eData_ = new EffectData ((TCGCommon.EFFECT_ID)data_.GetEfid (), eff_Target_, pObj_, sObj_, null, 0);
					eData_.SetEffectOpen (EffectControl.EFFECTOPEN.SKILL);

					//이펙트 시작
					eBase_ = EffectControl.self.StartEffect (eData_, true);

					initF_ = true;
				}
				bool isEffectcEnd = true;
				if (eBase_ != null && !eBase_.GetIsEvent ()) {
					isEffectcEnd = false;
				}
				if (isEffectcEnd) {
					nowCount_ = 3;
				}
#endregion
				break;

			case 3:
#region UPDATE
				endF_  = true;
#endregion
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion
	//==============================
	//Coroutine(Trap)
	//==============================
	#region TRAP
	IEnumerator Set_Trap(){//SUB
		// 공통 변수 
		PnlCenterUI centerUi_ = GetPnlCenterUI ();
		// Casts the head of the command list to TrapData; step 0 plays the dust animation and step
		// 1 places the trap on the bottom panel.
		PnlBottomUI buttonUI_ = GetPnlBottomUI ();
		BattleData.TrapData data_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		int state_ = (int)ConnectControl.self.GetCommondUser ();
		// 로직용 변수
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		EffectData eData_ = default(EffectData);	//이펙트용 구조체
		EffectBase eBase_ = null;	//이펙트클래스
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				// The error path lands on step 2, skipping both animations and the use-state
				// change.
				nowCount_ = 2;
			}
#endregion
			switch(nowCount_){

			case 0:
#region CENTER UI
				if (!initF_) {	//한번만 실행(1)
					centerUi_.SwitchCor (PnlCenterUI.CenterUI_CMD.DUST_CARD);
					initF_ = true;
				}
				bool isCenterUI_ = centerUi_.GetCorEnd ();
				if (isCenterUI_) {
					// The trap card is marked not in use once the dust animation ends, before the
					// bottom panel's SET_TRAP placement starts.
					ConnectControl.self.SetUseCardState (state_,data_.GetCdid (),false);
					nowCount_ = 1;
				}
#endregion
				break;

			case 1:
				#region BOTTOM UI
				if (!initF_) {	//한번만 실행(1)
					buttonUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SET_TRAP);
					initF_ = true;
				}
				bool isBottomUI_ = buttonUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 2;
				}
				#endregion
				break;

			case 2:	//더미칸
				#region UPDATE
				endF_  = true;
				#endregion
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	IEnumerator Set_Trap_Os(){//SUB
		// Starts the bottom panel's SET_TRAP_OS animation and finishes in the same call without
		// waiting, so cor is cleared while that animation may still be playing.
		PnlBottomUI buttonUI_ = GetPnlBottomUI ();
		buttonUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.SET_TRAP_OS);
		cor = null;
		yield break;
	}
	IEnumerator Boot_Trap(){
		// 각종 부분UI
		PnlTopUI topUI_ = GetPnlTopUI();
		PnlCenterUI centerUI_ = GetPnlCenterUI();
		PnlBottomUI buttonUI_ = GetPnlBottomUI();
		BattleData.TrapData data_ = (BattleData.TrapData)ConnectControl.self.GetCommondList (0);
		// Always reads the local player's data; its MID is compared with the trap's USERID in step
		// 3 to decide whose trap this is.
		BattleData.PCDATA pData_ = ConnectControl.self.GetPcData (ConnectControl.STATUS.PLAYER);
		// 기타 로직용 변수
		bool initF_ = false;
		bool endF_ = false;
		int nowCount_ = 0;
		int oldCount_ = 0;
		EffectData eData_ = default(EffectData);	//이펙트용 구조체
		EffectBase eBase_ = null;	//이펙트클래스
		while(true){
#region Error
			bool error_ = (GetNowPhase()==TCGCommon.PHASE.END)?true:false;
			if(error_){
				// The error path lands on step 4, skipping every animation and the effect.
				nowCount_ = 4;
			}
#endregion
			switch(nowCount_){
			case 0:
#region Centerui
				if (!initF_) {
					// Steps run in order: center BOOT_TRAP, then bottom BOOT_TRAP, then the trap
					// card on the top panel, then the effect. Each step waits for its panel's
					// GetCorEnd before advancing.
					centerUI_.SwitchCor (PnlCenterUI.CenterUI_CMD.BOOT_TRAP);
					initF_ = true;
				}
				bool isCenterUI_ = centerUI_.GetCorEnd ();
				if (isCenterUI_) {
					nowCount_ = 1;
				}
#endregion
				break;

			case 1:
#region Bottomui
				if (!initF_) {
					buttonUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.BOOT_TRAP);
					initF_ = true;
				}
				bool isBottomUI_ = buttonUI_.GetCorEnd ();
				if (isBottomUI_) {
					nowCount_ = 2;
				}
#endregion
				break;

			case 2:
#region Topui
				if (!initF_) {
					buttonUI_.SwitchCor (PnlBottomUI.BottomUI_CMD.BOOT_TRAP);
					BattleData.CARDDATA cData_ = ConnectControl.self.GetCardData (data_.GetCdid ());
					BattleData.BATTLECARDDATA bData_ = new BattleData.BATTLECARDDATA (data_.GetUSERID (),0,0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.HAND, 0,0);
					cData_.SetBattleCardData (bData_);
					topUI_.SwitchCor (PnlTopUI.Top_UI.BOOT_CARD, cData_);
					topUI_.SwitchFromCor (UIControl.TOP_STATE.FROM_IN, cData_);
					initF_ = true;
				}
				bool isTopUI_ = topUI_.GetCorEnd ();
				if (isTopUI_) {
					nowCount_ = 3;
				}
#endregion
				break;

			case 3:
#region EFFECT
				if (!initF_) {	//한번만 실행(1)


					//======================================================//
					//타겟지정TRAP===========================================//
					//======================================================//
					GameObject pObj_ = gameObject;
					GameObject eObj_ = gameObject;
					EffectControl.EFFECTTARGET eff_Target_ = EffectControl.EFFECTTARGET.NONE;
					//타겟 개체
					int pState_ = ((data_.GetUSERID () == pData_.GetLong (BattleData.PCDATA.LONG.MID)) ? 0 : 1);
					int eState_ = ((data_.GetUSERID () == pData_.GetLong (BattleData.PCDATA.LONG.MID)) ? 1 : 0);
					bool effectF_ = false;
					bool user_ = (pState_ == 0) ? true : false; 
					// NONE and any target type not listed leave effectF_ false, so no effect
					// starts. FIELD sets effectF_ true but keeps both objects at this controller
					// with target NONE.
					switch ((TCGCommon.CARDTARGET_TYPE)data_.GetTarget ()) {

					case TCGCommon.CARDTARGET_TYPE.NONE: break;

					case TCGCommon.CARDTARGET_TYPE.E_FIELD: //[단일]적유닛
						effectF_ = true;
						// The unit is looked up by the trap's card id on the opposing field first.
						// If it is not there, it is looked up on the owner's field, and a hit
						// there switches the target to PLAYER_UNIT.
						BattleFieldCard fCard_ = buttonUI_.GetCommondCard_Field (eState_, data_.GetCdid (), true);
						eff_Target_ = EffectControl.EFFECTTARGET.ENEMY_UNIT;
						//반사시 카드가 아군이 되었을 가능성 체크
						if (fCard_ == null) {
							fCard_ = buttonUI_.GetCommondCard_Field (pState_, data_.GetCdid (), true);
							eff_Target_ = EffectControl.EFFECTTARGET.PLAYER_UNIT;
						}
						//그래도 NULL이라면 발동불가
						if (fCard_ == null) { 
							// If neither field holds the card, no effect is started. eBase_ stays
							// null and step 3 ends on this same pass.
							effectF_ = false;
						} else {
							pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
							eObj_ = fCard_.gameObject;
						}
						break;

					case TCGCommon.CARDTARGET_TYPE.P_FIELD: //[단일]아군유닛
						effectF_ = true;
						pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
						// P_FIELD and E_HERO use EffectControl's dummy_Player or dummy_Enemy as
						// the target object, picked by the owner's side, rather than a unit or a
						// core object.
						eObj_ = (user_) ? EffectControl.self.dummy_Player : EffectControl.self.dummy_Enemy;
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
						break;

					case TCGCommon.CARDTARGET_TYPE.E_HERO: //[단일]적핵
						effectF_ = true;
						pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
						eObj_ = (user_) ? EffectControl.self.dummy_Enemy : EffectControl.self.dummy_Player;
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.ENEMY : EffectControl.EFFECTTARGET.PLAYER;
						break;

					case TCGCommon.CARDTARGET_TYPE.FIELD: //[단일]유닛
						effectF_ = true;
						break;

					case TCGCommon.CARDTARGET_TYPE.P_HERO: //핵
						effectF_ = true;
						pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
						// P_HERO aims at the owner's own core and E_P_HERO at the opposing core,
						// both read from the bottom panel.
						eObj_ = (user_) ? buttonUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.USER_CORE) : buttonUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE);
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.PLAYER : EffectControl.EFFECTTARGET.ENEMY;
						break;

					case TCGCommon.CARDTARGET_TYPE.E_P_HERO: //적핵
						effectF_ = true;
						pObj_ = (topUI_.GetGameObj (PnlTopUI.GAMEOBJ_POS.BOOT_CARD_POS));
						eObj_ = (user_) ? buttonUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.ENEMY_CORE) : buttonUI_.GetGameObj (PnlBottomUI.GAMEOBJ_POS.USER_CORE);
						eff_Target_ = (user_) ? EffectControl.EFFECTTARGET.ENEMY : EffectControl.EFFECTTARGET.PLAYER;
						break;
					}

					if (effectF_) {
						//이펙트 데이터 할당
						eData_ = new EffectData ((TCGCommon.EFFECT_ID) data_.GetEfid (), eff_Target_, pObj_, eObj_, null, 0);
						eData_.SetEffectOpen (EffectControl.EFFECTOPEN.SKILL);
						//이펙트 시작
						eBase_ = EffectControl.self.StartEffect (eData_, true);
					}
					initF_ = true;
				}

				// A null eBase_, meaning no effect was started or StartEffect returned null,
				// counts as finished. Otherwise the step waits until GetIsEvent reports true.
				bool isEff_ = (eBase_ != null) ? eBase_.GetIsEvent () : true;
				if (isEff_) {
					nowCount_ = 4;
				}
#endregion
				break;

			case 4:
#region UPDATE
				// Step 4 only ends the loop; unlike the summon coroutines, no UpdateFrame call
				// follows a trap trigger.
				endF_  = true;
#endregion
				break;
			}
			if (endF_){ 
				break;
			}else{
				if (nowCount_ != oldCount_) {
					oldCount_ = nowCount_;
					initF_ = false;
				} else {
					yield return null;
				}
			}
		}
		cor = null;
		yield break;
	}
	#endregion

}
