/// <summary>
/// 試合管理コントローラー.
/// </summary>
using System;
using System.Collections ;
using System.Collections.Generic;
using UnityEngine;
using BattleData;

public partial class ConnectControl : AppBaseControl{

    #region 各うんこ確認用     
    //うんこ君のLogのみ
    public void GetSaveCostList_Log(string log_){
        // Only debug builds build the string. The text starts with the caller's prefix, then gives
        // one COUNT/CDID pair for each saveCostList entry in list order, and ends with the total
        // count, so an empty list logs just the prefix, the header and "ENDCOUNT::0".
        if( Debug.isDebugBuild ){
            string debugString = log_ + "GetSaveCostList_Log::\n" ;
            for( int i = 0 ; i < saveCostList.Count ; i++ ){
                debugString += "COUNT::" + i + "\n" ;
                debugString += "CDID::" + saveCostList[i].GetCdid() + "\n" ;
            }
            debugString += "ENDCOUNT::" + saveCostList.Count ;
            TCGCommon.BattleDebugLog(debugString);
        }
    }
    
    //errorコードを返す
    public BattleData.ConnectErrorData GetConnectErrorData(){ return connectErrorData ; }
    //apiのerrorを返す
    public BattleData.ApiData GetErrorApi(){ return errorApi ; }


    //死ぬほど短くしたいリザレ呼び出し
	public long GetRecoverCdid(STATUS status_) {

		// Reads the stored recovery cdid from the PCDATA of the side passed in; the value is
		// returned exactly as it is stored.
		PCDATA pcData = GetPcData(status_);
    	long _recoverCdid = pcData.GetLong(PCDATA.LONG.RECOVER_CDID);

		return _recoverCdid;
	}

	//TimeUp数をお返しします
	public int GetTimeUpCount(){
		// Always reads the player's PCDATA, never the enemy's.
		PCDATA pcData = GetPcData(STATUS.PLAYER);
		int		timeUpCount =  pcData.GetInt(PCDATA.INTGER.TIME_UP); 
		return	timeUpCount ;
	}

	//timeUpLimitのFを受け取る
	public bool GetTimeUpLimitF(){
		PCDATA pcData = GetPcData(STATUS.PLAYER);
		// The flag lookup is keyed by the current game type as GetGameType(false) reports it, with
		// STATUS.MAX passed as the side argument.
		bool timeUpLimitF = pcData.GetBool(PCDATA.BOOL.TIME_UP_F , 0 , GetGameType(false) ,STATUS.MAX);
		return	timeUpLimitF ;
	}

	//commondCountの値をとる
	public int GetCommondCount(){ return commondList.Count ; }
	//apiのリスト数をもらう
	public int GetApiCount(){ return apiList.Count ; }

	//Reiveのリスト数をもらう
	public int GetReciveCount(){ return reciveList.Count ; }

	//mainMIDを更新する
	public void ChangeNowMID(){
		// The MID methods below only pass through to gameData, which holds the match's MID state.
		gameData.ChangeNowMID();
	}

	//MIDを指定して更新する
	public void SetNowMID(long mid_){
		gameData.SetNowMID(mid_);
	}

	//mainMIDを更新する
	public long GetNextMID(){
		return gameData.GetNextMID();
	}

	//entryに戻す
	public void ChangeErrorMID() {
		gameData.ChangeErrorMID();
	}

	//TurnCountの値を取ってくる
	public int GetTurnCount(){ return gameData.GetTurnCount() ; }

	//logCountの値をとる
	public int GetLogCount(){ return logList.Count ; }


	//履歴の更新確認をする関数
	private void CheckDetialList(long cdid_ , DetialData dData_ ){
		//フラグ系統
		bool addF = false ;
		List<int> indexList		= new List<int>() ;
		//削除リスト、変更できるのが先になった時にを削除リストに
		List<int> delIndexList	= new List<int>() ;

		// The list is fetched by reference, so removals and inserts below change the stored list
		// directly. The later writes back into detialDic keep the same list object in place.
		List<DetialData> detialList = detialDic[cdid_] ;

		// Only STATUS entries are merged against the history. FROM changes nothing, and the MAX
		// case empties the list without inserting anything.
		switch( dData_.GetDetial() ){
		case TCGCommon.CARDDETIAL.STATUS:
			// With no earlier history for this cdid, the new entry simply becomes the first one.
			if( detialList.Count == 0 ){
				addF		= true ;
			}else{
				int	result = 0 ;
				// Each stored entry is checked in order until a checker asks to stop. Stored
				// entries that the new entry replaces or cancels are collected in delIndexList in
				// ascending order.
				for( int i = 0 ; i < detialList.Count ; i++ ){
					//一つでも見つかったらfor抜ける目的をもつつフラグ
					bool allBreakF = false ;

					DetialData checkData = detialList[i] ;
					switch( dData_.GetSaveStatus()){
					case DetialData.SAVESTATUS.ADD: //計算するだけ
					case DetialData.SAVESTATUS.SUB:
						// CheckBonusSaveStatus only ever returns 0, 1, 2, 3 or 5, so case 4 is
						// never taken on this path.
						result = CheckBonusSaveStatus(dData_ , checkData) ;
						switch( result ){
						case 0: break ;	//何も起こらない
						case 1: //見つかっただけ
							allBreakF	= true ;
							break ;
						case 2: //ボーナスで加算できた時
							allBreakF	= true ;
							delIndexList.Add(i) ;						//リストから削除
							break ;
						case 3:				//ステータス固定に加算される
							delIndexList.Add(i) ;						//リストから削除
							break ;
						case 4: //比べると数が小さいので新しく作る
							allBreakF	= true ;
							// The stored entry takes the place of the new one, so after its
							// removal below it is inserted again at the front.
							dData_		= checkData ;
							delIndexList.Add(i) ;						//リストから削除
							break ;
						case 5: //比べると数が小さいので新しく作る
							//黒に絶対になるのでdelしかいらない
							delIndexList.Add(i) ;						//リストから削除
							break ;
						}
						break ;
					case DetialData.SAVESTATUS.CHANGE:
						//curveがかぶることは一回きりだと思うので、一つ見つかったらなにもしない
						result = CheckChangeSaveStatus(dData_ , checkData ) ;
						switch( result ){
						case 0: break ;	//何も起こらない
						case 1: break ;	//何も起こらない
						case 2: //ステータス系がかぶつていたら新しく実装
							addF		= true ;
							// Stored as its position after the deletions below: those listed so far all lie before i.
							indexList.Add(i - delIndexList.Count) ;						//更新するリストを指定
							break ;
						case 3: //使用したときのステータス変更はそこにある数値を固定で入れなおす
							delIndexList.Add(i) ;						//リストから削除
							break ;
						}
						break ;
					case DetialData.SAVESTATUS.RESET:
						// CheckResetSaveStatus returns 3 for every listed kind, so a RESET removes
						// each stored ADD, SUB, CHANGE, RESET, ADD_KEY and SUB_KEY entry. It never
						// breaks early.
						result = CheckResetSaveStatus(dData_ , checkData);
						switch( result ){
						case 0: break ;	//何も起こらない
						case 1: break ;	//何も起こらない
						case 2: break ;	//ステータス系がかぶつていたら新しく実装
						case 3:	//かぶるには何かがおかしいので消さなければならない
							delIndexList.Add(i) ;						//リストから削除
							break ;
						}
						break ;
					case DetialData.SAVESTATUS.ADD_KEY:
						result = CheckAddSaveKey(dData_ , checkData);
						switch( result ){
						case 0: break ;	//何も起こらない
						case 1:	//見つかったら終わる
							allBreakF		= true ;
							break ;
						case 2:	//見つかったら終わる
							allBreakF		= true ;
							delIndexList.Add(i) ;						//リストから削除
							break ;
						case 3: break ;	//変わらず
						}
						break ;
					case DetialData.SAVESTATUS.SUB_KEY:
						// A SUB_KEY that matches an ADD_KEY with the same cdid and key cancels it:
						// the ADD_KEY is removed and the loop stops there.
						result = CheckSubSaveKey(dData_ , checkData);
						switch( result ){
						case 0: break ;	//何も起こらない
						case 1:	//見つかったら終わる
							allBreakF		= true ;
							break ;
						case 2:	//見つかったら終わる
							allBreakF		= true ;
							delIndexList.Add(i) ;						//リストから削除
							break ;
						case 3: break ;	//変わらず
						}
						break ;
					}

					if( allBreakF ){ break ; }
				}
				// This reads the result of the last entry checked, either the one that broke the
				// loop or the final entry. Example: entries [A, B], where A gives 0 and B gives 2:
				// the loop breaks at B, index 1 is deleted, and since the result is 2 nothing new
				// is added.
				switch( result ){
				//見つからない、BONUS可能ではない、baseの方が小さい時はaddF
				case 0:
				case 3:
				case 4:
					addF		= true ;
					break ;
				}
			}
			break ;
		case TCGCommon.CARDDETIAL.FROM:
			break ;
		//リザレカードの時は特殊効果なので絶対に消さなければならないのですべてのkeyをdelIndexに入れる
		case TCGCommon.CARDDETIAL.MAX:	  
			// Index 0 is listed once per entry. Removing index 0 that many times empties the list,
			// whatever its length.
			for( int i = 0 ; i < detialList.Count ; i++ ){
				delIndexList.Add(0) ;						//リストから削除
			}
			break ;
		}

		//変更する前に削除しなければならない

		//最後から削除
		for( int i = Mathf.Max(delIndexList.Count - 1,-1) ; -1 < i ; i-- ){
			detialList.RemoveAt(delIndexList[i]) ;
		}

		detialDic[cdid_]	= detialList ;
		//SAVESTATUS.CHANGENがステータスの時
		for( int i = Mathf.Max(indexList.Count - 1,-1) ; -1 < i ; i-- ){
			//リストがない動作をした時は動作に入らない
			if( detialList.Count > indexList[i] ){
				if( !detialList[indexList[i]].GetChangeF()){ detialList[indexList[i]].SetChangeF(true) ; }
			}
		}
		detialDic[cdid_]	= detialList ;

		//最初に入れる処理
		if( addF ){ detialDic[cdid_].Insert( 0 , dData_ ); }


		// Debug builds dump every cdid's history after each update. Each entry is expected to
		// carry three status bonus values and three change flags.
		if( Debug.isDebugBuild ){
			string debugString = "CheckDetialList::CDID::" + cdid_ + "\n";
			List<long> keys = new List<long>(detialDic.Keys);
			for( int j = 0 ; j < keys.Count ; j++ ){
				List<DetialData> debugList_ = detialDic[keys[j]] ;
				debugString += "KEYS::CDID::" + keys[j] + "\n";
				if( debugList_ != null ) {
					if( debugList_.Count == 0 ){
						debugString += "debugList_::COUNT::0\n" ;
					}else{
						for( int i = 0 ; i < debugList_.Count ; i++ ){
							debugString += "debugList_::CDID::" + debugList_[i].GetCdid() + "\n" ;
							debugString += "debugList_::STATUS::" + debugList_[i].GetStatus() + "\n" ;
							debugString += "debugList_::SAVESTATUS::" + debugList_[i].GetSaveStatus() + "\n" ;
							debugString += "debugList_::STATUSBONUS::" + debugList_[i].GetStatusBonus()[0] + "::"
																		 + debugList_[i].GetStatusBonus()[1] + "::"
																		 + debugList_[i].GetStatusBonus()[2] + "::\n";
							debugString += "debugList_::STATUSKEY::" + debugList_[i].GetStatusKey() + "\n" ;
							debugString += "debugList_::STATUSCHANGE::" + debugList_[i].GetStatusChangeF()[0] + "::"
																		+ debugList_[i].GetStatusChangeF()[1] + "::"
																		+ debugList_[i].GetStatusChangeF()[2] + "::\n" ;
						}
					}
				}else{
					debugString += "debugList_::NULL" + "\n" ;
				}
			}
			TCGCommon.BattleDebugLog(debugString) ;
		}
	}

	//詳しい履歴の引き算のつもり、
	//値は　1：見つかった時　０：;見つかっていない時　２：見つかってさらにボーナスでくっつけれる確率が高い時 ３見つかったけどボーナスで加算できなかった時
	//5	見つかったけど比較した時に数値が小さい時
	private int CheckBonusSaveStatus(DetialData dData_ , DetialData saveData_ ){
		// Only a stored ADD or SUB entry can match. Every other stored kind leaves the result at
		// 0.
		int result = 0 ;
		switch( saveData_.GetSaveStatus() ){
		case DetialData.SAVESTATUS.ADD:
		case DetialData.SAVESTATUS.SUB:
			//cdidが一緒かcDataが入っているか調べる
			CARDDATA saveCardData = GetCardData(dData_.GetCdid()) ;
			CARDDATA inCardData   = GetCardData(saveData_.GetCdid()) ;

			// When the stored entry's first change flag is set, the two entries match by the MID
			// of their cards. Otherwise they match only when the cdids are equal.
			bool addOrSubF = saveData_.GetStatusChangeF()[0]  ? saveCardData.GetMID() == inCardData.GetMID() 
															  : dData_.GetCdid() == saveData_.GetCdid() ;

			//発動は通知のIDでほぞんしているため、カード欄から作ったCARDDATAのcdidでは別のカードのcdidとして見つかってしまう
			//もしカードIDで引っかかったら問題ないが、MIDで引っかかったらIDが違うだけだからMIDで調べる
			if( addOrSubF ){ result = 1 ;				//見つけた
				//ステータスボーナスを確認
				int [] bonus = dData_.GetStatusBonus() ;
				// The stored entry decides from the new entry's bonus array whether the bonus can
				// be merged (result 2). If not, the later branches give 3 for a stored entry with
				// its first change flag set, 5 for a changed stored entry when the new one is a
				// turn-end bonus, and 0 otherwise.
				if( saveData_.GetStatusBonusF(bonus) ){	//ボーナスを足せる確率が高い時 
					result   = 2 ;
				}else if( saveData_.GetStatusChangeF()[0]){
					//見つかったけどCHANGEを行った時に新しく作らなきゃいけない時
					result = 3 ;
				}else if( saveData_.GetChangeF() && dData_.GetTurnEndBonusF() ){
					//見つかった且つターンが進んでいるので保存データの方が数値が少ないので黒に絶対なるのでdelするだけ
					result   = 5 ;
				}else{
					// A match that cannot be merged reports 0, so the caller goes on scanning and
					// then adds the new entry.
					result   = 0 ;						//見つから且つボーナス可能ではなかったらresult0
				}
			}
			break ;
		case DetialData.SAVESTATUS.CHANGE:
		case DetialData.SAVESTATUS.CHANGE_PAYMENT_METHOD_OF_COST:
		case DetialData.SAVESTATUS.RESET:
		case DetialData.SAVESTATUS.ADD_KEY:
		case DetialData.SAVESTATUS.SUB_KEY:
			break ;
		}
		return result ;
	}

	//詳しい履歴の引き算のつもり、
	//値は　０：見つからなかった時　２：見つかってステータスに違いがあった時　３：CHANGE同士で見つかった時
	private int CheckChangeSaveStatus(DetialData dData_ , DetialData saveData_ ){
		// Each of the three change flags stays true only when both entries have it set. Example:
		// new [true, false, true] and stored [false, false, true] share flag 2, so a stored
		// ADD/SUB gives 2 and a stored CHANGE gives 3.
		int result = 0 ;
		switch( saveData_.GetSaveStatus() ){
		case DetialData.SAVESTATUS.ADD:
		case DetialData.SAVESTATUS.SUB:
			//ターゲットを合わす
			bool getStatusChange0 = dData_.GetStatusChangeF()[0] ;
			bool getStatusChange1 = dData_.GetStatusChangeF()[1] ;
			bool getStatusChange2 = dData_.GetStatusChangeF()[2] ;

			getStatusChange0 = getStatusChange0 ? getStatusChange0 == saveData_.GetStatusChangeF()[0] : getStatusChange0 ;
			getStatusChange1 = getStatusChange1 ? getStatusChange1 == saveData_.GetStatusChangeF()[1] : getStatusChange1 ;
			getStatusChange2 = getStatusChange2 ? getStatusChange2 == saveData_.GetStatusChangeF()[2] : getStatusChange2 ;

			// An ADD/SUB entry that shares a flag is kept and marked changed by the caller, not
			// deleted.
			if( getStatusChange0 || getStatusChange1 || getStatusChange2 ){
				result = 2 ;						//見つけた
			}
			break ;
		case DetialData.SAVESTATUS.CHANGE:

			//CHANGE カードのステータスに関しては調べる
			bool checkTarget   = dData_.GetStatusChangeF()[0] ;
			bool checkCost     = dData_.GetStatusChangeF()[1] ;
			bool checkPlayWith = dData_.GetStatusChangeF()[2] ;

			checkTarget   = checkTarget   ?   checkTarget == saveData_.GetStatusChangeF()[0] : checkTarget ;
			checkCost     = checkCost     ? 	 checkCost   == saveData_.GetStatusChangeF()[1] : checkCost   ;
			checkPlayWith = checkPlayWith ?checkPlayWith   == saveData_.GetStatusChangeF()[2] : checkPlayWith ;

			// An older CHANGE that overlaps on any flag is deleted by the caller.
			if( checkTarget || checkCost || checkPlayWith ){
				result = 3 ;						//見つけた
			}
			break ;
		case DetialData.SAVESTATUS.RESET:
		case DetialData.SAVESTATUS.ADD_KEY:
		case DetialData.SAVESTATUS.SUB_KEY:
			break ;
		}
		return result ;
	}

	//詳しい履歴の引き算のつもり、
	//値は　０：見つからなかった時　3:Resetされたので消さなければならない
	private int CheckResetSaveStatus(DetialData dData_ , DetialData saveData_ ){
		// CHANGE_PAYMENT_METHOD_OF_COST is not listed, so a stored entry of that kind gives 0 and
		// survives a RESET.
		int result = 0 ;
		switch( saveData_.GetSaveStatus() ){
		case DetialData.SAVESTATUS.ADD:
		case DetialData.SAVESTATUS.SUB:
		case DetialData.SAVESTATUS.CHANGE:
		case DetialData.SAVESTATUS.RESET:
		case DetialData.SAVESTATUS.ADD_KEY:
		case DetialData.SAVESTATUS.SUB_KEY:
			result = 3 ;							//かぶるには何かがおかしいので消さなければならない
			break ;
		}
		return result ;
	}

	//詳しい履歴の引き算のつもり、
	private int CheckAddSaveKey(DetialData dData_ , DetialData saveData_ ){
		int result = 0 ;
		switch( saveData_.GetSaveStatus() ){
		case DetialData.SAVESTATUS.ADD:
		case DetialData.SAVESTATUS.SUB:
		case DetialData.SAVESTATUS.CHANGE:
		case DetialData.SAVESTATUS.RESET:
			break ;
		case DetialData.SAVESTATUS.ADD_KEY:
			//CDIDが一緒で違うキーだったら接続
			if( dData_.GetCdid() == saveData_.GetCdid() && dData_.GetStatusKey() != saveData_.GetStatusKey()){
				result = 0 ; 
			}
			break ;
		case DetialData.SAVESTATUS.SUB_KEY:
			break ;
		}
		return result ;
	}

	//詳しい履歴の引き算のつもり、
	//値は　０：見つからなかった時　２：見つかったから消えた
	private int CheckSubSaveKey(DetialData dData_ , DetialData saveData_ ){
		// Only a stored ADD_KEY with the same cdid and the same key matches. Any other stored
		// kind, or a different key, gives 0.
		int result = 0 ;
		switch( saveData_.GetSaveStatus() ){
		case DetialData.SAVESTATUS.ADD:
		case DetialData.SAVESTATUS.SUB:
		case DetialData.SAVESTATUS.CHANGE:
		case DetialData.SAVESTATUS.CHANGE_PAYMENT_METHOD_OF_COST:
		case DetialData.SAVESTATUS.RESET:
			break ;
		case DetialData.SAVESTATUS.ADD_KEY:
			if( dData_.GetCdid() == saveData_.GetCdid() && dData_.GetStatusKey() == saveData_.GetStatusKey()){
				result = 2 ; 
			}
			break ;
		case DetialData.SAVESTATUS.SUB_KEY:
			break ;
		}
		return result ;
	}



	//debug 用 gui string
	public void DebugGUI(string text_ , bool add_ = false){
		// The DebugGUI methods each keep their own text slot: add_ appends to it and otherwise it
		// is replaced. This slot is not logged.
		if( add_ ){
			DebugguiText += text_ ;
		}else{
			DebugguiText = text_ ;
		}
	}

	public void DebugGUI2(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText2 += text_ ;
		}else{
			DebugguiText2 = text_ ;
		}
		// Slot 2 is logged after every call, whether the text was appended or replaced.
		TCGCommon.BattleDebugLog(DebugguiText2);
	}

	public void DebugGUI3(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText3 += text_ ;
		}else{
			DebugguiText3 = text_ ;
		}
	}


	public void DebugGUI4(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText4 += text_ ;
		}else{
			DebugguiText4 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText4);
	}

	public void DebugGUI5(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText5 += text_ ;
		}else{
			// Slot 5 logs only when a replacement differs from the current text; appending never
			// logs.
			if( !DebugguiText5.Equals(text_ )){
				DebugguiText5 = text_ ;
				TCGCommon.BattleDebugLog(DebugguiText5);
			}
		}
	}

	public void DebugGUI6(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText6 += text_ ;
		}else{
			DebugguiText6 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText6);
	}

	public void DebugGUI7(string text_ = "" , bool add_ = false){
		if( add_ ){
			DebugguiText7 += text_ ;
		}else{
			// Before being replaced, the current slot 7 text is moved into slot 8, which also logs
			// it, so slot 8 holds the previous slot 7 text.
			DebugGUI8(DebugguiText7,false) ;
			DebugguiText7 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText7);
	}

	public void DebugGUI8(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText8 += text_ ;
		}else{
			DebugguiText8 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText8);
	}

	public void DebugGUI9(string text_ = "" , bool add_ = false){
		if( add_ ){
			DebugguiText9 += text_ ;
		}else{
			// Slot 9 hands its old text to slot 10 in the same way before it is replaced.
			DebugGUI10(DebugguiText9,false) ;
			DebugguiText9 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText9);
	}

	public void DebugGUI10(string text_ , bool add_ = false){
		if( add_ ){
			DebugguiText10 += text_ ;
		}else{
			DebugguiText10 = text_ ;
		}
		TCGCommon.BattleDebugLog(DebugguiText10);
	}




	/// <summary>
	/// The side's debug summon counter is used as a cdid. With add_ it returns the counter value
	/// and then advances it; without add_ it returns the counter minus one, never below 0. Example:
	/// counter 4 and add_ returns 4 and leaves 5; counter 5 without add_ returns 4.
	/// </summary>
	public long GetDebugSummonCdid(bool user_ , bool add_ = false){
		long debugSummonCdid = 0 ;
		if( user_ ){
			debugSummonCdid = debugSummonCount_User ;
			if( add_ ){
				debugSummonCount_User++ ;
			}else{
				// Mathf.Max works on floats here, and the result is cast back to long.
				debugSummonCdid = (long)Mathf.Max( 0 , debugSummonCdid - 1);
			}
		}else{
			debugSummonCdid = debugSummonCount_Enemy ;
			if( add_ ){
				debugSummonCount_Enemy++ ;
			}else{
				debugSummonCdid = (long)Mathf.Max( 0f , debugSummonCdid - 1);
			}
		}
		return debugSummonCdid ;
	}


    #endregion
    #region ゲーム終了系統

	//タイムアウトでやられた時にくる通知
	//ゲーム中止中にタイムアウトになった時
	public void DisConnect(){
		// The pending API and command queues are emptied first, so the disconnect request is the
		// only API left to process.
		apiList.Clear();
		commondList.Clear();

		ApiData apidata = new BattleData.ApiData( ConnectConfig.ApiType.BATTLE_DISCONNECT, GetMiD() );
		AddApiList( apidata ,-1);
		
		// cor keeps the coroutine handle, so it can be stopped later.
		cor = StartCoroutine(EndCor());
	}

	//もし中止中に戦力になったら
	private IEnumerator EndCor(){

		// The first queued API is read once, before any waiting. Each wait loop below polls its
		// flag once per frame.
		ApiData data_	= GetApiList(0) ;
		while(true){
			//ECD起動中
			bool isF_ = GetConnectEnd() ;
			if( isF_ ){ break; }
			yield return null ; 
		}

		
		// The disconnect request starts only after any running connection has ended. The coroutine
		// then waits for this connection to end and for command processing to finish.
		StartConnect(data_.GetApi());
		while(true){
			//ECD起動中
			bool isConnectEndF_ = GetConnectEnd() ;
			if( isConnectEndF_ ){ break; }
			yield return null ; 
		}

		//commond消すまで待つ
		while(true){
			//コマンド処理終了
			bool isCommondEndF_ = GetCommondEnd();
			if( isCommondEndF_ ){ break; }
			yield return null ;
		}
	}

	//戦闘結果終了時 シーン実行-------------------------------------------
	IEnumerator EndConect(){

		//IDリストのデストロイ
		SetSaveApi(0) ;
		SetSaveRecive(0) ;

		SetUpdataCmdF(false);

        // The result request is sent only while in a Photon room. Outside a room, only the save
        // counters and the update flag are reset.
        if (PhotonNetwork.inRoom) {

            post = SelectApi();
            yield return post;

            // A failed request ends the coroutine here. The base data, the connect state and
            // connectCor are then left as they were.
            if (post.con.errorType != Connect.ConnectErrorType.NO_ERROR) {
                yield break;
            }

            //データの更新
            UpdataBaseData(connectStr);
            //終了したことにする
            SetConnectState(CONNECT.END);
        }

		// Clearing connectCor marks that no connection coroutine is running.
		connectCor = null ;
	}
    #endregion
    #region 各リストのデバッグメニュー

	[ContextMenu("DEBUG_COMMONDLIST")]
	public void DebugCommondList() {

        if( Debug.isDebugBuild ){
			string		debugString = null ;

			debugString   = "DEBUG::CommondList::";
			// Each queued command's type is listed in queue order; an empty queue adds "null".
			for( int i = 0 ; i < GetCommondCount() ; i++ ){
				int				num			= 0 ;
				COMMOND			command		= GetCommondList(i).GetCommond();
				debugString	+= "\nNUM::"+num.ToString()+"__CMD::"+command.ToString();
			}

			if( GetCommondCount() == 0 ){ debugString += "null" ;}
			//出力
			TCGCommon.BattleDebugLog(debugString);
        }
	}

	[ContextMenu("DEBUG_APILIST")]
	public void DebugApiList() {

        if( Debug.isDebugBuild ){
			string		debugString = null ;

			debugString   = "DEBUG::apiList::";
			// Each queued API is listed with its type and MID.
			for( int i = 0 ; i < GetApiCount() ; i++ ){
				ApiData			apiData		= GetApiList(i) ;
				debugString	+= "\nAPI::"+apiData.GetApi().ToString()+"__MID::"+apiData.GetMid().ToString();
			}

			if( GetApiCount() == 0 ){ debugString += "null" ;}
			//出力
			TCGCommon.BattleDebugLog(debugString);
        }
	}

    //リザルトデバッグメニュー
	[ContextMenu("DEBUG_RECIVELIST")]
	public void DebugReciveList() {

        if( Debug.isDebugBuild ){
			string		debugString = null ;

			debugString   = "________________________________________________DEBUG::DebugReciveList" ;
			for( int i = 0 ; i < GetReciveCount() ; i++ ){
				ReciveData 			data		= GetReciveList(i);
				debugString	+= "\nReciveList"+i.ToString();

				// The null check reads reciveList directly, while data comes from GetReciveList.
				if( reciveList[i] == null ) {
					debugString += "::null" ;
				}else {
					// Each part of a received entry is printed only when it holds data: a nonzero
					// cdid or reboot type, or a non-null mulligan string.
					if( data.attack.GetCdid() != 0 ){
						debugString	+= "\nATTACK";
						debugString	+= "\nATTACK::GetCdid()::"+data.attack.GetCdid().ToString();
						debugString	+= "\nATTACK::GetSel()::"+data.attack.GetSel().ToString();
						debugString	+= "\nATTACK::GetSid()::"+data.attack.GetSid().ToString();
					}

					if( data.reboot.GetRebootType() != 0 ){
						debugString	+= "\nREBOOT";
						debugString	+= "\nREBOOT::GetRebootType()::"+data.reboot.GetRebootType();
					}

					if( data.summon.GetCdid() != 0 ){
						debugString	+= "\nSUMMON";
						debugString	+= "\nSUMMON::GetCdid()::"+data.summon.GetCdid().ToString();
						debugString	+= "\nSUMMON::GetSid()::"+data.summon.GetSid().ToString();
						debugString	+= "\nSUMMON::GetPos()::"+data.summon.GetPos().ToString();
						debugString	+= "\nSUMMON::GetOh()::"+data.summon.GetOh().ToString();
					}

					if( data.boost.GetCdid() != 0 ){
						debugString	+= "\nBOOST";
						debugString	+= "\nBOOST::GetCdid()::"+data.boost.GetCdid().ToString();
						debugString	+= "\nBOOST::GetSid()::"+data.boost.GetSid().ToString();
					}

					if( data.mulligun.GetMulligunStr() != null ){
						debugString	+= "\nMULLIGUN";
						debugString	+= "\nMULLIGUN::GetMulligunStr()::"+data.mulligun.GetMulligunStr();
					}
				}
			}
			if( GetReciveCount() == 0 ){ debugString += "::null" ;}
			//出力
			TCGCommon.BattleDebugLog(debugString);
        }
	}


    #endregion
    #region UIのデバッグメニ
	//デバッグ用ぼたんのマスかー
	public void DEBUG_IN_OUT( UIControl.UI_STATE state_ , bool user_ ){
		// The UI state is switched with STATUS.MAX as the side, and user_ plays no part in it.
		uiControl.SwitchUI( state_, STATUS.MAX, null,Vector3.zero , 0 ) ;
	}
	//デバッグ用ぼたんのマスかー
	public void DEBUG_BARRIER( UIControl.UI_STATE state_ , bool user_ ){
		STATUS status = STATUS.PLAYER ;
		// user_ picks the side whose bottom panel switches state: true for the player, false for
		// the enemy.
		if( !user_ ){ status = STATUS.ENEMY ; }

		PnlBottomUI bottomUI = uiControl.GetPnlBottomUI() ;
		bottomUI.SwitchUI( state_ , status ) ;
	}

	//注意書き
	public void DEBUG_CAUTION( int debug_ ){
		// The integer is cast straight to the caution dialog's main status, which the dialog then
		// opens with.
		PnlBattleCaution_Dialog.MAINSTATUS status = (PnlBattleCaution_Dialog.MAINSTATUS)debug_ ;
		uiControl.SetCautionDialog( PnlBattleCaution_Dialog.STATE.WINDOW_IN , status ) ;
	}

	//マリガン
	public void DEBUG_MuliigunTime(){
		uiControl.DEBUGMulligunTime() ;
	}
	public void DEBUG_Reboot_Time(){
		uiControl.DEBUGRebootTime() ;
	}
	public void DEBUG_Main_Time(){
		uiControl.DEBUGMainTime() ;
	}
	/// <summary>
	///残り時間3秒で強制タイムアップ.
	/// </summary>
	public void DEBUG_Time_End(){
		uiControl.DEBUGTimeEnd() ;
	}

	/// <summary>
	///タイムアップ時間を一時止める
	/// </summary>
	public void DEBUG_Time_Check(bool endF ){
		gameData.SetStopTimeF(endF) ;
	}

	//向こうチュウトリアル
	public void DEBUG_TUTORIAL03_RESET(){
		// Resets the third tutorial step to NONE on the UI side.
		uiControl.GetTutorial_03( TCGCommon.TUTORIAL3_STATE.NONE , true ) ;
	}

	//コイントス
	//デバッグ用ぼたんのマスかー
	public void DEBUG_CoinToss_In(){
		uiControl.DEBUGCoinTossIn() ;
	}

	//敵にむけてのリザレ
	public void DEBUG_Enemy_Reboot ( bool drawF_ , bool endF_ = true ){
		PnlTopUI topUI = uiControl.GetPnlTopUI() ;
		// endF_ sends REBOOT_END. Otherwise drawF_ picks the enemy's draw or memory reboot state.
		if( !endF_ ){
			if( drawF_ ){
				topUI.SwitchSendCor( UIControl.TOP_STATE.REBOOT_ENEMY_DRAW ) ;
			}else{
				topUI.SwitchSendCor( UIControl.TOP_STATE.REBOOT_ENEMY_MEMORY ) ;
			}
		}else{
			topUI.SwitchSendCor( UIControl.TOP_STATE.REBOOT_END ) ;
		}
	}


	//エモートの発動
	public void Enemy_Emotes_IN ( ){
		// debugMemory holds the emote number to play; it goes to SwitchUI as the last argument.
		TCGCommon.EMOTES 命令 = (TCGCommon.EMOTES)debugMemory ;
		uiControl.SwitchUI( UIControl.UI_STATE.EMOTES_ENEMY_IN, STATUS.MAX , null , Vector3.zero , (int)命令 ) ;
	}

	//Detial Debug かな
	public void Detial_Log_Add( bool userF_ , long detialCdid_ ){
		//メンバーの調整
		STATUS status 		   = (userF_ ? 0 : STATUS.ENEMY) ;
		// A STATUS history entry is built for the chosen side and cdid. The save kind and the
		// extra values then come from debugMemory.
		TCGCommon.CARDDETIAL 命令 = TCGCommon.CARDDETIAL.STATUS ;
		DetialData detialData  = new DetialData( status ,命令 
												,TCGCommon.CARDKEYWORD.MAX ,TCGCommon.CARDTRIGGER.MAX 
												,PAYMENT_METHOD_OF_COST.MAX ,0 ,0 ,string.Empty ,detialCdid_ );

		switch( (BattleData.DetialData.SAVESTATUS)debugMemory ){
		case BattleData.DetialData.SAVESTATUS.ADD		: 
				
			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.ADD);
			// ADD gives a +1 bonus to each of the three values, and SUB gives -1.
			detialData.SetStatusBonus( new int[] { 1 , 1 , 1 } );

			break ;

		case BattleData.DetialData.SAVESTATUS.SUB		: 
				
			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.SUB);
			detialData.SetStatusBonus( new int[] { -1 , -1 , -1 } );

			break ;

		case BattleData.DetialData.SAVESTATUS.CHANGE	: 
				
			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.CHANGE);
			// CHANGE and RESET copy the current cost, power and HP of the debug summon card.
			// Passing false reads the latest counter value minus one without advancing it.
			CARDDATA 		cChangeCardData 			= GetCardData( GetDebugSummonCdid(userF_ , false ) ) ;
			detialData.SetStatusBonus( new int[] { cChangeCardData.GetNow( BattleData.STATUS_UPDATE.COST) ,
													cChangeCardData.GetNow( BattleData.STATUS_UPDATE.POWER) ,
															(int)cChangeCardData.GetNow( BattleData.STATUS_UPDATE.HP) } );

			break ;

		// CHANGE_PAYMENT_METHOD_OF_COST leaves the entry with the save status it was created with.
		case BattleData.DetialData.SAVESTATUS.CHANGE_PAYMENT_METHOD_OF_COST	: 	break;	

		case BattleData.DetialData.SAVESTATUS.RESET		: 
				
			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.RESET);
			CARDDATA 		cResetCardData 			= GetCardData( GetDebugSummonCdid(userF_ , false) ) ;
			detialData.SetStatusBonus( new int[] { cResetCardData.GetNow( BattleData.STATUS_UPDATE.COST) ,
													cResetCardData.GetNow( BattleData.STATUS_UPDATE.POWER) ,
														(int)cResetCardData.GetNow( BattleData.STATUS_UPDATE.HP) } );			
			break ;

		case BattleData.DetialData.SAVESTATUS.ADD_KEY	: 

			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.ADD_KEY);
			// Both key kinds take their key from the keyword_ field.
			detialData.SetStatusKey(keyword_) ;
					
			break ;

		case BattleData.DetialData.SAVESTATUS.SUB_KEY	: 
				
			detialData.SetSaveStatus(BattleData.DetialData.SAVESTATUS.SUB_KEY);
			detialData.SetStatusKey(keyword_) ;

			break ;

		}
	}

	//デバッグ用ソウルバーストのイン
	public void DEBUG_Soul_Burst_IN ( bool userF_ ){
		// The side is chosen from userF_, and the switch then plays the matching soul burst intro
		// with an empty CARDDATA.
		STATUS status 		   = (userF_ ? 0 : STATUS.ENEMY) ;

		PnlTopUI topUI = uiControl.GetPnlTopUI() ;
		switch(status){
		case STATUS.PLAYER	: topUI.SwitchCor( PnlTopUI.Top_UI.SOULBURST_PLAYER_IN , new CARDDATA() ) ; 	break ; 
		case STATUS.ENEMY	: topUI.SwitchCor( PnlTopUI.Top_UI.SOULBURST_ENEMY_IN  , new CARDDATA() ) ; 	break ; 
		}
	}

	//勝敗表示
	public void DEBUG_WinEffect_In ( bool effect_ ){
	}

	// 二つを一つにした　Quake
	public void DEBUG_Quake ( int debug_  ,ImageEffect.POSTEFFECT posEffect_ ){
		// The integer is scaled down by ten to give the effect strength. Example: 15 gives 1.5,
		// and 0 gives 0.
		float damage_ = debug_ / 10.0f ;
		switch( posEffect_ ){
		case ImageEffect.POSTEFFECT.NONE				: 
		case ImageEffect.POSTEFFECT.QUAKE				: 
		case ImageEffect.POSTEFFECT.MAX					: 
			// NONE, QUAKE and MAX share this branch, and QUAKE_WEEKLY builds the same data
			// separately. Both pass 0 as the third value.
			IMAGEEFFECTDATA effData0 = new IMAGEEFFECTDATA(posEffect_ , damage_ , 0 ) ; 
			EffectControl.self.StartPostEffect( effData0 );
			break ;
		case ImageEffect.POSTEFFECT.QUAKE_WEEKLY		: 
			IMAGEEFFECTDATA effData1 = new IMAGEEFFECTDATA(posEffect_ , damage_ , 0 ) ; 
			EffectControl.self.StartPostEffect( effData1 );
			break ;
		}
	}


	private IEnumerator checkEffect() {

		// After 0.8 seconds the HP_0 sound plays together with a light weekly quake.
		yield return new WaitForSeconds(0.8f);
		self.StartSe(SoundConfig.SE_Type.HP_0, false) ;
		{
			IMAGEEFFECTDATA iData_ = new IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY , 1.2f , 0.05f ) ;
			EffectControl.self.StartPostEffect(iData_);
		}

		// A stronger quake follows 1.2 seconds later; both quakes are built from the same
		// constructor.
		yield return new WaitForSeconds(1.2f);
		{
			IMAGEEFFECTDATA iData_ = new IMAGEEFFECTDATA(ImageEffect.POSTEFFECT.QUAKE_WEEKLY , 2.0f  , 0.08f ) ;
			EffectControl.self.StartPostEffect(iData_);
		}
		yield break;
	}


	//-------------------------------------------------------------------------
	//ステート関係



	//デバッグ用ぼたんのマスかー
	public void DEBUG_STATE_IN( bool user_ ){
		// user_ picks the side whose state panel slides in; DEBUG_STATE_OUT below slides it out.
		STATUS status 		   = (user_ ? 0 : STATUS.ENEMY) ;
		uiControl.SwitchUI( UIControl.UI_STATE.USER_IN, status , null , Vector3.zero , 0 ) ;
	}
	public void DEBUG_STATE_OUT( bool user_ ){
		STATUS status 		   = (user_ ? 0 : STATUS.ENEMY) ;
		uiControl.SwitchUI( UIControl.UI_STATE.USER_OUT, status , null ,  Vector3.zero , 0 ) ;
	}

	//debug用カラフレ
	public void DEBUG_FRAME_CHANGE( bool user_  , int num_ ){
		STATUS status = STATUS.PLAYER ;
		if( !user_ ){ status = STATUS.ENEMY ; }
		
		//中央のフレチェ
		PnlCenterUI	 centerUI = uiControl.GetPnlCenterUI() ;
		// num_ is cast to a colour state and applied to the centre frame. Passing MAX for both
		// frame sprites leaves the choice of sprite to the panel.
		centerUI.SetColorStateUpdate( status , (UIControl.COLORSTATE)num_
									, PnlCenterUI.SPR_USER_FRAME.MAX , PnlCenterUI.SPR_ENEMY_FRAME.MAX ) ;
		
		//ハンドチェ
		PnlBottomUI bottomUI = uiControl.GetPnlBottomUI() ;
		// The same colour state is then applied to the hand frames on the bottom panel.
		bottomUI.SetColorStateUpdate( status , (UIControl.COLORSTATE)num_ , PnlBottomUI.SPR_FRAME.MAX ,PnlBottomUI.SPR_FRAME.MAX ) ;
	}

    #endregion
}
