/*
 * Queries and maintains the per-side field and trap slot arrays. It covers lookups by card id or
 * slot, compaction and counting of slots, creation or reuse of card objects, slot position math
 * for animations, guardian counting for the enemy core, and color and material lookups. Most
 * methods pick userField or UserTrap for side 0 and the enemy arrays for any other value. The
 * count getters and setters treat -1 as the current command's user.
 */
using UnityEngine;
public partial class PnlBottomUI : MonoBehaviour {
	/// <summary>
	/// Decrementing never goes below 0: 0 stays 0, and 2 becomes 1.
	/// </summary>
	public void SetGurdian(int state, bool add_ = true){
		if (add_) {
			GurdianCount [state]++;
		} else {
			GurdianCount [state] = Mathf.Max(GurdianCount [state]-1, 0);
		}
	}
	public bool GetGurdian(int state){
		// For example, GurdianCount 3 with a saved count of 2 gives 1 and so true; equal counts
		// give false.
		int gCount_ = GurdianCount [state] - GetSaveGurdian (state);
		bool ret = (gCount_ > 0) ? true : false;
		return ret;
	}
	/// <summary>
	/// For the enemy side, returns startCount_ plus one when the card with this cdid is in use,
	/// lacks HIDDEN, has GUARDIAN and passes GetIsDrop(HP); for the player side, returns
	/// startCount_ unchanged. Each call overwrites saveGurdianCount[state], so a chain of calls
	/// leaves the final total.
	/// </summary>
	public int SetSaveGurdian(int state, long cdid_, int startCount_ = 0){
		int ret = startCount_;
		string debugStr_ = string.Empty;
		switch ((ConnectControl.STATUS)state) {
		// ユーザー
		case ConnectControl.STATUS.PLAYER:
			break;
		// エネミー
		case ConnectControl.STATUS.ENEMY:
			BattleFieldCard fieldCard_ = GetCommondCard_Field (1, cdid_, true);
			debugStr_ = "SetSaveGurdian::LONG" + cdid_ + "::\n";
			debugStr_ += "(fieldCard_ != null) " + (fieldCard_ != null) + "\n";
			if (fieldCard_ != null) {
				debugStr_ += "!fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.HIDDEN)" + fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.HIDDEN) + "\n";
				if (!fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.HIDDEN)) {
					debugStr_ += "fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.GUARDIAN)" + fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.GUARDIAN) + "\n";
					if (fieldCard_.GetKeyWord (TCGCommon.CARDKEYWORD.GUARDIAN)) {
						debugStr_ += "fieldCard_.GetIsDrop (CHECK_SELECT.HP)" + fieldCard_.GetIsDrop (CHECK_SELECT.HP) + "\n";
						if (fieldCard_.GetIsDrop (CHECK_SELECT.HP)) {
							ret++;
						}
					}
				}
			}
			break;
		}
		debugStr_ += "END::COUNT:: " + ret;

		// The trace of each check is logged on every call, whichever side is passed.
		TCGCommon.BattleDebugLog (debugStr_);
		saveGurdianCount [state] = ret;
		return ret;
	}
	public int GetSaveGurdian(int state_){
		int ret = saveGurdianCount [state_];
		return ret;
	}

	public void UpdateFrame(int state_){
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		switch ((ConnectControl.STATUS)state_) {
		// ユーザー
		case ConnectControl.STATUS.PLAYER:
			break;
		// 敵
		case ConnectControl.STATUS.ENEMY:
			// id_ carries the running total through SetSaveGurdian; for example, three enemy cards
			// of which two qualify leave saveGurdianCount[1] at 2.
			int id_ = 0;
			// Bounded by fieldCardNum, which counts only the compacted front slots.
			for (int i = 0; i < GetFieldCard (state_); i++) {
				if (field_ [i] != null) {
					BattleFieldCard fieldCard_ = field_ [i].GetComponent<BattleFieldCard> ();
					id_ = SetSaveGurdian (state_, fieldCard_.GetCdid (), id_);
				}
			}

			// The enemy core's collision type switches to the guardian variant while GetGurdian is
			// true.
			CollBase collBase_ = wgtUserCore [state_].GetComponent<CollBase> ();
			if (GetGurdian (state_)) {
				collBase_.SetCollType (CollControl.COLLTYPE.USER_ENEMY_GURDIAN_FRIEND);
			} else {
				collBase_.SetCollType (CollControl.COLLTYPE.USER_ENEMY);
			}
			break;
		}

		// Every counted slot's frame is reset to SELECT_PLAYER_OK on either side, and both cores
		// then get their OK frame textures.
		for (int i = 0; i < GetFieldCard (state_); i++) {
			if (field_ [i] != null) {
				BattleFieldCard fieldCard_ = field_ [i].GetComponent<BattleFieldCard> ();
				fieldCard_.UpdateFrame (TEX_STATE.SELECT_PLAYER_OK);
			}
		}

		wgtUserCore [0].GetComponent<UserCore> ().SetFrameTex (TEX_STATE.SELECT_PLAYER_USER_OK);
		wgtUserCore [1].GetComponent<UserCore> ().SetFrameTex (TEX_STATE.SELECT_ENEMY_USER_OK);
	}

	/// <summary>
	/// A null fCard_ matches no card in Equals, so every USE_NOW or CONNECT_WAIT card gets the
	/// state.
	/// </summary>
	public void UpdateFieldPos(int status_, UIControl.FIELDCARD_STATE state_, BattleFieldCard fCard_ = null){
		GameObject[] field_ 		= (status_ == 0) ? userField : enemyField;
		for (int i = 0; i < field_.Length; i++) {
			if (field_ [i] != null) {
				BattleFieldCard card_ = field_ [i].GetComponent<BattleFieldCard> ();
				if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
					if (!card_.Equals(fCard_)) {
						card_.SwitchCor (state_);
					}
				}
			}
		}
	}
	/// <summary>
	/// Sends the last attacker back only if it is still USE_NOW.
	/// </summary>
	public void UpdateBackCard(){
		if (battleObj_ [0] != null) {
			BattleFieldCard battle_ = battleObj_ [0].GetComponent<BattleFieldCard> ();
			if (battle_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW)) {
				battle_.SwitchCor (UIControl.FIELDCARD_STATE.BACK_UNIT);
			}
		}
	}
	/// <summary>
	/// フィールド
	/// </summary>
	/// <param name="state">State.</param>
	public void UpdateFieldCard(int state = -1){
		
		//ユーザー判別
		int state_ = (int)((state == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)state);
		GameObject[] field_ = (state_ == 0) ? userField : enemyField;

		// Compaction: each slot that is null or USE_NOT is swapped with the first later slot that
		// is null or USE_NOW/CONNECT_WAIT. In-use cards keep their order and USE_NOT cards drift
		// to the back; for example, [A, empty, B, unused C, D, empty, empty] ends as [A, B, D,
		// empty, empty, empty, C].
		for (int i = 0; i < field_.Length; i++) {
			bool empty_ = false;
			if (field_ [i] != null) {
				BattleFieldCard card_ = field_ [i].GetComponent<BattleFieldCard> ();
				switch (card_.GetUseState ()) {

				case BattleData.BATTLECARDDATA.USESTATE.USE_NOT:
					empty_ = true;
					break;

				default:
					break;
				}
			} else {
				empty_ = true;
			}

			if (empty_) {
				for (int j = i; j < field_.Length; j++) {
					if (j != i) {
						if (field_ [j] != null) {
							BattleFieldCard card_ = field_ [j].GetComponent<BattleFieldCard> ();
							switch (card_.GetUseState ()) {

							// 連結待ちも入れる。
							case BattleData.BATTLECARDDATA.USESTATE.USE_NOW:
							case BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT:
								GameObject tmp_c = field_ [j];
								field_ [j] = field_ [i];
								field_ [i] = tmp_c;
								empty_ = false;
								break;

							}
						} else {
							GameObject 	tmp_o = field_ [j];
							field_ [j] = field_ [i];
							field_ [i] = tmp_o;
							empty_ = false;
						}
					}

					if (!empty_) {
						break;
					}
				}
			}
		}

		// アップデート判定
		bool isUse_ = false;
		// ユーザーのカードをレイアー位置に従いアップデコール
		SetFieldCard (0, state_);
		// The count is set to 0, then to i+1 for each in-use slot, so the last one wins; in the
		// example above it becomes 3. Every non-null card also gets its slot index through
		// SetLeftNum.
		for (int i = 0; i < field_.Length; i++) {
			if (field_ [i] != null) {
				BattleFieldCard card_ = field_ [i].GetComponent<BattleFieldCard> ();
				card_.GetComponent<BattleFieldCard> ().SetLeftNum(i);
				if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW) || card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
					isUse_ = true;
					SetFieldCard (i + 1, state_);
				}
			}
		}
	}
	/// <summary>
	/// トラップ
	/// </summary>
	/// <param name="status_">Status.</param>
	public void UpdateTrapCard(int status_){
		//ユーザー判別
		int state_ = (int)((status_ == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)status_);
		// Trap slots are counted, not compacted: two slots with one null give 1 no matter which
		// slot is empty.
		GameObject[] field_ = (state_ == 0) ? UserTrap : EnemyTrap;

		int count_ = field_.Length;
		for (int i = 0; i < field_.Length; i++) {
			if (field_ [i] != null) {
				BattleTrapCard card_ = field_ [i].GetComponent<BattleTrapCard> ();
				if (card_.GetUseState () == BattleData.BATTLECARDDATA.USESTATE.USE_NOT) {
					count_ += -1;
				}
			} else {
				count_ += -1;
			}
		}
		SetTrapCard (count_, state_);
	}

	/// <summary>
	/// With useF_ true, USE_NOT cards are skipped. Returns the first card whose cdid matches, or
	/// null when none does.
	/// </summary>
	public BattleFieldCard GetCommondCard_Field(int state_, long cdid_, bool useF_ = true){

		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		BattleFieldCard ret = null;
		for(int i = 0; i < field_.Length; i++){
			if (field_ [i] != null) {
				ret = field_ [i].GetComponent<BattleFieldCard> ();
				if (useF_) {
					// 場に出ていない
					if (ret.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
						ret = null;
						// 同じカードがある
					} else if (ret.GetCdid () != cdid_) {
						ret = null;
					} else if (ret.GetCdid () == cdid_) {
						return ret;
					}
				} else {
					if (ret.GetCdid () != cdid_) {
						ret = null;
					} else if (ret.GetCdid () == cdid_) {
						return ret;
					}
				}
			}
		}
		return ret;
	}

	/// <summary>
	/// Same as the field lookup, and always skips USE_NOT traps.
	/// </summary>
	public BattleTrapCard GetCommondCard_Trap(int state_, long cdid_){
		GameObject[] field_ 		= (state_ == 0) ? UserTrap : EnemyTrap;
		BattleTrapCard ret = null;
		for(int i = 0; i < field_.Length; i++){
			if (field_ [i] != null) {
				ret = field_ [i].GetComponent<BattleTrapCard> ();
				// 場に出ていない
				if (ret.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
					ret = null;
					// 同じカードがある
				} else if (ret.GetCdid () != cdid_) {
					ret = null;
				} else if (ret.GetCdid () == cdid_) {
					return ret;
				}
			}
		}
		return ret;
	}

	public Vector3[] GetFieldCardPos(UIControl.FIELDCARD_STATE state, long uMid_, int leftNum){
		// The side is 0 when uMid_ is the local player's MID, and 1 otherwise.
		int state_ 			= (uMid_ == ConnectControl.self.GetMiD ()) ? 0 : 1;
		BattleData.PCDATA 	pcData_ = ConnectControl.self.GetPcData ((ConnectControl.STATUS)state_);
		// At most 7 cards are counted, and the index is the count minus one, never below 0.
		int fieldChaseCount_ = Mathf.Min(7, GetFieldCard(state_));
		// フィールドはひかれているカード数は0からとる
		int chaseIndex_		= Mathf.Max(fieldChaseCount_ - 1, 0);
		float startX 		= fieldCardStartX_ [chaseIndex_];
		float nextPosX 		= startX * -2.0f;

		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		// Each case returns the start position in [0] and the target in [1]; states without an
		// assignment, such as ATTACK_CHARGE, return two zero vectors.
		Vector3[] ret = new Vector3[2];

		// Slots are symmetric around 0: with four cards, startX is -80 and the step is 160, so
		// slots 0 to 3 land at -240, -80, 80 and 240.
		float posX = startX * chaseIndex_ + leftNum * nextPosX;
		Vector3 move = new Vector3 (posX, 0.0f, 0.0f);
		switch (state) {
		// 召喚時の位置
		case UIControl.FIELDCARD_STATE.SUMMON:
			ret [0] = move;
			ret [1] = move;
			break;
		// ロブ時の位置
		case UIControl.FIELDCARD_STATE.ROB_UNIT:

			// スロットルするカードは、Uidからして、敵が場に出している
		
			BattleData.SummonData robData_ = (BattleData.SummonData)ConnectControl.self.GetCommondList (0);
			BattleData.CommondData cmdData_ = ConnectControl.self.GetCommondList (0);
			int bx = (state_ == 0) ? 1 : 0;

			BattleFieldCard robCard_ = GetCommondCard_Field (bx, robData_.GetBs_Cdid(), true);

			// スロットルする場所はカード位置
			Vector3 subPos = wgtField[bx].transform.localPosition - wgtField[state_].transform.localPosition;
			// The robbed card's local position is shifted by the difference between the two field
			// roots so that it is expressed in this side's field space.
			ret [0] = robCard_.transform.localPosition + subPos;
			ret [1] = move;

			break;
		// 山札等から場所にでる時
		case UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL:
			
			// Starts from the card's current local position when an active card sits at leftNum,
			// otherwise from the target itself.
			BattleFieldCard card_ = GetBattleFieldCard ((ConnectControl.STATUS)state_, leftNum);
			Vector3 pos_ = (card_ != null) ? card_.transform.localPosition : move;

			ret [0] = pos_;
			ret [1] = move;

			break;
		
		case UIControl.FIELDCARD_STATE.UI_MOVE_LOCAL_ENEMY:
			// Recomputes the spacing from the opposite side's count before finding the slot.
			state_ = (state_ == 0) ? 1 : 0;
			field_ = (state_ == 0) ? userField : enemyField;
			// ひかれているカード数は0から始めます
			chaseIndex_ = Mathf.Max (Mathf.Min (7, GetFieldCard (state_)) - 1, 0);
			startX = fieldCardStartX_ [chaseIndex_];
			nextPosX = startX * -2.0f;
			posX = startX * chaseIndex_ + leftNum * nextPosX;
			move = new Vector3 (posX, 0.0f, 0.0f);

			BattleFieldCard card2_ = GetBattleFieldCard ((ConnectControl.STATUS)state_, leftNum);
			Vector3 pos2_ = (card2_ != null) ? card2_.transform.localPosition : move;

			ret [0] = pos2_;
			ret [1] = move;
			break;
		case UIControl.FIELDCARD_STATE.ATTACK_CHARGE:
			break;
		case UIControl.FIELDCARD_STATE.ATTACK_UNIT:
			// World positions, unlike the local positions used above.
			ret [0] = battleObj_ [0].transform.position;
			ret [1] = battleObj_ [1].transform.position;
			break;
		case UIControl.FIELDCARD_STATE.DAMAGE_UNIT:
			// Reads the slot directly, without checking its use state.
			ret [0] = field_[leftNum].transform.localPosition;
			ret [1] = move;
			break;
		case UIControl.FIELDCARD_STATE.ATTACK_USER:
			// The attacker moves toward the opposing side's core, in world positions.
			state_ = (state_ == 0) ? 1 : 0;
			GameObject obj_ = wgtUserCore [state_];
			Vector3 atkPos = (obj_.transform.position - battleObj_ [0].transform.position);
			ret [0] = battleObj_ [0].transform.position;
			ret [1] = obj_.transform.position;
			break;
		case UIControl.FIELDCARD_STATE.BACK_UNIT:

			BattleFieldCard backCard_ = GetBattleFieldCard ((ConnectControl.STATUS)state_, leftNum);
			Vector3 backPos_ = (backCard_ != null) ? backCard_.transform.localPosition : move;

			ret [0] = backPos_;
			ret [1] = move;
			break;
		case UIControl.FIELDCARD_STATE.EFFECT_UNITLINE:
			float px_ = 0.0f;
			float py_ = 0.0f;
			// With one card on the field, the two-card entry (-90) is used: leftNum 0 gives -90
			// and leftNum 1 gives 90.
			if (fieldChaseCount_ == 1) {
				chaseIndex_ = Mathf.Min (6, fieldChaseCount_);
				startX = fieldCardStartX_ [chaseIndex_];
				nextPosX = startX * -2;
				px_ = startX * chaseIndex_ + leftNum * nextPosX;
				py_ = wgtField[state_].transform.localPosition.y;
			} else {
				// Otherwise the current spacing is extended by one slot: with three cards, startX
				// -85 gives -255 plus 170 per leftNum.
				px_ = startX * (chaseIndex_ + 1) + leftNum * nextPosX;
				py_ = wgtField[state_].transform.localPosition.y;
			}

			move = new Vector3 (px_, py_, 0.0f);
			// Scaled by uiScaleX, with y taken from the field root.
			ret [0] = move * uiScaleX;
			ret [1] = move * uiScaleX;
			break;
		}
		return ret;
	}

	public GameObject CreateCard(ConnectControl.STATUS status_, BattleData.CARDDATA cData_, int atk_, int pos_, int atk_St_, ConnectControl.COMMOND cmd_ = ConnectControl.COMMOND.MAX, int chargeCount_ = 0){
		int state_ = (int)status_;
		BattleData.PCDATA 	pData_ 	= ConnectControl.self.GetPcData ((ConnectControl.STATUS)state_);
		long sMid_ 					= pData_.GetLong (BattleData.PCDATA.LONG.MID);
		GameObject ret 				= null;
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		GameObject fieldBase_		= wgtField [state_];
		int turnCount_ 				= ConnectControl.self.GetTurnCount ();
		// Battle data shared by whichever object this call creates or reinitializes, owned by the
		// side's MID; its left number is the requested slot.
		BattleData.BATTLECARDDATA battleData_ = new BattleData.BATTLECARDDATA (sMid_, atk_, atk_St_, pos_, true,chargeCount_, BattleData.BATTLECARDDATA.PLACESTATE.FIELD, 0, 0);
		// オブジェクトを配置する番号
		int setCardLeft_ 	= battleData_.GetLeftNum ();
		int nowCount_		= field_.Length - 1;
		for (int i = 0; i < field_.Length; i++) {
			if (field_ [i] != null) {
				// SUMMON_UNIT reuses a CONNECT_WAIT card with the same card id, and the overboost
				// commands reuse a CONNECT_WAIT card at slot pos_. The check does not depend on i,
				// so it repeats with the same result for each non-null slot.
				switch (cmd_) {
					// ユニットコールのS制で出される非表示処理。
				case ConnectControl.COMMOND.SUMMON_UNIT:
					BattleFieldCard reCard_ = GetCommondCard_Field (state_, cData_.GetId (), true);
					if (reCard_ != null && reCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
						reCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return reCard_.gameObject;
					}
					break;
					
					// オーバーブーストユニットコール。グリッドのカードを使います
				case ConnectControl.COMMOND.SUMMON_UNIT_OS:
				case ConnectControl.COMMOND.SUMMON_UNIT_OS_SUB:
					reCard_ = GetBattleFieldCard (status_, pos_);
					if (reCard_ != null && reCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
						reCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return reCard_.gameObject;
					}
					break;
				default:
					break;
				}
			}
		}
		// あらかじめフィールドにすでに配置されているカードより、新しくカードを配置する場所が、大きい場合の処理
		if (field_.Length <= setCardLeft_) {
		
			// 直前の実居カード数が始まる
			setCardLeft_ = Mathf.Min(6,GetFieldCard(-1));

			// When the requested slot lies past the last slot, the search starts at the card count
			// capped at 6; GetFieldCard(-1) reads the command user's count, not status_'s.
			for (int i = setCardLeft_; i < field_.Length; i++) {
				// Slot i is swapped in turn with each slot from min(6, i) onward. The first null
				// that lands at i gets a new card cloned from the cardBase template under the
				// side's field root, and the first USE_NOT object there is reinitialized.
				for (int j = Mathf.Min(6,i); j < field_.Length; j++) {
					// 直前のポジションに現在の状況をいれどうか
					GameObject src_ = field_ [j];
					field_ [j] = field_ [i];
					field_ [i] = src_;
					ret = field_ [i];

					if (field_ [i] == null) {
						field_ [i] = NGUITools.AddChild (fieldBase_, cardBase);

						BattleFieldCard fieldCard_ = field_ [i].GetComponent<BattleFieldCard> ();
						fieldCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return field_ [i];
					} else {
						switch (cmd_) {

						case ConnectControl.COMMOND.SUMMON_UNIT:
							BattleFieldCard reCard_ = GetCommondCard_Field (state_, cData_.GetId (), true);
							if (reCard_ != null && reCard_.GetUse(BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
								reCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
								return reCard_.gameObject;
							}
							break;
						}
					}

					BattleFieldCard card_ = field_ [i].GetComponent<BattleFieldCard> ();
					if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
						card_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return field_ [i];
					}
				}
			}
				

		// あらかじめフィールドにすでに配置されているカードより、新しくカードを配置する場所が、小さい場合の処理
		} else {
			// Before the requested slot nothing is swapped, so a free slot there is taken first:
			// with slot 1 unused and pos_ 3, the card goes into slot 1. From the requested slot
			// onward, slots are swapped as in the other branch.
			for (int i = 0; i < field_.Length; i++) {
				for (int j = Mathf.Min(6, i); j < field_.Length; j++) {
					if (i >= setCardLeft_) {
						// 直前のポジションに現在の状況をいれどうか
						GameObject src_ = field_ [j];
						field_ [j] = field_ [i];
						field_ [i] = src_;
						ret = field_ [i];
					}
					if (field_ [i] == null) {
						field_ [i] = NGUITools.AddChild (fieldBase_, cardBase);
						BattleFieldCard fieldCard_ = field_ [i].GetComponent<BattleFieldCard> ();
						fieldCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return field_ [i];
					}
					BattleFieldCard card_ = field_ [i].GetComponent<BattleFieldCard> ();

					if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
						card_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
						return field_ [i];
					}
				}
			}
		}
		// When no slot is free, the last object seen in a swap is returned without being
		// reinitialized.
		return ret;
	}

	private GameObject CreateTrapCard(long mid_, BattleData.CARDDATA cData_, BattleData.TrapData tData_){
		// The side comes from the command user, while mid_ only sets the owner in the battle data.
		int state_ = (int)ConnectControl.self.GetCommondUser ();

		GameObject ret = null;
		GameObject[] trapBase_ = (state_ == 0) ? UserTrap : EnemyTrap;

		GameObject[] field_ = (state_ == 0) ? wgtPlayerTrap : wgtEnemyTrap;
		long[] fldArr_ = tData_.GetFld ();
		int pos_ = tData_.GetPos ();

		TCGCommon.BattleDebugLog ("CreateTrapCard::fld::" + fldArr_.Length + "::pos::" + pos_);
		// 初期設置
		BattleData.BATTLECARDDATA battleData_ = new BattleData.BATTLECARDDATA (mid_, 0, 0, 0, true, 0, BattleData.BATTLECARDDATA.PLACESTATE.FIELD, 0, 0);
		// Tries slots from pos_ across as many slots as GetFld has entries. The first null slot
		// gets a new trap cloned under the matching wgtPlayerTrap or wgtEnemyTrap slot, and the
		// first USE_NOT one is reinitialized. Null is returned when all are taken. The trap arrays
		// hold two slots, so reaching an index beyond 1 throws.
		for (int i = pos_; i < fldArr_.Length + pos_; i++) {
			if (trapBase_ [i] == null) {
				trapBase_ [i] = NGUITools.AddChild (field_ [i], trapBase);
				BattleTrapCard trapCard_ = trapBase_ [i].GetComponent<BattleTrapCard> ();
				trapCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
				return trapBase_ [i];
			} else {
				BattleTrapCard trapCard_ = trapBase_ [i].GetComponent<BattleTrapCard> ();
				if (trapCard_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
					trapCard_.Init (uiCotrol, gameObject.GetComponent<PnlBottomUI>(), cData_, battleData_);
					return trapBase_ [i];
				}
			}
		}
		return ret;
	}

	public void SetFieldCard(int check_, int state_Num = -1){
		// -1 selects the current command's user; any other value is cast as the side index.
		int count_ = (int)((state_Num == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)state_Num);
		fieldCardNum [count_] = check_;
	}
	public void SetTrapCard(int check_, int state_Num = -1){
		int count_ = (int)((state_Num == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)state_Num);
		trapCardNum [count_] = check_;
	}
	public int GetFieldCard(int state_Num = -1){
		int count_ = (int)((state_Num == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)state_Num);
		return fieldCardNum [count_];
	}
		
	public int GetTrapCard(int state_Num = -1){
		int count_ = (int)((state_Num == -1) ? ConnectControl.self.GetCommondUser () : (ConnectControl.STATUS)state_Num);

		return trapCardNum [count_];
	}

	/// <summary>
	/// Returns how many counted cards lie to the left of vec3 in world x; for example, cards at
	/// -170, 0 and 170 with x 50 give 2. Positions always come from userField, and status_ only
	/// picks the count.
	/// </summary>
	public int GetFieldCardPos(Vector3 vec3, int status_){
		GameObject[] field_ 	= userField;

		int ret = 0;
		for (int i = 0; i < GetFieldCard (status_); i++) {
			Vector3 posVec3 = field_ [i].transform.position;
			if (vec3.x > posVec3.x) {
				ret = i + 1;
			}
		}
		return ret;
	}

	/// <summary>
	/// フィールドのカード情報を取得
	/// </summary>
	/// <returns>The field.</returns>
	/// <param name="status_">Status.</param>
	/// <param name="count_">Count.</param>
	public BattleFieldCard GetBattleFieldCard (ConnectControl.STATUS status_, int count_){
		BattleFieldCard ret = null;
		GameObject[] field_ = ((int)status_ == 0) ? userField : enemyField;

		// count_ must be between 0 and 6; only USE_NOW and CONNECT_WAIT cards are returned,
		// otherwise null.
		if (field_ [count_] != null) {
			BattleFieldCard card = field_ [count_].GetComponent<BattleFieldCard> ();
			if (card.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW) ||
				card.GetUse (BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
				ret = card;
			}
		}
		return ret;
	}
	/// <summary>
	/// トラップ
	/// </summary>
	public BattleTrapCard GetBattleTrapCard (ConnectControl.STATUS status_, int count_){
		BattleTrapCard ret = null;
		GameObject[] trap_ = ((int)status_ == 0) ? UserTrap : EnemyTrap;

		// count_ must be 0 or 1, the two trap slots.
		if (trap_ [count_] != null) {
			BattleTrapCard card = trap_ [count_].GetComponent<BattleTrapCard> ();
			if (card.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW) ||
				card.GetUse (BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
				ret = card;	
			}
		}
		return ret;
	}
	/// <summary>
	///カウント数　ユーザーのみ
	/// </summary>
	public int GetUseCount(){
		int count_ = 0;
		GameObject[] user_ = userField;	
		// CONNECT_WAIT cards always count; USE_NOW cards count only while GetNowTexActive is true.
		for(int i = 0; i < user_.Length; i++){
			if (user_ [i] != null) {
				BattleFieldCard card_ = user_ [i].GetComponent<BattleFieldCard> ();
				if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOW)) {
					if (card_.GetNowTexActive ()) {
						count_++;
					}
				} else if (card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.CONNECT_WAIT)) {
					count_++;
				}
			}
		}
		return count_;
	}

	public Material GetFrameMat(TEX_STATE state_ = TEX_STATE.MAX, TCGCommon.COUNTRY countory_ = TCGCommon.COUNTRY.MAX){
		// A listed country replaces state_ with its GC frame; any other country value keeps state_
		// as the index.
		switch (countory_) {
		case TCGCommon.COUNTRY.NONE:
			state_ = TEX_STATE.SELECT_NONE_GC_FRAME;
			break;
		case TCGCommon.COUNTRY.LAPIS:
			state_ = TEX_STATE.SELECT_LAPIS_GC_FARAM;
			break;
		case TCGCommon.COUNTRY.TAOSIN:
			state_ =  TEX_STATE.SELECT_TAOSIN_GC_FRAME;
			break;
		case TCGCommon.COUNTRY.SHEDO:
			state_ =  TEX_STATE.SELECT_SHEDO_GC_FRAME;
			break;
		case TCGCommon.COUNTRY.MAGNA:
			state_ =  TEX_STATE.SELECT_MAGNA_GC_FRAME;
			break;
		case TCGCommon.COUNTRY.UNION:
			state_ = TEX_STATE.SELECT_UNION_GC_FRAME;
			break;
		}
		return baseMat [(int)state_];
	}

	public float GetFrameRate(int type_ = 0){
		float ret = 0.0f;
		// Types outside 0 to 2 return 0.
		switch (type_) {
		case 0:
			ret = frameRate_;
			break;
		case 1:
			ret = frameRateEasing_;
			break;
		case 2:
			ret = frameRateEasing_Gc;
			break;
		}
		return ret;
	}
	public void SetSelect(PnlSelect.WINDOW state_){
		pnlSelect.SwitchCorWindow (state_);	
	}
	public bool GetSelect(PnlSelect.WINDOW state_){
		bool ret = false;
		ret = pnlSelect.GetWindowF (state_);
		return ret;
	}

	public void SetColorStateUpdate(ConnectControl.STATUS status_, UIControl.COLORSTATE colorState_, SPR_FRAME userFrame_ = SPR_FRAME.MAX, SPR_FRAME enemyFrame_ = SPR_FRAME.MAX){
		switch (status_) {
		case ConnectControl.STATUS.PLAYER:
			// SPR_FRAME.MAX means every frame, so the method calls itself once per frame index;
			// STATUS.MAX does the same for both sides.
			if (userFrame_ == SPR_FRAME.MAX) {
				for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
					SetColorStateUpdate (ConnectControl.STATUS.PLAYER, colorState_, (SPR_FRAME)i, SPR_FRAME.MAX);
				}
			} else {
				isUserColorState_ [(int)userFrame_] = colorState_;
			}
			break;

		case ConnectControl.STATUS.ENEMY:
			if (enemyFrame_ == SPR_FRAME.MAX) {
				for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
					SetColorStateUpdate (ConnectControl.STATUS.ENEMY, colorState_, SPR_FRAME.MAX, (SPR_FRAME)i);
				}
			} else {
				isEnemyColorState_ [(int)enemyFrame_] = colorState_;
			}
			break;

		case ConnectControl.STATUS.MAX:
			for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
				SetColorStateUpdate (ConnectControl.STATUS.PLAYER, colorState_, (SPR_FRAME)i, SPR_FRAME.MAX);
			}
			for (int i = 0; i < (int)SPR_FRAME.MAX; i++) {
				SetColorStateUpdate (ConnectControl.STATUS.ENEMY, colorState_, SPR_FRAME.MAX, (SPR_FRAME)i);
			}
			break;
		}
	}

	public UIControl.COLORSTATE GetColorStateUpdate(ConnectControl.STATUS status_, PnlBottomUI.SPR_FRAME userFrame_ = SPR_FRAME.MAX, PnlBottomUI.SPR_FRAME enemyFrame_ = SPR_FRAME.MAX){
		UIControl.COLORSTATE ret = UIControl.COLORSTATE.MAX;
		switch (status_) {
		case ConnectControl.STATUS.PLAYER:
			// Reads the side's array using that side's frame argument; any other status returns
			// COLORSTATE.MAX.
			ret = isUserColorState_ [(int)userFrame_];
			break;
		case ConnectControl.STATUS.ENEMY:
			ret = isEnemyColorState_ [(int)enemyFrame_];
			break;
		}
		return ret;
	}

	public Vector3 GetWorldPos(WORLD_POS state_, long cdid_ = 0){
		Vector3 ret = Vector3.zero;
		switch (state_) {
		case WORLD_POS.USER_FIELD_POS:
			// Uses the in-use lookup, so the card must be on the field.
			ret = GetCommondCard_Field (0, cdid_).transform.position;
			break;
		case WORLD_POS.ENEMY_FIELD_POS:
			ret = GetCommondCard_Field (1, cdid_).transform.position;
			break;
		}

		return ret;
	}

	public GameObject GetGameObj(GAMEOBJ_POS state_){
		GameObject ret = null;
		switch (state_) {
		case GAMEOBJ_POS.USER_CORE:
			ret = wgtUserCore [0];
			break;
		case GAMEOBJ_POS.ENEMY_CORE:
			ret = wgtUserCore [1];
			break;
		}
		return ret;
	}

	public bool CheckAbilityKind(int state_, long cdid_, long kind_){
		GameObject[] field_ 		= (state_ == 0) ? userField : enemyField;
		BattleFieldCard card_;
		bool ret = false;
		for(int i = 0; i < field_.Length; i++){
			if (field_ [i] != null) {
				card_ = field_ [i].GetComponent<BattleFieldCard> ();
				// True when another in-use card on the side, with a different cdid, has the same
				// kind id.
				if (!card_.GetUse (BattleData.BATTLECARDDATA.USESTATE.USE_NOT)) {
					if (card_.GetCdid () != cdid_) {
						if (card_.GetCardData ().GetKindID () == kind_) {
							ret = true;
							break;
						}
					}
				}
			}
		}
		return ret;
	}
}
