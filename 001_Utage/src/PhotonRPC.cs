using UnityEngine;

/// <summary>
/// ルームマッチのフォトンオブジェクト(PhotonObj)が持つRPCの受け口.
/// PnlRoomMathing が送る RPC を受けて、相手から来たゲーム情報と開始の合図をルームマッチ画面へ渡す.
/// </summary>
public class PhotonRPC : MonoBehaviour
{
	private PnlRoomMathing roomMathing = null;			//ルームマッチ画面

	// 初期化(ルームマッチ画面は roomMathing_、バトルは photonControl_ を渡す)
	public void Init( PnlRoomMathing roomMathing_, PhotonControl photonControl_ = null )
	{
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
		gameData.SetGID( long.Parse( gid ) );
		gameData.SetTP( tp );
		gameData.SetMID01( long.Parse( mid1 ) );
		gameData.SetMID02( long.Parse( mid2 ) );
		gameData.SetFst( first );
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
}
