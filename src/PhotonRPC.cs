/*
 * Receives Photon RPCs on the room match's object. In the room match, game data from the master is
 * parsed into a GAMEDATA and stored in TCGCommon.connectData. The opponent's readiness and the
 * start signal go to the PnlRoomMathing screen given to Init. In battle, each handler either marks
 * one of ConnectControl.self's waits as RECIVE, queues or fills in the opponent's actions, or
 * stores error-recovery state in its ConnectErrorData and then marks the confirmation wait. The
 * battle handlers read ConnectControl.self on every call, so it must exist whenever one arrives.
 */
using UnityEngine;
using BattleData;
using static ConnectControl;

/// <summary>
/// ルームマッチのフォトンオブジェクト(PhotonObj)が持つRPCの受け口.
/// PnlRoomMathing が送る RPC を受けて、相手から来たゲーム情報と開始の合図をルームマッチ画面へ渡す.
/// バトルでは PhotonControl.StartRpc が相手に送る RPC を受けて、ConnectControl が待つ同期と相手の行動を渡す.
/// </summary>
public class PhotonRPC : MonoBehaviour
{
	/// <summary>
	/// Null until Init gets a screen; the room handlers check it and do nothing without one.
	/// </summary>
	private PnlRoomMathing roomMathing = null;			//ルームマッチ画面

	// 初期化(ルームマッチ画面は roomMathing_、バトルは photonControl_ を渡す)
	public void Init( PnlRoomMathing roomMathing_, PhotonControl photonControl_ = null )
	{
		// Only the screen is kept; the battle handlers reach ConnectControl.self directly instead.
		roomMathing   = roomMathing_;
	}

	/// <summary>
	/// マスターが全員に送る対戦開始. 双方がバトルへ移る.
	/// </summary>
	[PunRPC]
	private void GameRoomStartRPC()
	{
		if( roomMathing != null )
		{
			roomMathing.SetPhotonType( PnlRoomMathing.PHOTONTYPE.IN_GAME );
		}
	}

	/// <summary>
	/// マスターがサーバから得たゲーム情報. 引数の順は送る側(PnlRoomMathing)と同じ.
	/// GIDが0でなくなると、受けた側は GameWaitRPC を返す.
	/// </summary>
	[PunRPC]
	private void SendGameDataRPC( string gid, int tp, string mid1, string mid2, int first, int bgm, int bg,
		int eventType, string eventDialogMes, string eventMes )
	{
		BattleData.GAMEDATA gameData = new BattleData.GAMEDATA();
		// The ids arrive as strings and go through long.Parse, so a non-numeric string throws
		// FormatException before connectData is touched.
		gameData.SetGID( long.Parse( gid ) );
		gameData.SetTP( tp );
		gameData.SetMID01( long.Parse( mid1 ) );
		gameData.SetMID02( long.Parse( mid2 ) );
		gameData.SetFst( first );
		// Plain casts to the enums, so any int is accepted without a range check.
		gameData.SetMainBgm( (SoundConfig.BGM_Type)bgm );
		gameData.SetMainBg( (TCGCommon.BATTLEBG_ID)bg );
		gameData.SetEventType( eventType );
		gameData.SetEventDialogMes( eventDialogMes );
		gameData.SetEventMes( eventMes );
		TCGCommon.connectData.SetGameData( gameData );
	}

	/// <summary>
	/// 相手がゲーム情報を受け取った. マスターは対戦開始を送れるようになる.
	/// </summary>
	[PunRPC]
	private void GameWaitRPC()
	{
		if( roomMathing != null )
		{
			roomMathing.SetEnemyWait( true );
		}
	}

	//------< バトル (PhotonControl.StartRpc が送る) >------
	private static ConnectControl Battle { get { return ConnectControl.self; } }
	/// <summary>
	/// Fetched again on each use, so it always reflects ConnectControl.self's current error data.
	/// </summary>
	private static ConnectErrorData ErrorData { get { return ConnectControl.self.GetConnectErrorData(); } }

	// 相手の同期の合図: ConnectControl が待つ同期を受け取り済み(RECIVE)にする. 再送は最初のものと同じ
	[PunRPC] private void PhaseRPC() { Battle.SetPhaseWait( SYNCHRO_STATE.RECIVE ); }
	[PunRPC] private void TurnChangeRPC() { Battle.SetTurnChangeWait( SYNCHRO_STATE.RECIVE ); }
	[PunRPC] private void GameStartRPC() { Battle.SetStartWait( SYNCHRO_STATE.RECIVE ); }
	[PunRPC] private void GameEndRPC() { Battle.SetGameEndWait( SYNCHRO_STATE.RECIVE ); }
	[PunRPC] private void ConnectRPC( int api, string mid ) { Battle.SetConenctWait( SYNCHRO_STATE.RECIVE ); }
	/// <summary>
	/// The retry count is ignored; a repeat only sets the same wait to RECIVE again.
	/// </summary>
	[PunRPC] private void RetlyPhaseRpc( int count ) { PhaseRPC(); }
	[PunRPC] private void RetlyTurnChangeRpc( int count ) { TurnChangeRPC(); }
	[PunRPC] private void RetlyGameStartRpc( int count ) { GameStartRPC(); }

	// 行動の列: 相手の行動(APIと送り主)を積む、通信を始める(やり直す)
	[PunRPC] private void UpdataMainCor( int api, string mid ) { Battle.UpdataMainCor( new ApiData( (ConnectConfig.ApiType)api, long.Parse( mid ) ), new ReciveData(), false ); }
	[PunRPC] private void StartMainCor() { Battle.StartMainCor( false ); }
	[PunRPC] private void ReturnMainCor() { Battle.StartMainCor( false ); }
	/// <summary>
	/// The action is queued before the queue is started, so the restarted run includes it.
	/// </summary>
	[PunRPC] private void RetlyMainCorRPC( int api, string mid ) { UpdataMainCor( api, mid ); Battle.StartMainCor( false ); }
	// マスターが受けたサーバーの応答. こちらはこれを自分の応答として使う
	[PunRPC] private void SendDataRPC_Byte( byte[] data ) { Battle.SetConnectByte( data ); }

	// 相手の行動の中身: マスターが送るため、積んである相手の最初の行動に入れて待ちを終える
	[PunRPC] private void SendRpcF() { Relayed(); }
	[PunRPC] private void SendRetryRPC( string cards ) { Relayed().mulligun = new ReciveData.MULLIGUN( cards ); }
	[PunRPC] private void SendRebootRPC( int type ) { Relayed().reboot = new ReciveData.REBOOT( type ); }
	[PunRPC] private void SendSummonRPC( long cdid, int pos, long sid, int oh, int cho, int sel ) { Relayed().summon = new ReciveData.SUMMON( cdid, pos, sid, oh, cho, sel ); }
	[PunRPC] private void SendBoostRPC( long cdid, long sid ) { Relayed().boost = new ReciveData.BOOST( cdid, sid ); }
	[PunRPC] private void SendAttackRPC( long cdid, int sel, long sid ) { Relayed().attack = new ReciveData.ATTACK( cdid, sel, sid ); }
	[PunRPC] private void SendSpellRPC( long cdid, int sel, long sid, int oh, int cho ) { Relayed().spell = new ReciveData.SPELL( cdid, sel, sid, oh, cho ); }
	[PunRPC] private void SendTrapRPC( long cdid ) { Relayed().trap = new ReciveData.TRAP( cdid ); }
	[PunRPC] private void SendAbilityRPC( long cdid, int sel, long sid, int abilityId ) { Relayed().ability = new ReciveData.ABILITY( cdid, sel, sid, abilityId ); }
	[PunRPC] private void SendEmotesRpc( int emotes ) { Battle.EmotesRpc( 1, (TCGCommon.EMOTES)emotes ); }

	/// <summary>
	/// Marks the RPC wait as received, then returns the ReciveData of the first queued action whose
	/// mid differs from our own MID. The search stops at the last index. Example: queued mids [own,
	/// own, enemy] give 2; [own, own] give 1. With an empty queue it returns index 0.
	/// </summary>
	private ReciveData Relayed()
	{
		Battle.SetRpcWait( SYNCHRO_STATE.RECIVE );
		int i = 0;
		// GetApiCount() - 1 caps i at the last index, so when every entry is our own the last one
		// is used.
		while( i < Battle.GetApiCount() - 1 && Battle.GetApiList( i ).GetMid() == Battle.GetMiD() )
		{
			i++;
		}
		return Battle.GetReciveList( i );
	}

	// 通信エラーからの復帰: 相手のターンのMID、相手が落ちた側か残った側か、エラー処理の開始
	[PunRPC] private void ErrorRPC( string turnMid ) { ErrorData.SetEnemyTurnMid( long.Parse( turnMid ) ); Battle.SetErrorWait( SYNCHRO_STATE.RECIVE, "ErrorRPC::RECIVE::" ); }
	[PunRPC] private void ErrorStartRPC() { Battle.StartErrorConnect(); }
	[PunRPC] private void ErrorStartDropRPC() { ErrorData.SetIsEnemyDropF( true ); }
	[PunRPC] private void ErrorStartRemainRPC() { ErrorData.SetIsEnemyRemainF( true ); }

	// 復帰の確認の各段: 相手の状態を ConnectErrorData に入れて、確認の待ちを受け取り済みにする
	[PunRPC] private void PhotonConfrimationRPC() { Confirmed(); }
	[PunRPC] private void TurnChangeConfrimationRPC( int state ) { ErrorData.SetTurnChange( (SYNCHRO_STATE)state ); Confirmed(); }
	[PunRPC] private void PhaseConfrimationRPC( int state ) { ErrorData.SetPhaseWait( (SYNCHRO_STATE)state ); Confirmed(); }
	[PunRPC] private void RpcConfrimationRPC( int state ) { ErrorData.SetRpcWait( (SYNCHRO_STATE)state ); Confirmed(); }
	/// <summary>
	/// The check value is stored first, then the state is handled exactly as RpcConfrimationRPC
	/// handles it.
	/// </summary>
	[PunRPC] private void ReRpcConfrimationRPC( int state, int check ) { ErrorData.SetRpcCheck( check ); RpcConfrimationRPC( state ); }
	[PunRPC] private void DataConfrimationRPC( byte[] data, int count ) { ErrorData.SetData( data, count ); Confirmed(); }
	[PunRPC] private void ConnectConfrimation_StartRPC( int state, int max ) { ErrorData.SetConnectWait( (SYNCHRO_STATE)state ); ErrorData.SetApiMax( max ); Confirmed(); }
	[PunRPC] private void ConnectConfrimation_ReturnRPC( int state, int count ) { ErrorData.SetConnectWait( (SYNCHRO_STATE)state ); ErrorData.SetApiCount( count ); Confirmed(); }
	/// <summary>
	/// The opponent's queued API arrives as a relayed action and is queued the same way
	/// UpdataMainCor does it.
	/// </summary>
	[PunRPC] private void ConnectConfrimation_ApiRPC( int api, string mid ) { UpdataMainCor( api, mid ); Confirmed(); }
	[PunRPC] private void ConnectConfrimation_EndRPC() { ErrorData.SetApiEndF( true ); Confirmed(); }

	/// <summary>
	/// Every confirmation step ends here, after its data has been stored in ConnectErrorData.
	/// </summary>
	private void Confirmed()
	{
		Battle.SetErrorConfrimationWait( SYNCHRO_STATE.RECIVE, "Confrimation::RECIVE::" );
	}
}
