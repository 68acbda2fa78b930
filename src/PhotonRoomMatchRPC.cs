/*
 * Receives the Photon room-matching RPCs and passes each one to the PnlRoomMatchControl singleton,
 * which holds the room logic. Awake adds each spawned networked object to that control's
 * photonObjList and keeps at most two there, so any further instance destroys itself.
 */
using UnityEngine;

public class PhotonRoomMatchRPC : MonoBehaviour {
	const int MATCHING_USER_MAX = 2; // マッチング上限

	void Awake()
	{
		Debug.Log("PhotonViewが生成されました");
		// With no PnlRoomMatchControl.self yet, the object is neither registered nor destroyed.
		if (PnlRoomMatchControl.self)
		{
			if (PnlRoomMatchControl.self.photonObjList.Count < 2)
			{
				PnlRoomMatchControl.self.photonObjList.Add(this.gameObject);
			}
			else
			{
				Destroy(this.gameObject);	
			}
		}
	}

	// 初期化
	public void Init( PnlRoomMatchControl roomMatch_con)
	{

	}

	/// <summary>
	/// PUN runs these handlers by method name on the PhotonView that receives the call.
	/// </summary>
	[PunRPC]
	/// <summary>
	/// ユーザーデータ送信
	/// </summary>
	private void SendUserDataRPC(int user_id, System.String avatar_id, int rank_id, System.String degree_id, System.String user_name, 
		int view_id, int return_id)
	{
		// Each handler needs PnlRoomMatchControl.self to be set, and passes its arguments through
		// unchanged.
		PnlRoomMatchControl.self.InitPlayerData(user_id, avatar_id, rank_id, degree_id, user_name, view_id, return_id);
	}

	[PunRPC]
	/// <summary>
	/// メッセージ送信
	/// </summary>
	private void SendMessageRPC(System.String message)
	{
		PnlRoomMatchControl.self.ReceiveRoomMessage(message);
	}

	/// <summary>
	/// フェイズ変更送信
	/// </summary>
	[PunRPC]
	private void SendChangePhaseRPC(int phase)
	{
		PnlRoomMatchControl.self.RecieveUserPhase(phase);
	}

	/// <summary>
	/// キック送信
	/// </summary>
	[PunRPC]
	private void SendKickRPC()
	{
		PnlRoomMatchControl.self.RecieveKick();
	}

	/// <summary>
	/// バトルへ送信（サンプルでは対戦前ダイアログ送信）
	/// </summary>
	[PunRPC]
	private void SendGotoBattleRPC()
	{
		PnlRoomMatchControl.self.ReceiveGotoBattle();
	}
}
