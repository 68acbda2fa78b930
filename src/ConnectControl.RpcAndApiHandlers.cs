/*
 * Relays battle actions to the opponent over Photon RPC and runs one per-API handler for each
 * battle server request. SelectRPC chooses a payload from the current api value and the first
 * received entry, GetReciveList(0); EmotesRpc either sends an emote or shows one that arrived.
 * Every handler is called once per ConnectStatus stage on the same container. INIT fills
 * container.post with form fields, FINISH parses container.text with LitJson and passes the raw
 * JSON to SetConnectStr when its "data" member is non-empty, and ERROR usually clears
 * container.errorScene. The handlers read the first API entry, the first received entry and
 * gameData, so those must be filled before INIT runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public partial class ConnectControl : AppBaseControl {

	/// <summary> RPC通信送信 /// </summary>
	private void SelectRPC(){
		// Each case reads only the member of GetReciveList(0) that matches api, so the entry there
		// must belong to the action being sent. The RPC name set on the SaveRpc picks the remote
		// method, and photonControl.StartRpc sends it.
		switch (api){
		// The mulligan choice is carried as the single string that GetMulligunStr returns, both in
		// the log and in the RPC.
		case ConnectConfig.ApiType.BATTLE_RETLY_CARD:				// マリガン
			BattleData.ReciveData.MULLIGUN mulligun = GetReciveList(0).mulligun;
			TCGCommon.BattleDebugLog("SEND::MULLIGUN::RPC::" + mulligun.GetMulligunStr());
			// All sections of a C# switch share one declaration space, which is why each case
			// needs its own local name (saveRpc0 to saveRpc8); reusing one name would not compile.
			BattleData.SaveRpc saveRpc0 = new BattleData.SaveRpc ();
			saveRpc0.SetRpcName ("SendRetryRPC");
			saveRpc0.SetMulligunStr (mulligun.GetMulligunStr ());
			photonControl.StartRpc (saveRpc0);
			break;
		case ConnectConfig.ApiType.BATTLE_REBOOT_PHASE:				// レガシーを引く
			BattleData.ReciveData.REBOOT reboot = GetReciveList(0).reboot;
			TCGCommon.BattleDebugLog("SEND::REBOOT::RPC::" + reboot.GetRebootType());
			BattleData.SaveRpc saveRpc1 = new BattleData.SaveRpc ();
			saveRpc1.SetRpcName ("SendRebootRPC");
			saveRpc1.SetRebootType (reboot.GetRebootType ());
			photonControl.StartRpc (saveRpc1);
			break;
		// The summon RPC carries six values: cdid, pos, sid, oh, cho and sel.
		case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:				// ユニットを召喚する
			BattleData.ReciveData.SUMMON summon = GetReciveList(0).summon;
			TCGCommon.BattleDebugLog("SEND::SUMMON::RPC::" + summon.GetCdid() + "::" + summon.GetPos() + "::" + summon.GetSid() + "::" + summon.GetOh() + "::" + summon.GetSel());
			BattleData.SaveRpc saveRpc2 = new BattleData.SaveRpc ();
			saveRpc2.SetRpcName ("SendSummonRPC");
			saveRpc2.SetCdid (summon.GetCdid ());
			saveRpc2.SetPos (summon.GetPos ());
			saveRpc2.SetSid (summon.GetSid ());
			saveRpc2.SetOh (summon.GetOh ());
			// cho goes into the RPC even though the log line above prints only five of the six
			// values.
			saveRpc2.SetCho (summon.GetCho ());
			saveRpc2.SetSel (summon.GetSel ());
			photonControl.StartRpc (saveRpc2);

			break;
		case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:				// ユニット強化を実行する
			// A boost sends only the acting card (cdid) and the target (sid).
			BattleData.ReciveData.BOOST boost = GetReciveList(0).boost;
			TCGCommon.BattleDebugLog("SEND::BOOST::RPC::" + boost.GetCdid() + "::" + boost.GetSid());
			BattleData.SaveRpc saveRpc3 = new BattleData.SaveRpc ();
			saveRpc3.SetRpcName ("SendBoostRPC");
			saveRpc3.SetCdid (boost.GetCdid ());
			saveRpc3.SetSid (boost.GetSid ());
			photonControl.StartRpc (saveRpc3);

			break;
		case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:				// ユニット攻撃を実行する
			// An attack sends the attacking card, the sel value and the target sid, in the same
			// order the log prints them.
			BattleData.ReciveData.ATTACK attack = GetReciveList(0).attack;
			TCGCommon.BattleDebugLog("SEND::ATTACK::RPC::" + attack.GetCdid() + "::" + attack.GetSel() + "::" + attack.GetSid());
			BattleData.SaveRpc saveRpc4 = new BattleData.SaveRpc ();
			saveRpc4.SetRpcName ("SendAttackRPC");
			saveRpc4.SetCdid (attack.GetCdid ());
			saveRpc4.SetSel (attack.GetSel ());
			saveRpc4.SetSid (attack.GetSid ());
			photonControl.StartRpc (saveRpc4);

			break;
		// Both spell use and card selection fall through to this section, so both read the spell
		// member and send the same "SendSpellRPC" message.
		case ConnectConfig.ApiType.BATTLE_USE_SPELL:				// スペル使用
		case ConnectConfig.ApiType.BATTLE_SELECT_CARD:
			BattleData.ReciveData.SPELL spell = GetReciveList(0).spell;
			TCGCommon.BattleDebugLog("SEND::SPELL::RPC::" + spell.GetCdid() + "::" + spell.GetSel() + "::" + spell.GetSid() + "::" + spell.GetOh());
			BattleData.SaveRpc saveRpc5 = new BattleData.SaveRpc ();
			saveRpc5.SetRpcName ("SendSpellRPC");
			saveRpc5.SetCdid (spell.GetCdid ());
			saveRpc5.SetSel (spell.GetSel ());
			saveRpc5.SetSid (spell.GetSid ());
			saveRpc5.SetOh (spell.GetOh ());
			saveRpc5.SetCho (spell.GetCho ());
			photonControl.StartRpc (saveRpc5);
			break;
		// A trap needs only the card id, so it is the smallest payload after the mulligan and the
		// reboot.
		case ConnectConfig.ApiType.BATTLE_SET_TRAP:					// トラップカードをセットする
			BattleData.ReciveData.TRAP trap = GetReciveList(0).trap;
			TCGCommon.BattleDebugLog("SEND::TRAP::RPC::" + trap.GetCdid());
			BattleData.SaveRpc saveRpc6 = new BattleData.SaveRpc ();
			saveRpc6.SetRpcName ("SendTrapRPC");
			saveRpc6.SetCdid (trap.GetCdid ());
			photonControl.StartRpc (saveRpc6);
			break;

		// The ability RPC carries the ability id as well as cdid, sel and sid, so the receiver can
		// tell which of a card's abilities was used.
		case ConnectConfig.ApiType.BATTLE_USE_ABILITY:				// アビリティ使用
			BattleData.ReciveData.ABILITY ability = GetReciveList(0).ability;
			TCGCommon.BattleDebugLog("SEND::ABILITY::RPC::" + ability.GetCdid() + "::" + ability.GetSel() + "::" + ability.GetSid() + "::" + ability.GetAbilityID() + "::");
			BattleData.SaveRpc saveRpc7 = new BattleData.SaveRpc ();
			saveRpc7.SetRpcName ("SendAbilityRPC");
			saveRpc7.SetCdid (ability.GetCdid ());
			saveRpc7.SetSel (ability.GetSel ());
			saveRpc7.SetSid (ability.GetSid ());
			saveRpc7.SetAbilityId (ability.GetAbilityID ());
			photonControl.StartRpc (saveRpc7);
			break;

		// Any api value without a case, such as a phase or turn-end API, still sends an RPC, named
		// "SendRpcF" and carrying no payload, so the remote side hears about every call.
		default:													// 予期せぬエラー
			BattleData.SaveRpc saveRpc8 = new BattleData.SaveRpc ();
			saveRpc8.SetRpcName ("SendRpcF");
			photonControl.StartRpc (saveRpc8);
			break;
		}
	}

	/// <summary> エモート用通信 /// </summary>
	/// <param name="type_">0:送信、1：受信</param>
	/// <param name="emotes">エモート種別</param>
	public void EmotesRpc(int type_,TCGCommon.EMOTES emotes){
		// type_ values other than 0 and 1 match no case and do nothing.
		switch (type_) {
		case 0:		// 送信
			// Sending puts the enum's integer value into the SaveRpc, so both sides must share the
			// same EMOTES numbering.
			BattleData.SaveRpc saveRpc = new BattleData.SaveRpc ();
			saveRpc.SetRpcName ("SendEmotesRpc");
			saveRpc.SetEmotes ((int)emotes);
			photonControl.StartRpc (saveRpc);
			break;
		case 1:		// 受信
			// The enum is cast to int and widened to long because SwitchUI takes its extra
			// argument as a long; for example an emote with value 3 arrives as 3L.
			long value = (int)emotes;
			// STATUS.MAX, null and Vector3.zero fill the parameters this UI state does not use, so
			// only the emote value matters.
			uiControl.SwitchUI(UIControl.UI_STATE.EMOTES_ENEMY_IN, STATUS.MAX, null,Vector3.zero,value);
			break;
		}
	}

	///----------------------------------///
	/// 通信軒先関数
	///----------------------------------///

	#region DEBUG_RESETROOM
	/// <summary>
	/// 8．ルーム作成/遷移
	/// </summary>
	void DEBUG_RESET_ROOM (ConnectStatus stat, ref ConnectContainer container){
		// The handlers below share one shape. The caller runs INIT before the request, VALIDATE
		// (empty in every handler here), FINISH after a reply, or ERROR on failure.
		switch (stat) {
		// No form fields are added, so this request is sent with an empty post body.
		case ConnectStatus.INIT:
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			// The reply body is read from container.text, which must hold the JSON text by the
			// time FINISH runs.
			string json = container.text;
			// Besides a non-empty "data" member, this reply must have response_code "1" and status
			// "ok". Contains("data") is tested before "data" is indexed, and the && chain stops at
			// the first false test. A failed check leaves the stored data as it was.
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (connect_data ["response_code"].ToString () == "1" && 
				connect_data ["status"].ToString () == "ok" && 
				((IDictionary)connect_data).Contains ("data") && 
				connect_data ["data"] != null && 
				((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			} else {
				// 失敗
			}
			break;
		// Setting errorScene to null on the ref container clears the error target the caller would
		// otherwise use.
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_DEBUG_RESETROOM

	#region CREATE_GAME
	/// <summary>
	/// 11．ゲーム作成
	/// </summary>
	void CREATE_GAME (ConnectStatus stat, ref ConnectContainer container){
		// Builds the game-creation request from the two player ids in gameData, then stores the
		// reply only when it passes the same three-part success check as the room reset.
		switch (stat) {
		case ConnectStatus.INIT:
			TCGCommon.BattleDebugLog ("gameData.GetMID01()::" + gameData.GetMID01().ToString());
			TCGCommon.BattleDebugLog ("gameData.GetMID02()::" + gameData.GetMID02().ToString());
			// tp is always posted as the literal "0"; no other value is chosen here.
			container.post.Add ("tp", "0");
			// ""+value turns the numeric id into its decimal string, so an id of 1024 is posted as
			// "1024".
			container.post.Add ("mid1", ""+gameData.GetMID01());
			container.post.Add ("mid2", ""+gameData.GetMID02());
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			// The check below is the same full response_code, status and data test as
			// DEBUG_RESET_ROOM.
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (connect_data ["response_code"].ToString () == "1" && 
				connect_data ["status"].ToString () == "ok" && 
				((IDictionary)connect_data).Contains ("data") && 
				connect_data ["data"] != null && 
				((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			} else {
				// 失敗
			}
			break;
		// Clears the error target in the same way as the room reset handler.
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_CREATE_GAME

	#region GET_BATTLE_INIT
	/// <summary>
	/// 13．バトル開始データ取得
	/// </summary>
	void GET_BATTLE_INIT (ConnectStatus stat, ref ConnectContainer container){
		// Fetches the battle start data for the current game id.
		switch (stat) {
		case ConnectStatus.INIT:
			// A gid of 0 is taken to mean no game id yet, so the gid field is left out of the post
			// instead of being sent as "0".
			long gid = gameData.GetGID();
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("GET_BATTLE_INIT::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// Unlike the two handlers above, this check ignores response_code and status. Any
			// reply with a non-empty "data" member is stored, and an empty or missing one is
			// silently skipped.
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		// This ERROR branch does nothing, so container.errorScene keeps whatever value the caller
		// set.
		case ConnectStatus.ERROR:
			break;
		}
	}
	#endregion END_GET_BATTLE_INIT

	#region GET_BATTLE_DECKS
	/// <summary>
	/// 15．デッキ解析データ取得
	/// </summary>
	void GET_BATTLE_DECKS (ConnectStatus stat, ref ConnectContainer container){
		// Posts only gid, and only when it is nonzero, then stores a reply that has a non-empty
		// "data" member.
		switch (stat) {
		case ConnectStatus.INIT:
			long gid = gameData.GetGID();
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("GET_BATTLE_DECKS::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			// The reply is parsed only so "data" can be checked; SetConnectStr gets the original
			// JSON string, not the parsed object.
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_GET_BATTLE_DECKS

	#region DRAW_CRAD_FIRST
	/// <summary>
	/// 16．カードを引く（ゲーム開始時の10枚を引く）
	/// </summary>
	void DRAW_CRAD_FIRST (ConnectStatus stat, ref ConnectContainer container){
		// Requests the opening draw for the game in gid. It uses the same gid rule and the same
		// "data"-only success check as the two handlers above.
		switch (stat) {
		case ConnectStatus.INIT:
			long gid = gameData.GetGID();
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("DRAW_CRAD_FIRST::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_DRAW_CRAD_FIRST

	#region RETLY_CARD
	/// <summary>
	/// 19．マリガン実行
	/// </summary>
	void RETLY_CARD (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// sd marks which side acts. It is 0 when the first API entry's mid equals
			// gameData.GetMID01() and 1 for any other mid; for example, with MID01 = 42, a mid of
			// 42 gives "0" and a mid of 77 gives "1".
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			BattleData.ReciveData.MULLIGUN mulligun = GetReciveList (0).mulligun;
			// The mulligan string is posted as rcd exactly as GetMulligunStr returns it, the same
			// string SelectRPC sends over RPC for BATTLE_RETLY_CARD.
			string rcd = mulligun.GetMulligunStr ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("RETLY_CARD::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("RETLY_CARD::GetRcd::" + rcd);
			container.post.Add ("sd",""+sd);
			// sd and rcd are posted even when gid is 0; only gid depends on the zero test.
			container.post.Add ("rcd", rcd);			
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("RETLY_CARD::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_RETLY_CARD

	#region CHARGE_PHASE
	/// <summary>
	/// 20．チャージフェイズ終了
	/// </summary>
	void CHARGE_PHASE (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// The charge-phase request carries just the acting side and the game id.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("CHARGE_PHASE::GetSD::" + sd);
			container.post.Add ("sd", ""+sd);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("CHARGE_PHASE::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_CHARGE_PHASE

	#region DRAW_CARD
	/// <summary>
	/// 21．ドローフェイズ終了
	/// </summary>
	void DRAW_CARD (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Same fields as CHARGE_PHASE. The two requests differ only in the API they are run
			// for.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("DRAW_CARD::GetSD::" + sd);
			container.post.Add ("sd", ""+sd);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("DRAW_CARD::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_DRAW_CARD

	#region REBOOT_PHASE
	/// <summary>
	/// 22．リブートフェイズ終了
	/// </summary>
	void REBOOT_PHASE (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// サーバサイド:mid_1(先攻)、mid_2(後攻)
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			// The reboot type read from the received entry is posted as sel, the same value
			// SelectRPC sends as the reboot RPC payload.
			int sel = GetReciveList (0).reboot.GetRebootType ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("REBOOT_PHASE::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("REBOOT_PHASE::GetSEL::" + sel);
			container.post.Add ("sd",""+sd);
			container.post.Add ("sel",""+sel);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("REBOOT_PHASE::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_REBOOT_PHASE

	#region SUMMON_UNIT
	/// <summary>
	/// 23．ユニットカードを配置
	/// </summary>
	void SUMMON_UNIT (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// サーバサイド:mid_1(先攻)、mid_2(後攻)
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			// All six summon values come from GetReciveList(0).summon, so that entry must already
			// hold this summon when INIT runs.
			long cdid = GetReciveList (0).summon.GetCdid ();
			int pos = GetReciveList (0).summon.GetPos ();
			// The summon's sid is posted under the field name target_card_id.
			long target_card_id = GetReciveList (0).summon.GetSid ();
			int oh = GetReciveList (0).summon.GetOh ();
			int cho = GetReciveList (0).summon.GetCho ();
			int sel = GetReciveList (0).summon.GetSel ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetCDID::" + cdid);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetPOS::" + pos);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetSID::" + target_card_id);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetOH::" + oh);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetCHO::" + cho);
			TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetSEL::" + sel);
			// Builds one multi-line log of the summoned card's base data from
			// GetBaseCardData(cdid), one "NAME::value" line per field.
			string debuglog = "-----------------------------------------SUMMON_DATA::\n";
			BattleData.CARDDATA cardData = GetBaseCardData (cdid);
			debuglog = debuglog + "GETID::"+cardData.GetId()+"\n";
			debuglog = debuglog + "GETMID::"+cardData.GetMID()+"\n";
			debuglog = debuglog + "GETNAME::"+cardData.GetName()+"\n";
			debuglog = debuglog + "GetComment_1::"+cardData.GetComment(0)+"\n";
			debuglog = debuglog + "GetComment_2::"+cardData.GetComment(1)+"\n";
			debuglog = debuglog + "GetRAREID::"+cardData.GetRareID()+"\n";
			debuglog = debuglog + "GetCountryID::"+cardData.GetCountryID()+"\n";
			debuglog = debuglog + "GetTypeID::"+cardData.GetTypeID()+"\n";
			debuglog = debuglog + "GetKindID::"+cardData.GetKindID()+"\n";
			debuglog = debuglog + "GetSubjectID::"+cardData.GetSubjectID()+"\n";
			// Cost, HP and power are read through GetNow, so the log shows the card's current
			// values for those stats.
			debuglog = debuglog + "GetCost::"+cardData.GetNow(BattleData.STATUS_UPDATE.COST)+"\n";
			debuglog = debuglog + "GetHp::"+cardData.GetNow(BattleData.STATUS_UPDATE.HP)+"\n";
			debuglog = debuglog + "GetAtk::"+cardData.GetNow(BattleData.STATUS_UPDATE.POWER)+"\n";
			// When GetKeyWordIDS(0) returns null, the empty array makes the loop below run zero
			// times instead of reading Length on null.
			long[] dummy = new long[0];
			var keywords = cardData.GetKeyWordIDS(0)==null?dummy:cardData.GetKeyWordIDS(0);
			for (int i = 0; i < keywords.Length; i++) {
				// Each keyword id is cast to the CARDKEYWORD enum for its name. An id with no enum
				// member prints as its number, and no newline separates the entries.
				debuglog = debuglog + "GetKeyWord::"+((TCGCommon.CARDKEYWORD)keywords[i]).ToString();
			}
			TCGCommon.BattleDebugLog (debuglog);
			
			// Posting starts only after the log is built, so the card lookup above runs on every
			// summon request.
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			container.post.Add ("pos",""+pos);
			container.post.Add ("target_card_id",""+target_card_id);
			container.post.Add ("oh",""+oh);
			container.post.Add ("cho",""+cho);
			container.post.Add ("sel",""+sel);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("SUMMON_UNIT::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_SUMMON_UNIT

	#region ATTACK
	/// <summary>
	/// 25．攻撃をする
	/// </summary>
	void ATTACK (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Both debug helpers are called before either list is read.
			DebugApiList ();
			DebugReciveList ();
			// The attack request posts sd, the attacking cdid, sel and the target sid as
			// target_card_id.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long cdid = GetReciveList (0).attack.GetCdid ();
			int sel = GetReciveList (0).attack.GetSel ();
			long target_card_id = GetReciveList (0).attack.GetSid ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("ATTACK::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("ATTACK::GetCDID::" + cdid);
			TCGCommon.BattleDebugLog ("ATTACK::GetSEL::" + sel);
			TCGCommon.BattleDebugLog ("ATTACK::GetSID::" + target_card_id);
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			container.post.Add ("sel",""+sel);
			container.post.Add ("target_card_id",""+target_card_id);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("ATTACK::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_ATTACK

	#region BOOST_UNIT
	/// <summary>
	/// 26．強化をする
	/// </summary>
	void BOOST_UNIT (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// A boost posts the acting card and its target under the same field names that
			// SUMMON_UNIT and ATTACK use.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long cdid = GetReciveList (0).boost.GetCdid ();
			long target_card_id = GetReciveList (0).boost.GetSid ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("BOOST_UNIT::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("BOOST_UNIT::GetCDID::" + cdid);
			TCGCommon.BattleDebugLog ("BOOST_UNIT::GetSID::" + target_card_id);
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			container.post.Add ("target_card_id",""+target_card_id);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("BOOST_UNIT::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_BOOST_UNIT

	#region USE_SPELL
	/// <summary>
	/// 27．スペルを使用
	/// </summary>
	void USE_SPELL (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// サーバサイド:mid_1(先攻)、mid_2(後攻)
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			// The spell values come from the spell member, which BATTLE_SELECT_CARD also uses in
			// SelectRPC.
			long cdid = GetReciveList (0).spell.GetCdid ();
			int sel = GetReciveList (0).spell.GetSel ();
			long target_card_id = GetReciveList (0).spell.GetSid ();
			int oh = GetReciveList (0).spell.GetOh ();
			int cho = GetReciveList (0).spell.GetCho ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("USE_SPELL::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("USE_SPELL::GetCDID::" + cdid);
			TCGCommon.BattleDebugLog ("USE_SPELL::GetSEL::" + sel);
			TCGCommon.BattleDebugLog ("USE_SPELL::GetSID::" + target_card_id);
			TCGCommon.BattleDebugLog ("USE_SPELL::GetOH::" + oh);
			TCGCommon.BattleDebugLog ("USE_SPELL::GetCHO::" + cho);
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			container.post.Add ("sel",""+sel);
			container.post.Add ("target_card_id",""+target_card_id);
			// The posted spell fields are sd, cdid, sel, target_card_id and cho, plus gid when it
			// is nonzero.
			container.post.Add ("cho",""+cho);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("USE_SPELL::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion USE_SPELL

	#region USE_PON
	/// <summary>
	/// 28．ポンをする
	/// </summary>
	void USE_PON (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// サーバサイド:mid_1(先攻)、mid_2(後攻)
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("USE_PON::GetSD::" + sd);
			container.post.Add ("sd",""+sd);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("USE_PON::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_USE_PON

	#region SET_TRAP
	/// <summary>
	/// 29．トラップをセット
	/// </summary>
	void SET_TRAP (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Setting a trap posts the side and the card id; no target is involved.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long cdid = GetReciveList (0).trap.GetCdid ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("SET_TRAP::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("SET_TRAP::GetCDID::" + cdid);
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("SET_TRAP::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_SET_TRAP

	#region TURN_END
	/// <summary>
	/// 30．ターン終了
	/// </summary>
	void TURN_END (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Turn end posts the same sd and gid fields as the phase requests.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("TURN_END::GetSD::" + sd);
			container.post.Add ("sd",""+sd);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("TURN_END::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_TURN_END

	#region GIVE_UP
	/// <summary>
	/// 31．降参
	/// </summary>
	void GIVE_UP (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Surrender sends no side value, only gid when it is nonzero, so the server relies on
			// the game id alone.
			long gid = gameData.GetGID();
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("GIVE_UP::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_GIVE_UP

	#region DIS_CONNECT
	/// <summary>
	/// 32．通信切断
	/// </summary>
	void DIS_CONNECT (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// The disconnect request is built like GIVE_UP, posting only gid.
			long gid = gameData.GetGID();
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("DIS_CONNECT::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_DIS_CONNECT

	#region COM_ACTION
	/// <summary>
	/// 33．相手フェイズが終わったことをサーバから確認する
	/// </summary>
	void COM_ACTION (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// Confirms with the server that the opponent's phase is over. sd is computed from the
			// first API entry, as in the other action requests.
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("COM_ACTION::GetSD::" + sd);
			container.post.Add ("sd",""+sd);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("COM_ACTION::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_COM_ACTION

	#region USE_ABILITY
	/// <summary>
	/// 34．アビリティ使用APIを叩く
	/// </summary>
	void USE_ABILITY (ConnectStatus stat, ref ConnectContainer container){
		switch (stat) {
		case ConnectStatus.INIT:
			// サーバサイド:mid_1(先攻)、mid_2(後攻)
			int sd = GetApiList (0).GetMid()==gameData.GetMID01()?0:1;
			// Besides the card, selection and target, the ability request posts ability_id, the
			// same value SelectRPC sends as the ability RPC.
			long cdid = GetReciveList (0).ability.GetCdid ();
			int sel = GetReciveList (0).ability.GetSel ();
			long target_card_id = GetReciveList (0).ability.GetSid ();
			int  ability_id = GetReciveList (0).ability.GetAbilityID ();
			long gid = gameData.GetGID();
			TCGCommon.BattleDebugLog ("USE_ABILITY::GetSD::" + sd);
			TCGCommon.BattleDebugLog ("USE_ABILITY::GetCDID::" + cdid);
			TCGCommon.BattleDebugLog ("USE_ABILITY::GetSEL::" + sel);
			TCGCommon.BattleDebugLog ("USE_ABILITY::GetSID::" + target_card_id);
			TCGCommon.BattleDebugLog ("USE_ABILITY::GetAbilityID::" + ability_id);
			container.post.Add ("sd",""+sd);
			container.post.Add ("cdid",""+cdid);
			container.post.Add ("sel",""+sel);
			container.post.Add ("target_card_id",""+target_card_id);
			// ability_id is an int, so it is posted as a decimal string, for example 12 becomes
			// "12".
			container.post.Add ("ability_id",""+ability_id);
			if (gid != 0) {
				TCGCommon.BattleDebugLog ("USE_ABILITY::GetGID::" + gid);
				container.post.Add ("gid", ""+gid);
			}
			break;
		case ConnectStatus.VALIDATE:
			break;
		case ConnectStatus.FINISH:
			// As in the other battle handlers, only the presence of a non-empty "data" member
			// decides whether the reply is stored.
			string json = container.text;
			JsonData connect_data = JsonMapper.ToObject (json);
			// 成功時格納データ格納
			if (((IDictionary)connect_data).Contains ("data") && connect_data ["data"] != null && ((ICollection)connect_data ["data"]).Count != 0) {
				// 必要データを格納する
				SetConnectStr (json);
			}
			break;
		// Clears the error target so the caller does not go to the error scene for this request.
		case ConnectStatus.ERROR:
			// フラグクリア
			container.errorScene = null;
			break;
		}
	}
	#endregion END_USE_ABILITY
}
