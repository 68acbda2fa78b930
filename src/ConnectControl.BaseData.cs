/*
 * Builds the form posts for the select-card, debug-draw and debug-status requests, and folds a
 * battle server's JSON reply into the client's battle state. Each of the three handlers switches
 * on ConnectStatus. INIT adds fields to container.post, FINISH keeps a reply whose "data" part is
 * non-empty through SetConnectStr, and ERROR clears container.errorScene. UpdataBaseData rejects a
 * reply without usable "data" and then branches on the current api: game info, player setup, decks
 * and queued commands. After that it applies the shared sections: reboot_flag, players, btl_logs,
 * skl_exp and trg_exp. It then starts the command coroutine and raises the update flag.
 * SetConnectStr and SetConnectByte keep connectStr and connectByte in step with each other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;			// 'using'は、後に指定された名前空間が使うことを宣言する

using LitJson;

public partial class ConnectControl : AppBaseControl {

    /********************************************************************/
    // SelectCard
    /********************************************************************/
	//	カード選択
	void SELECT_CARD(  ConnectStatus   stat,
                        ref ConnectContainer container)
	{
        // Called once per connection stage, so each case only touches the container for that stage
        // and the stages share no local state.
        switch( stat )
        {
            case ConnectStatus.INIT:
                {
                    // sd is 0 when the mid of the first API entry equals gameData's MID01,
                    // otherwise 1; for example, a matching mid posts "0". GetApiList(0) and
                    // GetReciveList(0) need at least one entry each.
                    int    sd    = (GetApiList(0).GetMid() == gameData.GetMID01()) ? 0 : 1;
                    long   cdid  = GetReciveList(0).spell.GetCdid();
                    long   gid   = gameData.GetGID();
                        
                    TCGCommon.BattleDebugLog("USE_SPELL::GetSD::"   + sd.ToString());
                    TCGCommon.BattleDebugLog("USE_SPELL::GetCDID::" + cdid.ToString());

                    // Posted values are strings, so numbers are sent in their ToString form.
                    container.post.Add("sd",   sd.ToString());
                    container.post.Add("cdid", cdid.ToString());
                    // gid is posted only when it is nonzero, so while GetGID() is still 0 the
                    // request carries no gid field.
                    if( gid != 0 ) {
                        TCGCommon.BattleDebugLog("USE_SPELL::GetGID::" + gid.ToString());
                        container.post.Add("gid",  gid.ToString());
                    }
                    break;
                }

            // VALIDATE needs nothing from this request and passes straight through.
            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                {
                    // container.text is the raw reply body; it is parsed only here, to check its
                    // "data" part before the whole string is stored.
                    string      resStr  = container.text;
	                JsonData	resData	= JsonMapper.ToObject(resStr);

	                // The reply is kept only when "data" exists, is not null and has at least one
	                // member; otherwise connectStr and connectByte keep their earlier values.
	                if( ((IDictionary)resData).Contains("data") && resData["data"] != null && resData["data"].Count != 0 ) {
                        SetConnectStr(resStr);
		            }
                    break;
                }

            case ConnectStatus.ERROR:
                // On failure the container is left with no error scene set.
                container.errorScene = null;
                break;
        }
	}

    /********************************************************************/
    // DEBUG.DRAW
    /********************************************************************/
	void DEBUG_DRAW_OS(	ConnectStatus   stat,
                        ref ConnectContainer container)
	{
        switch( stat )
        {
            case ConnectStatus.INIT:
                {
                    // The debug draw string is taken from DebugControl and then cleared below, so
                    // the same string is posted only once. It is cleared during INIT, before any
                    // reply arrives.
                    string cds      = DebugControl.self.GetDrawStr();
                    long   gid      = gameData.GetGID();
                        
                    // cds is posted as it stands, even when it is empty.
                    container.post.Add("cds",   cds);

                    TCGCommon.BattleDebugLog("DEBUG_DRAW_OS::cds::" + cds);
                    DebugControl.self.SetDrawStr(string.Empty);
                        
                    if( gid != 0 ) {
                        TCGCommon.BattleDebugLog("DEBUG_DRAW_OS::GetGID::" + gid.ToString());
                        container.post.Add("gid",  gid.ToString());
                    }
                    break;
                }

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                {
                    string      resStr  = container.text;
	                JsonData	resData	= JsonMapper.ToObject(resStr);

	                // Same check as in SELECT_CARD: only a non-empty "data" part reaches
	                // SetConnectStr.
	                if( ((IDictionary)resData).Contains("data") && resData["data"] != null && resData["data"].Count != 0 ) {
                        SetConnectStr(resStr);
		            }
                    break;
                }

            case ConnectStatus.ERROR:
                // ERROR handling matches the other handlers: errorScene is nulled and nothing else
                // changes.
                container.errorScene = null;
                break;
        }
	}
    
    /********************************************************************/
    // DEBUG.STATUS
    /********************************************************************/
	void DEBUG_STATUS(	ConnectStatus   stat,
                        ref ConnectContainer container)
	{
        switch( stat )
        {
            case ConnectStatus.INIT:
                {
                    // Six pending debug status values are read from DebugControl, posted, and then
                    // reset to 0. A later DEBUG_STATUS request without new settings therefore
                    // posts six zeros.
                    int   ad_mem   = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.MEMORY_ADD );
                    int   ch_mem   = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.MEMORY_CHARGE );
                    int   ad_pon   = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.PON_ADD );
                    int   re_pon   = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.PON_RECOVER );
                    int   st_hp    = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.HP_SET );
                    int   oh_re    = DebugControl.self.GetStatusApi( DebugControl.STATUS_API.OH_RECOVER );
                    long  gid      = gameData.GetGID();
                        
                    container.post.Add("ad_mem",  ad_mem.ToString());
                    container.post.Add("ch_mem",  ch_mem.ToString());
                    container.post.Add("ad_pon",  ad_pon.ToString());
                    container.post.Add("re_pon",  re_pon.ToString());
                    container.post.Add("st_hp",   st_hp.ToString());
                    container.post.Add("oh_re",   oh_re.ToString());

                    TCGCommon.BattleDebugLog("DEBUG_STATUS::ad_mem::" + ad_mem.ToString());
                    TCGCommon.BattleDebugLog("DEBUG_STATUS::ch_mem::" + ch_mem.ToString());
                    TCGCommon.BattleDebugLog("DEBUG_STATUS::ad_pon::" + ad_pon.ToString());
                    TCGCommon.BattleDebugLog("DEBUG_STATUS::re_pon::" + re_pon.ToString());
                    TCGCommon.BattleDebugLog("DEBUG_STATUS::st_hp::"  + st_hp.ToString());
                    TCGCommon.BattleDebugLog("DEBUG_STATUS::oh_re::"  + oh_re.ToString());
                        
                    // The reset happens at INIT, before the reply is known, so a failed request
                    // still clears the pending values.
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.MEMORY_ADD,     0 );
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.MEMORY_CHARGE,  0 );
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.PON_ADD,        0 );
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.PON_RECOVER,    0 );
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.HP_SET,         0 );
                    DebugControl.self.SetStatusApi( DebugControl.STATUS_API.OH_RECOVER,     0 );
                        
                    if( gid != 0 ) {
                        TCGCommon.BattleDebugLog("DEBUG_STATUS::GetGID::" + gid.ToString());
                        container.post.Add("gid",  gid.ToString());
                    }
                    break;
                }

            case ConnectStatus.VALIDATE:
                break;

            case ConnectStatus.FINISH:
                {
                    string      resStr  = container.text;
	                JsonData	resData	= JsonMapper.ToObject(resStr);

	                if( ((IDictionary)resData).Contains("data") && resData["data"] != null && resData["data"].Count != 0 ) {
                        SetConnectStr(resStr);
		            }
                    break;
                }

            case ConnectStatus.ERROR:
                container.errorScene = null;
                break;
        }
	}

    /********************************************************************/
    // STATE.UpdataBaseData
    /********************************************************************/
    public void UpdataBaseData( string res )
    {

		// The full reply is logged before any parsing, so a reply that fails to parse still shows
		// in the battle log.
		TCGCommon.BattleDebugLog(res);

	    // Parses the reply; the data, api and common sections below all read from this one parsed
	    // tree.
	    JsonData	data	= JsonMapper.ToObject(res);

	    //	error 受信
	    if(!((IDictionary)data).Contains("data")) {
            SetConnectState(CONNECT.ERROR);
		    return;
	    }
	    // A "data" key whose value is null counts as an error, just as a missing key does.
	    if(data["data"]==null) {
            SetConnectState(CONNECT.ERROR);
		    return;
	    }
		

	    // An empty "data" object or array counts as an error too. Each of these early returns
	    // skips StartCommondCor and SetUpdataCmdF at the end.
	    if(data["data"].Count==0) {
            SetConnectState(CONNECT.ERROR);
		    return;
	    }
	    // From here res holds only the "data" part as JSON text; several cases below deserialize
	    // from it, and the loops later reuse the variable for logging.
	    res	= JsonMapper.ToJson(data["data"]).ToString();
	    TCGCommon.BattleDebugLog("UpdataBaseData::"+res);

	    // api is the type of the request this reply answers. Any value not listed here skips the
	    // switch and goes straight to the shared sections.
	    switch(api) {

				
												//	TCG::戦闘情報::対戦開始時情報：ゲーム情報
		    case ConnectConfig.ApiType.BATTLE_CREATE_GAME:	
                {
                    //  GAMEDATA
			        BattleData.GAMEDATA    gData	    = JsonMapper.ToObject<BattleData.GAMEDATA>(res);
			        // gameData is replaced by a new GAMEDATA built from the deserialized one, not
			        // updated field by field.
			        gameData	            = new BattleData.GAMEDATA( gData );
							
			        break;

                }
				
												//	TCG::戦闘情報::対戦開始時情報：初期情報
		    case ConnectConfig.ApiType.BATTLE_GET_INIT:		
                {
			        //	エラー
			        if(((IDictionary)data).Contains("status") && data["status"].ToString()=="ng") {
                        // A top-level status of "ng" sets the error state, but break only leaves
                        // the switch, so the shared sections below still run on this reply.
                        SetConnectState(CONNECT.ERROR);
				        break;
			        }

			        //	m1/m2
			        gameData.SetNowMID();
			        // Both gameData calls run before the two player entries are read.
			        gameData.SetErrorMid();

                    TCGCommon.BattleDebugLog("UpdataBaseData::"+api.ToString()+"::"+res);

                    // One PCDATA serves as scratch for both sides; each pass stores a new PCDATA
                    // built from it in pcData[i].
                    BattleData.PCDATA	pData	= new BattleData.PCDATA();
			        for(int i=0;i<2;i++) {
						
				        // i = 0 reads "m1" into pcData[0] and i = 1 reads "m2" into pcData[1], so
				        // the slot follows the key, not which side is the local player.
				        string		m	= i==0 ? "m1" : "m2";
						
					    res			= JsonMapper.ToJson(data["data"][m]).ToString();
					    TCGCommon.BattleDebugLog("UpdataBaseData::"+api.ToString()+"::"+res);					

						// These fields are required: each one is indexed and parsed directly, and
						// non-numeric text throws and ends the update.
						long		mid				= long.Parse(      data["data"][m]["mid"].ToString() );
						string		name			=                  data["data"][m]["name"].ToString();
						long		country_id		= long.Parse(      data["data"][m]["country_id"].ToString() );
						long		rank_id			= long.Parse(      data["data"][m]["rank_id"].ToString() );
						long		avatar_id		= long.Parse(      data["data"][m]["avatar_id"].ToString() );
						long		floor_mat_id	= long.Parse(      data["data"][m]["floor_mat_id"].ToString() );
						long		sleeve_id		= long.Parse(      data["data"][m]["sleeve_id"].ToString() );

						int			first			= int.Parse(       data["data"][m]["first"].ToString() );
						int			hp				= int.Parse(       data["data"][m]["hp"].ToString() );
						int			pon_count		= int.Parse(       data["data"][m]["pon_count"].ToString() );
						int			pon_count_use	= int.Parse(       data["data"][m]["pon_count_use"].ToString() );
						int			memory			= int.Parse(       data["data"][m]["memory"].ToString() );
						int			memory_max		= int.Parse(       data["data"][m]["memory_max"].ToString() );
						int			over_heat_use	= int.Parse(       data["data"][m]["over_heat_use"].ToString() );
						int			btl_point		= int.Parse(       data["data"][m]["btl_point"].ToString() );
						int			title			= int.Parse(       data["data"][m]["title"].ToString() );
						int			wins			= int.Parse(       data["data"][m]["wins"].ToString() );
						// rp_rank and up_brain are optional and fall back to 0 when the key is
						// absent.
						int			regal_rank		= ((IDictionary)data["data"][m]).Contains("rp_rank")   ? int.Parse( data["data"][m]["rp_rank"].ToString() )   : 0;
						int			brain_flag		= ((IDictionary)data["data"][m]).Contains("up_brain")  ? int.Parse( data["data"][m]["up_brain"].ToString() )  : 0;

						pData.SetLong(	BattleData.PCDATA.LONG.MID,				        mid				);
						pData.SetString(BattleData.PCDATA.STRING.NAME,				    name			);
						pData.SetLong(	BattleData.PCDATA.LONG.CONTRY_ID,				country_id		);
						pData.SetLong(	BattleData.PCDATA.LONG.RANK_ID,				    rank_id			);
						pData.SetLong(	BattleData.PCDATA.LONG.AVATAR_ID,				avatar_id		);
						pData.SetLong(	BattleData.PCDATA.LONG.FLOOR_MAT_ID,			floor_mat_id	);
						pData.SetLong(	BattleData.PCDATA.LONG.SLEEVE_ID,				sleeve_id		);

						pData.SetInt(	BattleData.PCDATA.INTGER.FIRST,					first			);
						pData.SetInt(	BattleData.PCDATA.INTGER.HP,					    hp				);
						pData.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT,				pon_count		);
						pData.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT_USE,			pon_count_use	);
						pData.SetInt(	BattleData.PCDATA.INTGER.MEMORY,				memory			);
						pData.SetInt(	BattleData.PCDATA.INTGER.MEMORY_MAX,			memory_max		);
						pData.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,			over_heat_use	);
						pData.SetInt(	BattleData.PCDATA.INTGER.BTL_POINT,				btl_point		);
						pData.SetInt(	BattleData.PCDATA.INTGER.TITLE,				    title			);
						pData.SetInt(	BattleData.PCDATA.INTGER.WINS,					wins			);
						pData.SetInt(	BattleData.PCDATA.INTGER.REGAL_RANK,			regal_rank		);
						pData.SetInt(	BattleData.PCDATA.INTGER.BRAIN_FLAG,		    brain_flag		);
						
                         
                        // pon_explain must be a JSON array. Its elements are copied in order into
                        // narr, and an empty array gives an empty string array.
                        int length  = data["data"][m]["pon_explain"].Count;
                        string[]    narr    = new string[length];        // 配列。
                        for(int j = 0; j < length; ++j) {
						    narr[j] = data["data"][m]["pon_explain"][j].ToString();
                        }

                        pData.SetSoulBusrtTexts(narr);
						    
                        // After this, pData is reused for the next side; fields set for "m1"
                        // remain on it until "m2" sets them again.
                        pcData[i]   = new BattleData.PCDATA(pData);
			        }

			        break;
                }

												//	TCG::戦闘情報::対戦開始時情報：手札・デッキ情報
		    case ConnectConfig.ApiType.BATTLE_GET_DECKS:	
                {
			        //	エラー
			        if(((IDictionary)data).Contains("status") && data["status"].ToString()=="ng") {
                        SetConnectState(CONNECT.ERROR);
				        break;
			        }

			        // res still holds the "data" part from above, so deck["m1"] and deck["m2"] are
			        // the two sides' card arrays.
			        JsonData  deck	= JsonMapper.ToObject(res);
			        for(int i=0;i<2;i++) {
						
				        string		m	= i==0 ? "m1" : "m2";
					
				        // cnt is the number of cards for this side; 0 cards means nothing is
				        // registered for it.
				        int		cnt	=	deck[m].Count;

				        // One CARDDATA per side is passed into SetCardData for every card and
				        // replaced by what it returns.
				        BattleData.CARDDATA		cData	= new BattleData.CARDDATA();
				        for(int j=0;j<cnt;j++) {

					        // Each card is turned back into its own JsonData d so SetCardData and
					        // the efid read work on that card alone.
					        res			= JsonMapper.ToJson(deck[m][j]).ToString();
					        JsonData  	d	= JsonMapper.ToObject(res);

                            cData = SetCardData(d, cData);          // InitApi.cs
                            // efIdMap is keyed by the card's MID, so two cards with the same MID
                            // leave the efid of the later one.
                            uiControl.efIdMap[cData.GetMID()] = long.Parse(d["efid"].ToString());

					        // Each card is registered by id for detail, card, texture (by MID) and
					        // voice data, in that order.
					        AddDetialData(cData.GetId());           // BaseCardControl.cs
                            AddCardData( cData.GetId(), cData);     // BaseCardControl.cs

					        AddTexData(  cData.GetMID());           // BaseCardControl.cs
					        AddVoiceData(cData.GetId());            // BaseCardControl.cs
				        }                    
			        }

			        break;


                }

		    // Every listed action API handles its reply the same way: data.cmd goes to
		    // UpdataCommond. These cases do not check the status field.
		    case ConnectConfig.ApiType.DEBUG_BATTLE_DRAW:		// カード引く(デバッグ)
		    case ConnectConfig.ApiType.DEBUG_BATTLE_STATUS:	    // ステータス処理(デバッグ)
		    case ConnectConfig.ApiType.BATTLE_DRAW_CARD_FIRST:	// 初手カード引く
		    case ConnectConfig.ApiType.BATTLE_RETLY_CARD:       // リトライカード引く
		    case ConnectConfig.ApiType.BATTLE_CHARGE_PHASE:		// チャージフェイズ終了
		    case ConnectConfig.ApiType.BATTLE_DRAW_CARD:		// ドローフェイズ終了
		    case ConnectConfig.ApiType.BATTLE_REBOOT_PHASE:		// リブートフェイズ終了
		    case ConnectConfig.ApiType.BATTLE_SUMMON_UNIT:		// 召喚実行
		    case ConnectConfig.ApiType.BATTLE_ATTACK_UNIT:		// 攻撃実行
		    case ConnectConfig.ApiType.BATTLE_BOOST_UNIT:		// ブースト実行
		    case ConnectConfig.ApiType.BATTLE_USE_SPELL:		    // 呪文実行
		    case ConnectConfig.ApiType.BATTLE_SET_TRAP:		    // トラップセット
		    case ConnectConfig.ApiType.BATTLE_USE_PON:		    // ポン実行
		    case ConnectConfig.ApiType.BATTLE_TURN_END:		    // エンド実行     
		    case ConnectConfig.ApiType.BATTLE_GIVE_UP:		    // ギブアップ実行
		    case ConnectConfig.ApiType.BATTLE_DISCONNECT:		// 切断音使用
		    case ConnectConfig.ApiType.BATTLE_USE_ABILITY:		// 能力発動        
		    case ConnectConfig.ApiType.BATTLE_SELECT_CARD:      // カード選択
                {
			        UpdataCommond(data["data"]["cmd"]);
			        break;
                }

		    case ConnectConfig.ApiType.BATTLE_COM_ACTION:		// コマンド取得
                // The "ng" check comes before the braced block; its break skips the command
                // building but not the shared sections.
                if(((IDictionary)data).Contains("status") && data["status"].ToString()=="ng") {
                    SetConnectState(CONNECT.ERROR);
				    break;
			    }
                {

                       
                    // cmd first points at the command object and is later rebound to its "post"
                    // child.
                    JsonData    cmd     = data["data"]["cmd"];

			        //	データ切り替え処理
			        string cmd_str      = JsonMapper.ToJson(cmd).ToString();
			        TCGCommon.BattleDebugLog("UpdataCommond::"+cmd_str);

			        // A missing "type" gives an empty key, which is not found in cmdBaseList, so
			        // cmdtype becomes COMMOND.MAX. A missing "mid" gives 0.
			        string cmd_basetype =   ((IDictionary)cmd).Contains("type")         ? cmd["type"].ToString()             : string.Empty;
			        long   mid          =   ((IDictionary)cmd).Contains("mid")          ? long.Parse(cmd["mid"].ToString())   : 0;
                    COMMOND cmdtype     =   cmdBaseList.ContainsKey(cmd_basetype) ? cmdBaseList[cmd_basetype] : COMMOND.MAX;
			        TCGCommon.BattleDebugLog("CMDTYPE::"+cmdtype.ToString()+cmd_str);

                    BattleData.CommondData    com_data    = null;

			        //	ポスト情報
			        string com_act  = ((IDictionary)cmd).Contains("act") ? cmd["act"].ToString() : string.Empty;
			        // Post values default to 0 and are only overwritten when a "post" object
			        // exists and holds the matching key.
			        int		sd      = 0;
			        long	cdid    = 0;
			        int		pos     = 0;
			        long	sid     = 0;
			        int		sel     = 0;
			        int		oh      = 0;
			        int		cho     = 0;
			        if(((IDictionary)cmd).Contains("post")) {
				        // From here cmd refers to the post object, so any later cmd lookup reads
				        // post fields, not the command's own.
				        cmd		= data["data"]["cmd"]["post"];
				        sd		= ((IDictionary)cmd).Contains("sd")		? int.Parse( cmd["sd"].ToString())		: 0;
				        cdid	= ((IDictionary)cmd).Contains("cdid")	? long.Parse(cmd["cdid"].ToString())	: 0;
				        pos		= ((IDictionary)cmd).Contains("pos")	? int.Parse( cmd["pos"].ToString())		: 0;
				        sid		= ((IDictionary)cmd).Contains("sid")	? long.Parse(cmd["sid"].ToString())		: 0;
				        sel		= ((IDictionary)cmd).Contains("sel")	? int.Parse( cmd["sel"].ToString())		: 0;
				        oh		= ((IDictionary)cmd).Contains("oh")		? int.Parse( cmd["oh"].ToString())		: 0;
				        cho		= ((IDictionary)cmd).Contains("cho")	? int.Parse( cmd["cho"].ToString())		: 0;
			        }

			        //	ポスト切り替え
                    COMMOND type    = ConnectControl.COMMOND.MAX;
                    // act picks the post command type; an empty or unlisted act leaves type at
                    // COMMOND.MAX. For example, "use_spell" gives USE_SPELL.
                    switch( com_act ) {
                        case "summon_unit"  : type  = ConnectControl.COMMOND.SUMMON_UNIT;   break;
                        case "attack_unit"  : type  = ConnectControl.COMMOND.ATTACK_UNIT;   break;
                        case "boost_unit"   : type  = ConnectControl.COMMOND.BOOST_UNIT;    break;
                        case "set_trap"     : type  = ConnectControl.COMMOND.SET_TRAP;      break;
                        case "use_spell"    : type  = ConnectControl.COMMOND.USE_SPELL;     break;
                        case "use_pon"      : type  = ConnectControl.COMMOND.USE_PON;       break;
                        case "turn_end"     : type  = ConnectControl.COMMOND.TURN_END;      break;
                    }

                    // The post values are passed in this fixed order: type, sd, cdid, pos, sid,
                    // sel, oh, cho.
                    BattleData.ComData.Com  com_post    = new BattleData.ComData.Com(
                                                                    type,
                                                                    sd,
                                                                    cdid, 
                                                                    pos,
                                                                    sid,
                                                                    sel,
                                                                    oh,
                                                                    cho );

			        // The queued command pairs the base type and mid from cmd with the post built
			        // above.
			        com_data    = new BattleData.ComData(
																cmdtype,
																mid,
                                                                com_post );

			        // The saved API and receive data are attached before the command is queued,
			        // and LastF is set to true.
			        com_data.SetApiData(		GetSaveApi() );
			        com_data.SetReciveData(		GetSaveRecive() );
			        com_data.SetLastF( true );

			        // The command only joins the list here; it is processed after StartCommondCor
			        // at the end of this method.
			        AddCommondList( com_data );


                }
			
			    break;
		    }

                
		    //	参照処理


		    //
		    //	共通データ参照
		    //
		    res = JsonMapper.ToJson(data["data"]).ToString();

		    // Shared section, reached for every api that got past the early returns. A missing
		    // reboot_flag counts as 0.
		    JsonData b_flag  = JsonMapper.ToObject(res);
		    TCGCommon.BattleDebugLog("UpdataReboot_flag::"+res);
		    // Only 0 turns charge skipping on. Any other value, for example 1 or 2, turns it off.
		    int jumpBreboot  = ((IDictionary)b_flag).Contains("reboot_flag")        ?   int.Parse( b_flag["reboot_flag"].ToString())       :   0;
		    if(jumpBreboot == 0) {  // 青ターン
                uiControl.SetChargeSkipF(true);
		    }
		    else {                  // 赤ターン
                uiControl.SetChargeSkipF(false);
		    }

		    //	参照処理

		    //
		    //	共通データ参照
		    //
		    res = JsonMapper.ToJson(data["data"]).ToString();
		    // The players section is skipped when the key is absent, and player data then keeps
		    // its current values.
		    JsonData		arg	= JsonMapper.ToObject(res);
		    if(((IDictionary)arg).Contains("players")) {
				
    //
    //	m1参照
    //
			    res = JsonMapper.ToJson(arg["players"]["m1"]).ToString();
			    TCGCommon.BattleDebugLog("UpdataBaseData::"+res);

			    long		mid				= long.Parse(		arg["players"]["m1"]["mid"].ToString());
			    int			hp				= int.Parse(		arg["players"]["m1"]["hp"].ToString());
			    int			pon_cnt			= int.Parse(		arg["players"]["m1"]["pon_cnt"].ToString());
			    int			pon_use			= int.Parse(		arg["players"]["m1"]["pon_use"].ToString());
			    int			mem_cur			= int.Parse(		arg["players"]["m1"]["mem_cur"].ToString());
			    int			mem_max			= int.Parse(		arg["players"]["m1"]["mem_max"].ToString());
			    // mem_bk is the only optional player field here and defaults to 0; the others
			    // throw if they are absent or non-numeric.
			    int			mem_bk			= ((IDictionary)arg["players"]["m1"]).Contains("mem_bk") ? int.Parse(arg["players"]["m1"]["mem_bk"].ToString()) : 0;
			    int			oh_use			= int.Parse(		arg["players"]["m1"]["oh_use"].ToString());
			    int			cnt_deck		= int.Parse(		arg["players"]["m1"]["cnt_deck"].ToString());
			    int			cnt_trush		= int.Parse(		arg["players"]["m1"]["cnt_trush"].ToString());
			    int			param			= int.Parse(		arg["players"]["m1"]["param"].ToString());

			    // The side is chosen by mid, not by key: "m1" goes to PLAYER when its mid equals
			    // GetMiD(), otherwise to ENEMY.
			    STATUS				stat	= (mid==GetMiD()) ?  STATUS.PLAYER : STATUS.ENEMY;					
			    // The current PCDATA is fetched, updated and written back with SetPcData, so
			    // fields not listed here keep their values.
			    BattleData.PCDATA		p_data	= GetPcData( stat );
			    p_data.SetInt(	BattleData.PCDATA.INTGER.HP,					hp			);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT,				pon_cnt		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT_USE,			pon_use		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY,				mem_cur		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY_MAX,			mem_max		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY_BREAK,			mem_bk		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.DECK_COUNT,			cnt_deck	);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.TRASH_COUNT,			cnt_trush	);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PARAM,				    param		);

			    if(stat==STATUS.PLAYER) {
				    // For the local player, the server's oh_use is stored when it is 1. Any other
				    // value is stored only when the local value is 2. Example: local 2 and server
				    // 0 gives 0; local 1 and server 0 keeps 1.
				    if(oh_use==1) {
					    p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,	oh_use		);
				    }
					else {
						if(p_data.GetInt( BattleData.PCDATA.INTGER.OVER_HEAT_USE )==2) {
							p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,	oh_use		);					
						}
					}
			    }
			    else {
				    // For the enemy, the server's oh_use is always stored.
				    p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,		oh_use		);				
			    }

			    SetPcData( stat, p_data );

    //
    //	m2参照
    //
			    res = JsonMapper.ToJson(arg["players"]["m2"]).ToString();
			    TCGCommon.BattleDebugLog("UpdataBaseData::"+res);
			    // "m2" is read the same way, reusing the variables from "m1", and its side is
			    // again chosen by mid.
			    mid				= long.Parse(		arg["players"]["m2"]["mid"].ToString());
			    hp				= int.Parse(		arg["players"]["m2"]["hp"].ToString());
			    pon_cnt			= int.Parse(		arg["players"]["m2"]["pon_cnt"].ToString());
			    pon_use			= int.Parse(		arg["players"]["m2"]["pon_use"].ToString());
			    mem_cur			= int.Parse(		arg["players"]["m2"]["mem_cur"].ToString());
			    mem_max			= int.Parse(		arg["players"]["m2"]["mem_max"].ToString());
			    mem_bk			= ((IDictionary)arg["players"]["m2"]).Contains("mem_bk") ? int.Parse(arg["players"]["m2"]["mem_bk"].ToString()) : 0;
			    oh_use			= int.Parse(		arg["players"]["m2"]["oh_use"].ToString());
			    cnt_deck		= int.Parse(		arg["players"]["m2"]["cnt_deck"].ToString());
			    cnt_trush		= int.Parse(		arg["players"]["m2"]["cnt_trush"].ToString());
			    param			= int.Parse(		arg["players"]["m2"]["param"].ToString());

			    stat			= (mid==GetMiD()) ?  STATUS.PLAYER : STATUS.ENEMY;					
			    p_data			= GetPcData( stat );
			    p_data.SetInt(	BattleData.PCDATA.INTGER.HP,					hp			);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT,				pon_cnt		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PON_COUNT_USE,			pon_use		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY,				mem_cur		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY_MAX,			mem_max		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.MEMORY_BREAK,			mem_bk		);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.DECK_COUNT,			cnt_deck	);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.TRASH_COUNT,			cnt_trush	);
			    p_data.SetInt(	BattleData.PCDATA.INTGER.PARAM,				    param		);

			    if(stat==STATUS.PLAYER) {
				    if(oh_use==1) {
					    p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,	oh_use		);
				    }
					else {
						if(p_data.GetInt( BattleData.PCDATA.INTGER.OVER_HEAT_USE )==2) {
							p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,	oh_use		);					
						}
					}				    
			    }
			    else {
				    p_data.SetInt(	BattleData.PCDATA.INTGER.OVER_HEAT_USE,		oh_use		);
			    }

			    SetPcData( stat, p_data );
			
		    }

    //
    //	バトルログ処理
    //
		    res = JsonMapper.ToJson(data["data"]).ToString();
		    JsonData		log	= JsonMapper.ToObject(res);
		    // Battle logs are optional; without the key no log entries are added.
		    if(((IDictionary)log).Contains("btl_logs")) {

			    res = JsonMapper.ToJson(log["btl_logs"]).ToString();
			    TCGCommon.BattleDebugLog("UpdataBattleLog::"+res);
			
			    int	cnt	= log["btl_logs"].Count;
			    // The array is walked from the last entry to the first, so with three entries
			    // AddLogList receives indices 2, 1 and then 0.
			    for(int i=(cnt-1);i>=0;i--) {
				    long	mid			= long.Parse(		log["btl_logs"][i]["mid"].ToString());
				    long	cdid		= long.Parse(		log["btl_logs"][i]["cdid"].ToString());
				    long	act_mid		= long.Parse(		log["btl_logs"][i]["act_mid"].ToString());
				    int		ind			= int.Parse(		log["btl_logs"][i]["ind"].ToString());
				    int		act			= int.Parse(		log["btl_logs"][i]["act"].ToString());

				    // vals may have any length; each entry becomes one long.
				    int		val_cnt		=                	log["btl_logs"][i]["vals"].Count;
				    long[]	vals		= new long[val_cnt];
				    for(int j=0;j<vals.Length;j++) {
					    // A null entry in vals is stored as 0 instead of being parsed.
					    vals[j]	= log["btl_logs"][i]["vals"][j]!=null ? long.Parse( log["btl_logs"][i]["vals"][j].ToString() ) : 0;
				    }
				    BattleData.LogData	l_data	= new BattleData.LogData( mid, cdid, act_mid, ind, act, vals );
				
				    AddLogList( l_data );
			    }
		    }

    //
    //	スキル値処理
    //
		    res = JsonMapper.ToJson(data["data"]).ToString();
		    JsonData		keyw	= JsonMapper.ToObject(res);

		    // Skill texts are matched by position: index i maps to CARDKEYWORD value i + 1, so
		    // index 0 gives keyword 1. A null entry stores an empty string.
		    if(((IDictionary)keyw).Contains("skl_exp")) {

			    res				= JsonMapper.ToJson(keyw["skl_exp"]).ToString();
			    TCGCommon.BattleDebugLog("UpdataBattleLog::"+res);
			
			    int	cnt	=  keyw["skl_exp"].Count;
			    for( int i = 0; i < cnt; i++ ) {

				    string	sval	= keyw["skl_exp"][i]	!= null ? keyw["skl_exp"][i].ToString() : string.Empty;

				    int					num	= i+1; 
				    TCGCommon.CARDKEYWORD		kw	= (TCGCommon.CARDKEYWORD)num;
				    // An index whose cast equals CARDKEYWORD.MAX is skipped rather than stored.
				    if(kw!=TCGCommon.CARDKEYWORD.MAX) {
					    SetKeyWordDic( kw, sval );
				    }
			    }
		    }
		    // Trigger texts use an offset of 2: index 0 maps to CARDTRIGGER value 2 and index 1 to
		    // value 3.
		    if(((IDictionary)keyw).Contains("trg_exp")) {
			
			    res				= JsonMapper.ToJson(keyw["trg_exp"]).ToString();
			    TCGCommon.BattleDebugLog("UpdataBattleLog::"+res);

			    int	cnt	=  keyw["trg_exp"].Count;
			    for(int i=0;i<cnt;i++) {

				    string	sval	=  keyw["trg_exp"][i].ToString();

				    int					num	= i+2; 
				    TCGCommon.CARDTRIGGER		kw	= (TCGCommon.CARDTRIGGER)num;
				    // As with keywords, a value equal to CARDTRIGGER.MAX is not stored.
				    if(kw!=TCGCommon.CARDTRIGGER.MAX) {
					    SetTriggerDic( kw, sval );
				    }
			    }
		    }

            // Runs only after every section above has been applied; an early return or a parse
            // exception skips both this call and the flag below.
            StartCommondCor();

            SetUpdataCmdF( true );
    }

    /********************************************************************/
    // SET 
    /********************************************************************/
    /// <summary>
    /// Connect情報をセットします。
    /// </summary>
    /// <param name="str_">Str_.</param>
    public void SetConnectStr( string str_ ) {

        // Only the log text depends on this: an empty string logs "null", and anything else logs
        // "in".
        string null_str = ( str_ == string.Empty ) ? "null" : "in";
        TCGCommon.BattleDebugLog("__________________________________________SetConnectStr()::"+null_str);

        connectStr      = str_;
        // connectByte is always rebuilt from the string just stored, so the two fields describe
        // the same reply.
        connectByte     = TCGCommon.ConvertByte( GetConnectStr() );

    }

    /// <summary>
    /// Connectバイト情報をセットします。
    /// </summary>
    /// <param name="byte_">Byte_.</param>
    public void SetConnectByte( byte[] byte_, bool normal_ = true )
    {
        // byte_ must not be null, because its Length is read before anything else.
        TCGCommon.BattleDebugLog("__________________________________________SetConnectByte()_byte::"+byte_.Length);

        connectByte     =  byte_;
        string str      = TCGCommon.ConvertStr( GetConnectByte() );
        TCGCommon.BattleDebugLog("SetConnectByte()_str::"+str);

        // change_f is true when the decoded string equals the previous connectStr. connectStr must
        // be non-null here, since Equals is called on it.
        bool change_f   = connectStr.Equals( str );

        connectStr      =  str;
        // The byte and string fields are both updated before the flag call, so it sees the new
        // values along with normal_ and change_f.
        SetUpdataByteF( true, normal_, change_f );
    }

    /// <summary>
    /// Enemyのidをセットします。
    /// </summary>
    /// <param name="enemy_id_">Enemy_id_.</param>
    public void SetEnemyID( string enemy_id_ ) {
        // Non-numeric input makes long.Parse throw before gameData.mid2 is changed.
        long mid    = long.Parse(enemy_id_);
        gameData.mid2   = mid;

    }

}
