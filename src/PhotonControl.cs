/*
 * Drives one device's Photon session for a two-player battle: it connects, joins the lobby and a
 * named room, finds the shared room object and the two synchronised objects, forwards battle RPCs
 * to the other device, and removes those objects again. Photon callbacks record each stage's
 * outcome in photonF through SetPhotonF. The Photon_Connect coroutine polls those flags once per
 * frame, moving to the next stage on success and stopping when the END slot records a failure. A
 * background thread started on application pause disconnects if the pause lasts about ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Utage;

public class PhotonControl : MonoBehaviour
{
	/// <summary>
	/// Stages of the connection sequence; each value is an index into photonF, and END is the slot
	/// where failures are recorded rather than a stage that can succeed.
	/// </summary>
	public enum PHOTON
	{
		NONE = 0,
		CONNECT_PHOTON,
		CONNECT_MASTER,
		LOBBY_JOIN,
		ROOM_JOIN,
		END,
		MAX,
	}

	/// <summary>
	/// Outcome stored per stage. Under END, FAILED marks a disconnect and END a failed room join;
	/// NONE means nothing has been recorded yet.
	/// </summary>
	public enum TYPE
	{
		NONE = 0,
		SUCCESS,
		FAILED,
		END,
		MAX,
	}

	/// <summary>
	/// The stage most recently passed to SetPhotonF, including failures written to END; reset to
	/// NONE by Init_Photon.
	/// </summary>
	[SerializeField]
	private	PHOTON					photonType;

	/// <summary>
	/// One outcome per PHOTON value, indexed by the enum's int value, so its length must stay at
	/// least PHOTON.MAX.
	/// </summary>
	[SerializeField ]
	private TYPE[]					photonF		=	new TYPE[(int)PHOTON.MAX];

	private	GameObject				photonObj	=	null;	//	ルームオブジェクト
	/// <summary>
	/// Slot 0 holds 1P's synchronised object and slot 1 2P's, on both devices.
	/// </summary>
	private	GameObject[]			synchroObj	=	new GameObject[2];	//	同期オブジェクト
	/// <summary>
	/// Cached by GetPhotonView after the first successful lookup; null until the room object has
	/// been found.
	/// </summary>
	private	PhotonView				photonView;			//	ルームオブジェクト
	/// <summary>
	/// Non-null only while a pause countdown is running; StartThread checks it so a second pause
	/// doesn't start a second thread.
	/// </summary>
	private	Thread					disConnectThread	=	null;
	/// <summary>
	/// Written on the main thread by OnApplicationPause and read by the countdown thread once per
	/// second.
	/// </summary>
	private	bool					isPause		=	false;

	private	static	Dictionary<string,int>	bth;

	[ContextMenu("TEST")]
	public	void	DebugDisConnect()
	{
		PhotonNetwork.Disconnect ();
	}

	void Awake()
	{
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// Precondition: the room object "PhotonObj(Clone)" must already be in the scene, since
	/// GetPhotonView locates it and photonObj.transform is read below without a null check. Any
	/// child not named "PhotonSynchroObj" goes to the other slot, so with more than two children
	/// the last such child wins.
	/// </summary>
	public	void	Init()
	{
		//	使用スクリプトのコンポーネント取得
		GetPhotonView ();
		string	obj_	=	"PhotonSynchroObj";
		foreach (Transform child in photonObj.transform)
		{
			// Each device's own child is named "PhotonSynchroObj": 1P files it in slot 0 and 2P in
			// slot 1, so both sides agree on which object is whose.
			if (ConnectControl.self.GetUser_1P ())
			{
				if (child.name	==	obj_)
				{
					synchroObj[0]	=	child.gameObject;
				}
				if (child.name	!=	obj_)
				{
					synchroObj[1]	=	child.gameObject;
				}
			}
			else
			{
				if (child.name	==	obj_)
				{
					synchroObj[1]	=	child.gameObject;
				}
				if (child.name	!=	obj_)
				{
					synchroObj[0]	=	child.gameObject;
				}

			}
		}
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and false when it returns;
	/// pausing starts the disconnect countdown and resuming aborts it.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		Debug.Log( "OnApplicationPause" );
		if (pauseStatus)
		{
			Debug.Log( "applicationWillResignActive or onPause" );
			isPause	=	true;
			StartThread ();
		}
		else
		{
			Debug.Log( "applicationDidBecomeActive or onResume" );
			isPause	=	false;
			StopThread ();
		}
	}

	//	スリープが一定時間続いたら切断
	private	void	StartThread()
	{
		if (disConnectThread == null)
		{
			disConnectThread	=	new	Thread (DisConnectThread);
			disConnectThread.Start ();
		}
	}

	private	void	StopThread()
	{
		if (disConnectThread != null)
		{
			// Resuming before the countdown finishes aborts the thread and clears the field, so
			// the next pause starts counting from zero.
			disConnectThread.Abort ();
			disConnectThread	=	null;
		}
	}

	/// <summary>
	/// Wakes once per second. If the app has resumed, it ends without doing anything; otherwise, on
	/// the tenth wake, about ten seconds after the pause, it clears the field so a later pause can
	/// start a new thread, then disconnects from Photon, which leads PUN to call
	/// OnDisconnectedFromPhoton.
	/// </summary>
	private	void	DisConnectThread()
	{
		int		count_	=	0;
		while (true)
		{
			Thread.Sleep (1000);
			count_++;
			if (!isPause)
			{
				break;
			}
			if (count_	==	10)
			{
				disConnectThread	=	null;
				PhotonNetwork.Disconnect ();
				break;
			}
		}
	}


	//	ルーム、同期オブジェクト削除
	public	void	NetworkDestroy(int type_	=	0)
	{
		bool	room_	=	false;
		bool	synchro_	=	false;

		// type_ selects what to remove: 0 removes the synchronised objects and the room object, 1
		// only the room object, 2 only the synchronised objects, and any other value removes
		// nothing. Only objects whose PhotonView is owned by this client are destroyed, so each
		// device removes just its own.
		switch (type_)
		{
		case	0:
			room_		=	true;
			synchro_	=	true;
			break;
		case	1:
			room_		=	true;
			synchro_	=	false;
			break;
		case	2:
			room_		=	false;
			synchro_	=	true;
			break;
		}

		//	同期オブジェクトを削除
		if (synchro_)
		{
			// GetSynchroObj is used rather than the array, so an empty slot triggers a scene
			// search first.
			for (int i = 0; i < synchroObj.Length; i++)
			{
				GameObject obj_ = GetSynchroObj (i);
				if (obj_ != null)
				{
					PhotonView myPV	=	obj_.GetComponent<PhotonView> ();
					if ((myPV != null) && (myPV.isMine))
					{
						PhotonNetwork.Destroy (obj_);
					}
				}
			}
		}
		//	ルームオブジェクトを削除
		if( room_	&&	photonObj != null )
		{
			PhotonView myPV_	=	photonObj.GetComponent<PhotonView> ();
			if ((myPV_ != null) && (myPV_.isMine))
			{
				PhotonNetwork.Destroy (photonObj);
			}
		}
	}

	//	ルームを閉じる
	public IEnumerator PhotonDestroy(bool isError_ =false)
	{
		//	ルームを削除を実施
		while( true )
		{
			// Repeats every frame until photonObj reads as null. With at most one player left,
			// this client destroys the room object whoever owns it; with more, it destroys the
			// object only if it owns it, and otherwise keeps yielding until the object is
			// destroyed by other means. On error, the object is removed locally with Unity's
			// Destroy, which takes effect at the end of the frame, so the null check passes on a
			// later pass.
			bool isF_ = false;
			
			if (!isError_)
			{
				int playerCount_	=	ConnectControl.self.GetPlayerCount ();
				if (playerCount_ <= 1)
				{
					if (photonObj != null)
					{
						PhotonNetwork.Destroy (photonObj);
					}
				}
				else
				{
					if (photonObj != null)
					{
						PhotonView myPV_ = photonObj.GetComponent<PhotonView> ();
						if ((myPV_ != null) && (myPV_.isMine))
						{
							PhotonNetwork.Destroy (photonObj);
						}
					}
				}
			}
			else
			{
				Destroy (photonObj);
			}
			// Unity's overloaded == treats a destroyed object as null, and that is what ends the
			// loop.
			isF_	=	(photonObj	==	null) ? true : false;
			//	削除が確認出来たら抜ける
			if( isF_ )
			{
				break;
			}
			yield return null;
		}
	}

	//	同期オブジェクトを閉じる
	public IEnumerator SynchroDestroy(bool isError_ =false)
	{
		//	同期オブジェクト削除を実施
		while( true )
		{
			// Same pattern as PhotonDestroy, applied to both synchronised slots: destroy all of
			// them when alone, only owned ones when another player is present, and use local
			// Destroy on error.
			bool isF_ = false;
			
			if (!isError_)
			{
				int playerCount_	=	ConnectControl.self.GetPlayerCount ();
				if (playerCount_ <= 1)
				{
					for (int i = 0; i < synchroObj.Length; i++)
					{
						GameObject obj_ = GetSynchroObj (i);
						if (obj_ != null)
						{
							PhotonNetwork.Destroy (obj_);
						}
					}
				}
				else
				{
					for (int i = 0; i < synchroObj.Length; i++)
					{
						GameObject obj_ = GetSynchroObj (i);
						if (obj_ != null)
						{
							PhotonView myPV	=	obj_.GetComponent<PhotonView> ();
							if ((myPV != null) && (myPV.isMine))
							{
								PhotonNetwork.Destroy (obj_);
							}
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < synchroObj.Length; i++)
				{
					GameObject obj_ = GetSynchroObj (i);
					if (obj_ != null)
					{
						Destroy (obj_);
					}
				}
			}
			// Both slots must read null to finish. GetSynchroObj searches the scene for any empty
			// slot, so a remaining "PhotonSynchroObj(Clone)" can refill a slot and keep the loop
			// going.
			isF_	=	(GetSynchroObj(0) == null) && (GetSynchroObj(1) == null) ? true : false;

			if (isF_ )
			{
				break;
			}
			yield return null;
		}
	}

	private	void	Init_Photon()
	{
		// Clearing every slot, END included, matters because SetPhotonF won't overwrite a recorded
		// END failure with another failure but does accept NONE. Without this reset, a stale
		// SUCCESS would skip a stage and a stale END failure would abort the new attempt on its
		// first check.
		SetPhotonType (PHOTON.NONE);
		// Runs from NONE through END, which covers every index of photonF.
		for (int j = 0; j < (int)PHOTON.MAX; j++)
		{
			PHOTON	type_	=	(PHOTON)j;
			SetPhotonF (type_, TYPE.NONE);
		}
	}

	/// <summary>
	/// Hands the master-client role to the local player.
	/// </summary>
	public	void	Photon_Master()
	{
		PhotonPlayer	player_	=	PhotonNetwork.player;
		PhotonNetwork.SetMasterClient (player_);
	}

#region	ルーム作成関連

	/// <summary>
	/// Resets all stage flags, then runs the connect, lobby and room sequence as a coroutine on
	/// this component.
	/// </summary>
	public	void	ReConnect_Photon()
	{
		Init_Photon ();
		StartCoroutine (Photon_Connect ());
	}

	/// <summary>
	/// Three stages run in order. Each sends its request only if its flag isn't already SUCCESS,
	/// then polls once per frame: success moves on, and a FAILED or END value in the END slot
	/// abandons the whole sequence. There is no time limit, so if neither outcome is ever recorded
	/// the coroutine keeps waiting.
	/// </summary>
	private	IEnumerator Photon_Connect()
	{

		//	サーバーに接続を実施
		{
			bool isConenctF_	=	GetPhotonF (PHOTON.CONNECT_MASTER);
			if (!isConenctF_)
			{
				// "1.0" is the game version string passed to Photon's settings-based connect.
				PhotonNetwork.ConnectUsingSettings ("1.0");
			}
			while( true )
			{
				isConenctF_	=	GetPhotonF (PHOTON.CONNECT_MASTER);
				bool	isEnd_Failed_	=	GetPhotonF (PHOTON.END, TYPE.FAILED);
				bool	isEnd_	=	GetPhotonF (PHOTON.END, TYPE.END);
				//	サーバー接続に成功したら抜ける
				if (isConenctF_)
				{
					break;
				}
				//	失敗したら終了
				if (isEnd_Failed_ || isEnd_)
				{
					yield break;
				}
				yield return null;
			}
		}

		//	ロビーに参加を実施
		{
			bool isConenctF_	=	GetPhotonF (PHOTON.LOBBY_JOIN);
			if (!isConenctF_)
			{
				PhotonNetwork.JoinLobby ();
			}
			while( true )
			{
				isConenctF_	=	GetPhotonF (PHOTON.LOBBY_JOIN);
				bool	isEnd_Failed_	=	GetPhotonF (PHOTON.END, TYPE.FAILED);
				bool	isEnd_	=	GetPhotonF (PHOTON.END, TYPE.END);
				//	ロビー参加に成功したら抜ける
				if (isConenctF_)
				{
					break;
				}
				//	失敗したら終了
				if (isEnd_Failed_ || isEnd_)
				{
					yield break;
				}
				yield return null;
			}
		}

		//	ルームに参加を実施
		{
			bool isConenctF_	=	GetPhotonF (PHOTON.ROOM_JOIN);
			if (!isConenctF_)
			{
				// Joins the room whose name is held in TCGCommon.connectData; this stage never
				// creates a room.
				PhotonNetwork.JoinRoom (GetRoomName ());
			}
			while( true )
			{
				isConenctF_	=	GetPhotonF (PHOTON.ROOM_JOIN);
				bool	isEnd_Failed_	=	GetPhotonF (PHOTON.END, TYPE.FAILED);
				bool	isEnd_	=	GetPhotonF (PHOTON.END, TYPE.END);
				//	ルーム参加に成功したら抜ける
				if (isConenctF_)
				{
					// Called for its side effect: if slot 0 is empty, it triggers the scene search
					// that fills the synchronised slots.
					GetSynchroObj ();
					break;
				}
				//	失敗したら終了
				if (isEnd_Failed_ || isEnd_)
				{
					yield break;
				}
				yield return null;
			}
		}
	}
#endregion

#region	RPCコール
	/// <summary>
	/// Sends the RPC named in saveRpc_ to the other clients only, taking from saveRpc_ the
	/// arguments that name needs. PUN finds the receiver by method name, so the count, order and
	/// types of arguments here must match the receiving method; enum values travel as int and mid
	/// values as strings. A name with no case sends nothing. Every call ends with a log line of the
	/// name and arguments, or "::VIEW::NULL" when no PhotonView was found.
	/// </summary>
	public	void	StartRpc(BattleData.SaveRpc saveRpc_)
	{
		PhotonView myPhotonView	=	GetPhotonView ();
		string	debugMes_	=	"\nStartRpc";
		if (myPhotonView != null)
		{
			string	saveRpcName_	=	saveRpc_.GetRpcName ();
			debugMes_	=	debugMes_	+	"::RPCNAME::"	+	saveRpcName_;
			switch( saveRpcName_ )
			{
			case	"StartMainCor":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"ErrorRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetTurnMID ().ToString());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetTurnMID().ToString()::" + saveRpc_.GetTurnMID ();
				break;
			case	"ErrorStartRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"TurnChangeRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				// Besides sending, the turn-change case calls the two debug display hooks with no
				// arguments.
				ConnectControl.self.DebugGUI7 ();
				ConnectControl.self.DebugGUI9 ();
				break;
			case	"UpdataMainCor":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetApiType (), saveRpc_.GetApiMid ().ToString());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetApiType ()::"	+	saveRpc_.GetApiType ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetApiMid ().ToString ()::"	+	saveRpc_.GetApiMid ().ToString ();
				break;
			case	"RetlyMainCorRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetApiType (), saveRpc_.GetApiMid ().ToString());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetApiType ()::"	+	saveRpc_.GetApiType ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetApiMid ().ToString ()::"	+	saveRpc_.GetApiMid ().ToString ();
				break;
			case	"SendRpcF":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"GameStartRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"SendDataRPC_Byte":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetConnectByte ());
				// Only the byte array's length is logged, not its contents.
				debugMes_	=	debugMes_	+	"::saveRpc_.GetConnectByte ()::"	+	saveRpc_.GetConnectByte ().Length;
				break;
			case	"ConnectRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetApiType (), saveRpc_.GetApiMid ().ToString());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetApiType ()::"	+	saveRpc_.GetApiType ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetApiMid ().ToString ()::"	+	saveRpc_.GetApiMid ().ToString ();
				break;
			case	"DataConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetConnectByte (), saveRpc_.GetDataCount ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetConnectByte ()::"	+	saveRpc_.GetConnectByte ().Length;
				debugMes_	=	debugMes_	+	"::saveRpc_.GetDataCount ()::"	+	saveRpc_.GetDataCount ();
				break;
			case	"TurnChangeConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				break;
			case	"PhaseConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				break;
			case	"RpcConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				break;
			case	"ReRpcConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState (), saveRpc_.GetRpcCheck ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetRpcCheck ()::"	+	saveRpc_.GetRpcCheck ();
				break;
			case	"PhaseRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"ReturnMainCor":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"GameEndRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"ConnectConfrimation_StartRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState (), saveRpc_.GetSynchroApiMax ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSynchroApiMax ()::"	+	saveRpc_.GetSynchroApiMax ();
				break;
			case	"ConnectConfrimation_ReturnRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetSynchtoState (), saveRpc_.GetSynchroApiCount ());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetSynchtoState ()::"	+	saveRpc_.GetSynchtoState ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSynchroApiCount ()::"	+	saveRpc_.GetSynchroApiCount ();
				break;
			case	"ConnectConfrimation_ApiRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, (int)saveRpc_.GetApiType (), saveRpc_.GetApiMid ().ToString());
				debugMes_	=	debugMes_	+	"::(int)saveRpc_.GetApiType ()::"	+	saveRpc_.GetApiType ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetApiMid ()::"	+	saveRpc_.GetApiMid ().ToString ();
				break;
			case	"ConnectConfrimation_EndRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"SendRetryRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetMulligunStr ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetMulligunStr ()::"	+	saveRpc_.GetMulligunStr ();
				break;
			case	"ErrorStartDropRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"ErrorStartRemainRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"PhotonConfrimationRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others);
				break;
			case	"SendRebootRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetRebootType ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetRebootType ()::"	+	saveRpc_.GetRebootType ();
				break;
			case	"SendSummonRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid (), saveRpc_.GetPos (), saveRpc_.GetSid (), saveRpc_.GetOh (), saveRpc_.GetCho (), saveRpc_.GetSel ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCdid ()::"		+	saveRpc_.GetCdid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetPos ()::"			+	saveRpc_.GetPos ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSid ()::"			+	saveRpc_.GetSid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetOh ()::"			+	saveRpc_.GetOh ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCho ()::"			+	saveRpc_.GetCho ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSel ()::"			+	saveRpc_.GetSel ();
				break;
			case	"SendBoostRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid (), saveRpc_.GetSid ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCdid ()::"	+	saveRpc_.GetCdid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSid ()::"	+	saveRpc_.GetSid ();
				break;
			case	"SendAttackRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid (), saveRpc_.GetSel (), saveRpc_.GetSid ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCdid ()::"	+	saveRpc_.GetCdid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSel ()::"		+	saveRpc_.GetSel ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSid ()::"		+	saveRpc_.GetSid ();
				break;
			case	"SendSpellRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid (), saveRpc_.GetSel (), saveRpc_.GetSid (), saveRpc_.GetOh (), saveRpc_.GetCho ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCdid ()::"		+	saveRpc_.GetCdid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSel ()::"			+	saveRpc_.GetSel ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSid ()::"			+	saveRpc_.GetSid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetOh ()::"			+	saveRpc_.GetOh ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCho ()::"			+	saveRpc_.GetCho ();
				break;
			case	"SendTrapRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid ());
				debugMes_	=	debugMes_	+	"\nsaveRpc_.GetCdid ()::"	+	saveRpc_.GetCdid ();
				break;
			case	"SendEmotesRpc":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetEmotes ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetEmotes ()::"	+	saveRpc_.GetEmotes ();
				break;
			case	"RetlyGameStartRpc":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetRpcCount ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetRpcCount ()::"	+	saveRpc_.GetRpcCount ();
				break;
			case	"RetlyPhaseRpc":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetRpcCount ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetRpcCount ()::"	+	saveRpc_.GetRpcCount ();
				break;
			case	"RetlyTurnChangeRpc":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetRpcCount ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetRpcCount ()::"	+	saveRpc_.GetRpcCount ();
				break;
			case	"SendAbilityRPC":
				myPhotonView.RPC (saveRpcName_, PhotonTargets.Others, saveRpc_.GetCdid (), saveRpc_.GetSel (), saveRpc_.GetSid (), saveRpc_.GetAbilityId ());
				debugMes_	=	debugMes_	+	"::saveRpc_.GetCdid ()::"	+	saveRpc_.GetCdid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSel ()::"		+	saveRpc_.GetSel ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetSid ()::"		+	saveRpc_.GetSid ();
				debugMes_	=	debugMes_	+	"::saveRpc_.GetAbilityId ()::"	+	saveRpc_.GetAbilityId ();
				break;
			}
		}
		else
		{
			debugMes_	+=	"::VIEW::NULL";
		}
		ConnectControl.self.DebugGUI7 (debugMes_, true);
	}
#endregion


#region	PhotonEvent

	//	接続完了処理
	public	void	OnConnectedToPhoton()
	{
		// PUN calls these methods by name on this MonoBehaviour; each one records its stage's
		// result in photonF, where Photon_Connect picks it up.
		TCGCommon.BattleDebugLog ("OnConnectedToPhoton");
		SetPhotonF (PHOTON.CONNECT_PHOTON, TYPE.SUCCESS);
	}

	//	接続失敗処理
	public	void	OnDisconnectedFromPhoton()
	{
		// A disconnect at any point, including the one from the pause countdown, records FAILED in
		// the END slot, which ends any running Photon_Connect wait.
		TCGCommon.BattleDebugLog ("OnConnectedToPhoton");
		SetPhotonF (PHOTON.END, TYPE.FAILED);
	}

	//	接続完了処理
	public	void	OnConnectedToMaster()
	{
		TCGCommon.BattleDebugLog ("OnConnectedToMaster");
		// Photon_Connect's first stage waits on this flag, not on CONNECT_PHOTON.
		SetPhotonF (PHOTON.CONNECT_MASTER, TYPE.SUCCESS);
	}

	//	ロビー参加完了
	public	void	OnJoinedLobby()
	{
		TCGCommon.BattleDebugLog ("OnJoinedLobby");
		SetPhotonF (PHOTON.LOBBY_JOIN, TYPE.SUCCESS);
	}

	//	ルーム参加完了
	public	void	OnJoinedRoom()
	{
		TCGCommon.BattleDebugLog ("OnJoinedRoom");
		SetPhotonF (PHOTON.ROOM_JOIN, TYPE.SUCCESS);
	}

	//	処理失敗
	private	void	OnPhotonJoinRoomFailed()
	{
		TCGCommon.BattleDebugLog ("OnPhotonJoinRoomFailed");
		// A failed room join is recorded as END under END, which keeps it distinct from a
		// disconnect's FAILED.
		SetPhotonF (PHOTON.END, TYPE.END);
	}

#endregion

		
	//	Photonのタイプ変更
	public	void	SetPhotonType(PHOTON photonType_)
	{
		this.photonType	=	photonType_;
	}
	
	//	Photonのタイプ、フラグ変更
	public	void	SetPhotonF(PHOTON photonType_, TYPE type_)
	{
		// photonType follows the latest call even when the flag write below is skipped.
		SetPhotonType (photonType_);
		bool	setPhotonF_	=	true;

		//	エラーや失敗のタイプの時はなにもしない
		if (photonType_	==	PHOTON.END && type_ != TYPE.NONE)
		{
			// Once END holds FAILED or END, later failures leave it unchanged, so the first
			// failure reason survives, while writing NONE always goes through. Example: a
			// disconnect stores FAILED, and a following join failure that tries to store END
			// leaves FAILED in place.
			bool	isNg_	=	GetPhotonF (PHOTON.END,TYPE.FAILED);
			isNg_	=	isNg_ ? true : GetPhotonF (PHOTON.END,TYPE.END);
			if (isNg_)
			{
				setPhotonF_	=	false;
			}
		}
		if (setPhotonF_)
		{
			photonF [(int)photonType_]	=	type_;
		}
	}

	//	ルームオブジェクトからスクリプト取得
	public	PhotonView GetPhotonView()
	{
		// Until the room object is found, this returns null and the lookup is retried on each
		// call. Once it is found, PhotonRPC is initialised with this component and the view is
		// cached, so that setup runs only once.
		if (photonView == null)
		{
			GameObject obj_	=	GetPhotonObj ();
			if (obj_ != null)
			{
				obj_.GetComponent<PhotonRPC> ().Init (null, GetComponent<PhotonControl>());
				photonView	=	photonObj.GetComponent<PhotonView> ();
			}

		}
		return	photonView;
	}

	//	ルームオブジェクトを取得
	public	GameObject GetPhotonObj()
	{
		if (photonObj == null)
		{
			// Unity names an instantiated prefab with a "(Clone)" suffix, which is the name
			// searched for here; the result is cached after the first hit.
			string	obj_	=	"PhotonObj(Clone)";
			photonObj	=	GameObject.Find (obj_);
		}
		return	photonObj;
	}

	//	同期オブジェクトを取得
	public	GameObject	GetSynchroObj(int num_	=	0)
	{
		GameObject	ret_	=	null;
		// An index of 2 or more returns null without a search; an empty slot triggers
		// GetErrorSynchroObj before the slot is read.
		if (synchroObj.Length > num_)
		{
			if (synchroObj [num_]	==	null)
			{
				GetErrorSynchroObj ();
			}
			ret_	=	synchroObj[num_];
		}
		return	ret_;
	}

	//	現在の部屋名を返す
	public	string	GetRoomName()
	{
		return	TCGCommon.connectData.GetRoomName ();
	}

	//	Photonのタイプを取得
	public	PHOTON	GetPhotonType()
	{
		return	photonType;
	}

	//	Photonのタイプ、フラグ取得
	public	bool	GetPhotonF(PHOTON photonType_, TYPE type_ = TYPE.SUCCESS)
	{
		// Compares for equality, so the default asks whether the stage succeeded, and passing
		// another TYPE asks for that exact outcome.
		return	photonF [(int)photonType_]	==	type_;
	}

	/// <summary>
	/// GameObject.Find returns the first match. Renaming each object filed takes it out of later
	/// searches, and its new name is the one Init looks for.
	/// </summary>
	[ContextMenu("TEST")]
	private	void	GetErrorSynchroObj()
	{
		for (int i = 0; i < synchroObj.Length; i++)
		{
			string	obj_	=	"PhotonSynchroObj(Clone)";
			GameObject childObj	=	GameObject.Find (obj_);
			if (childObj != null)
			{
				PhotonView	photonViews_	=	childObj.GetComponent<PhotonView> ();
				if (photonViews_ != null)
				{
					childObj.name = "PhotonSynchroObj";
					// Without a master client, objects fill slots in the order they are found.
					// Otherwise, the owner's actor number decides: owner 1 goes to slot 0 and any
					// other owner to slot 1.
					if (PhotonNetwork.masterClient == null)
					{
						synchroObj[i]	=	childObj;
					}
					else
					{
						if (photonViews_.ownerId == 1)
						{
							synchroObj [0]	=	childObj;
						}
						else
						{
							synchroObj [1]	=	childObj;
						}
					}
				}
			}
		}
	}
}
