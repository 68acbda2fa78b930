/*
 * Sets up and runs a two-player room. Start reads whether this player made the room, then resumes
 * Photon in one of three ways: still in the room after a battle, already connected, or connecting
 * fresh. Once the room is joined, OnJoinedRoom spawns this player's network object and saves its
 * view ID so that GetMyView can find it in photonObjList. Every outgoing message is an RPC on that
 * view, and incoming ones arrive as the Init and Receive methods. Player data is swapped with a
 * return-id handshake, and phases decide when the creator's start button shows. Starting builds
 * the battle connection data and loads the Room scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ルームマッチの部屋の画面(RoomMatch シーン). サーバーが名付けた Photon のルームに入り(作った側は作り)、
/// 各プレイヤーのフォトンオブジェクト(PhotonRoomMatchRPC)で、プレイヤーの情報、メッセージ、準備、キック、対戦開始を送り合う.
/// 対戦は "Room" シーンの ROOM_MATCHING で始まり、終わるとこの画面に戻る(Photon のルームはそのまま).
/// </summary>
public class PnlRoomMatchControl : AppBaseControl
{
	/// <summary>
	/// Cleared in OnDestroy only while it still points here, so a newer instance is not wiped.
	/// </summary>
	public static PnlRoomMatchControl self;

	// 部屋にいるプレイヤーのフォトンオブジェクト(PhotonRoomMatchRPC が自分を入れる)
	public List<GameObject> photonObjList = new List<GameObject>();

	// プレイヤーのフェイズ(SendChangePhaseRPC)
	const int PHASE_WAIT = 0;
	const int PHASE_READY = 1;
	const string PLAYER_OBJ = "Prefabs/SceneRoomMatch/PhotonRoomMatchObj";
	const string FRIEND_REQUEST_DIALOG = "Prefabs/SceneRoomMatch/PnlFriendRequestDialog";

	[SerializeField] private UILabel lblRoomNo;				// ルーム番号
	[SerializeField] private UILabel lblPlayerName;
	[SerializeField] private UILabel lblPlayerPhase;
	[SerializeField] private UILabel lblEnemyName;
	[SerializeField] private UILabel lblEnemyPhase;
	[SerializeField] private UITexture texEnemyAvatar;		// 相手のアバター
	[SerializeField] private UITexture texEnemyRank;
	[SerializeField] private UITexture texEnemyDegree;
	[SerializeField] private UILabel lblMessage;			// 届いたメッセージ
	[SerializeField] private GameObject btnStart;			// 対戦開始(作った側、二人とも準備ができたら)
	[SerializeField] private GameObject btnKick;			// キック(作った側、相手がいるとき)
	[SerializeField] private PnlMessageDialog pnlMessageDialog;

	private bool isParent;			// ルームを作った側
	/// <summary>
	/// Cleared by the first opponent data received, so only that opponent is compared for the
	/// friend prompt.
	/// </summary>
	private bool isBattleBack;		// 対戦から戻った(Photon のルームに入ったまま)
	/// <summary>
	/// The start button shows only for the creator, and only while both phases are READY. SetPhase
	/// and RecieveUserPhase both recompute it.
	/// </summary>
	private int playerPhase = PHASE_WAIT;
	private int enemyPhase = PHASE_WAIT;

	public override void Awake()
	{
		base.Awake();
		self = this;
	}

	void Start()
	{
		init();
		// Clears back-button entries left by the previous scene before pushing this one.
		AndroidBackButtonMgr.self.Reset();
		AndroidBackButtonMgr.self.Push(this, "OnClickExit");
		pnlMessageDialog.Init(this);
		isParent = UserConfig.GetRoomMatchParentType() == AppConfig.ROOM_MATCH_PARENT;
		lblRoomNo.text = UserConfig.GetRoomMatchNo();
		// SetEnemy reads isParent through RecieveUserPhase, so isParent has to be set first.
		SetEnemy(null);
		SetPhase(PHASE_WAIT);

		PhotonNetwork.isMessageQueueRunning = true;	// 対戦から戻る間止めてあった Photon の受信(UIControl.Game_End)を再開する
		// True when the Photon room survived the battle. Joining is then skipped, and OnJoinedRoom
		// spawns a new object in place of the one ReceiveGotoBattle destroyed.
		isBattleBack = PhotonNetwork.inRoom;
		if (isBattleBack)
		{
			OnJoinedRoom();
		}
		else if (PhotonNetwork.connected)
		{
			OnConnectedToMaster();
		}
		else
		{
			PhotonNetwork.ConnectUsingSettings("1.0");
		}
	}

	void OnDestroy()
	{
		if (self == this)
		{
			self = null;
		}
		destroy();
	}

	//------< Photon >------
	// 作った側はルームを作り、入る側はそのルームに入る(二人まで)
	public void OnConnectedToMaster()
	{
		if (isParent)
		{
			RoomOptions options_ = new RoomOptions();
			// The room is hidden from listings, so it can only be joined by its name, and it holds
			// at most two players.
			options_.isVisible = false;
			options_.maxPlayers = 2;
			PhotonNetwork.CreateRoom(UserConfig.GetRoomMatchName(), options_, null);
		}
		else
		{
			PhotonNetwork.JoinRoom(UserConfig.GetRoomMatchName());
		}
	}

	// 自分のフォトンオブジェクトを作り、自分の情報を送る
	public void OnJoinedRoom()
	{
		GameObject obj_ = PhotonNetwork.Instantiate(PLAYER_OBJ, Vector3.zero, Quaternion.identity, 0);
		obj_.GetComponent<PhotonRoomMatchRPC>().Init(this);
		// Each client holds both players' objects, so this ID is how GetMyView tells its own
		// object apart.
		UserConfig.SetRoomMatchViewID_Player(obj_.GetComponent<PhotonView>().viewID);
		// A return id of 0 marks a first announcement. The receiver answers with 1, and 1 gets no
		// reply. Example: the joiner sends 0, the creator answers 1, and the exchange stops there.
		SendUserData(0);
	}

	public void OnPhotonCreateRoomFailed()
	{
		OnPhotonJoinRoomFailed();
	}

	// ルームに入れなかった: 知らせてマイページへ
	public void OnPhotonJoinRoomFailed()
	{
		CommonDialogData dialogData = new CommonDialogData();
		dialogData.text = "ルームに入れませんでした。";
		dialogData.buttonNumType = CommonDialogData.BUTTON_NUM_TYPE.ONE;
		dialogData.okCallback = OnClickExit;
		GetCommonDialogManager().CreateCommonDialog(dialogData, AppConfig.DIALOG_TYPE.COMMON);
	}

	// 相手が部屋を出た
	public void OnPhotonPlayerDisconnected(PhotonPlayer player_)
	{
		// Removes destroyed entries and the leaving opponent's object, matched by its stored view
		// ID; this player's own object stays.
		photonObjList.RemoveAll(o => o == null || o.GetComponent<PhotonView>().viewID == UserConfig.GetRoomMatchViewID_Enemy());
		SetEnemy(null);
	}

	// 自分のフォトンオブジェクトのビュー
	PhotonView GetMyView()
	{
		GameObject obj_ = photonObjList.Find(o => o != null && o.GetComponent<PhotonView>().viewID == UserConfig.GetRoomMatchViewID_Player());
		return obj_ == null ? null : obj_.GetComponent<PhotonView>();
	}

	void SendUserData(int return_id)
	{
		UserData user_ = UserDataManager.Instance.GetUserData();
		PhotonView view_ = GetMyView();
		// Sent to All, so this player's own data also comes back; InitPlayerData then only sets
		// the player's name.
		view_.RPC("SendUserDataRPC", PhotonTargets.All, UserConfig.GetMID(), user_.avatarID, user_.rankID, user_.degreeID, user_.userName,
			view_.viewID, return_id);
	}

	//------< 受信(PhotonRoomMatchRPC) >------
	// プレイヤーの情報. 入ってきた相手(return_id 0)には自分の情報を返す. 対戦から戻って同じ相手ならフレンド申請を出す
	public void InitPlayerData(int user_id, string avatar_id, int rank_id, string degree_id, string user_name, int view_id, int return_id)
	{
		if (user_id == UserConfig.GetMID())
		{
			lblPlayerName.text = user_name;
			return;
		}
		// The friend prompt is due only right after a battle, and only for the same opponent.
		// Example: stored friend 500 and data arriving from 500 gives true; data from 600 gives
		// false.
		bool again_ = isBattleBack && UserConfig.GetRoomMatchFriendID() == user_id;
		isBattleBack = false;
		UserConfig.SetRoomMatchViewID_Enemy(view_id);
		UserConfig.SetRoomMatchFriendID(user_id);
		SetEnemy(user_name);
		// Rank 7 becomes "007", and a degree of "12" is parsed and padded to "012". A non-numeric
		// degree throws.
		StartCoroutine(LoadEnemyIcons(avatar_id, rank_id.ToString("D3"), int.Parse(degree_id).ToString("D3"), again_));
		if (return_id == 0)
		{
			SendUserData(1);
		}
	}

	public void ReceiveRoomMessage(string message)
	{
		lblMessage.text = message;
	}

	public void RecieveUserPhase(int phase)
	{
		enemyPhase = phase;
		lblEnemyPhase.text = PhaseText(phase);
		btnStart.SetActive(isParent && playerPhase == PHASE_READY && enemyPhase == PHASE_READY);
	}

	// 作った側に出された
	public void RecieveKick()
	{
		LoadTransition.Load("NewMenu", 0.2f, Color.black);
	}

	// 対戦開始: 作った側が 1P. "Room" シーンがこのルームの二人でサーバーにゲームを作る(BATTLE_MATCHING_ROOM)
	public void ReceiveGotoBattle()
	{
		// Both clients make the creator MID01, so they build the same game data. Example: creator
		// 100 and joiner 200 give MID01=100 and MID02=200 on both sides.
		long parent_ = isParent ? UserConfig.GetMID() : UserConfig.GetRoomMatchFriendID();
		long child_ = isParent ? UserConfig.GetRoomMatchFriendID() : UserConfig.GetMID();
		// Keeps the country ID from the existing connectData, which must already be set.
		TCGCommon.connectData = new BattleData.CONNECTDATA((long)TCGCommon.GAMETYPE.ROOM_MATCHING, long.Parse(UserConfig.GetRoomMatchNo()),
			UserConfig.GetRoomMatchName(), TCGCommon.connectData.GetCountryID(), false);
		BattleData.GAMEDATA gameData_ = new BattleData.GAMEDATA();
		gameData_.SetMID01(parent_);
		gameData_.SetMID02(child_);
		TCGCommon.connectData.SetGameData(gameData_);
		// Removes this player's network object before leaving; on return, OnJoinedRoom creates a
		// new one.
		PhotonNetwork.Destroy(GetMyView().gameObject);
		LoadTransition.Load("Room", 0.2f, Color.black);
	}

	//------< ボタン >------
	public void OnClickMessage()
	{
		pnlMessageDialog.OpenMessageDialog();
	}

	public void SendRoomMessage(string message)
	{
		GetMyView().RPC("SendMessageRPC", PhotonTargets.All, message);
	}

	// 準備ができた/やめた
	public void OnClickReady()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		SetPhase(playerPhase == PHASE_READY ? PHASE_WAIT : PHASE_READY);
		// Sent only to Others, because SetPhase has already updated the local phase.
		GetMyView().RPC("SendChangePhaseRPC", PhotonTargets.Others, playerPhase);
	}

	public void OnClickKick()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		GetMyView().RPC("SendKickRPC", PhotonTargets.Others);
	}

	public void OnClickStart()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK);
		// Sent to All, so the creator also runs ReceiveGotoBattle through its own RPC.
		GetMyView().RPC("SendGotoBattleRPC", PhotonTargets.All);
	}

	// 部屋を出る: マイページ(MenuManager が Photon を切り、ルームの設定を消す)
	public void OnClickExit()
	{
		SoundManager.Instance.PlaySE(SoundConfig.SE_Type.WINDOW_CLOSE);
		LoadTransition.Load("NewMenu", 0.2f, Color.black);
	}

	// 前の対戦の相手にフレンド申請を送る(PnlFriendRequestDialog)
	public void FriendRequest()
	{
		StartCoroutine(PostFriendRequest(UserConfig.GetRoomMatchFriendID()));
	}

	IEnumerator PostFriendRequest(int friend_id)
	{
		yield return new Connect.WaitForPost(ConnectConfig.ApiType.FRIEND_REQUEST, Connect.ResultType.JSON, true, false,
			(ConnectStatus stat, ref ConnectContainer container) => {
				if (stat == ConnectStatus.INIT) {
					// The form field is added only at the INIT stage, and the reply is not read.
					container.post.Add("id", friend_id.ToString());
				}
			});
	}

	//------< 表示 >------
	void SetPhase(int phase)
	{
		playerPhase = phase;
		lblPlayerPhase.text = PhaseText(phase);
		btnStart.SetActive(isParent && playerPhase == PHASE_READY && enemyPhase == PHASE_READY);
	}

	// 相手(null: いない)
	void SetEnemy(string user_name)
	{
		// Also resets the opponent's phase to WAIT, which hides the start button. With no
		// opponent, the phase label is blanked as well.
		lblEnemyName.text = user_name ?? string.Empty;
		texEnemyAvatar.mainTexture = null;
		texEnemyRank.mainTexture = null;
		texEnemyDegree.mainTexture = null;
		btnKick.SetActive(isParent && user_name != null);
		RecieveUserPhase(PHASE_WAIT);
		if (user_name == null)
		{
			lblEnemyPhase.text = string.Empty;
		}
	}

	static string PhaseText(int phase)
	{
		return phase == PHASE_READY ? "準備OK" : "準備中";
	}

	IEnumerator LoadEnemyIcons(string avatar_id, string rank_id, string degree_id, bool friendRequest_)
	{
		// The loads are awaited one after another, each setting up and waiting on the shared
		// download manager.
		yield return StartCoroutine(LoadIcon(texEnemyAvatar, avatar_id, DownLoadManager.ASSETTYPE.AVATAR, DownLoadManager.SIZE.MAX));
		yield return StartCoroutine(LoadIcon(texEnemyRank, rank_id, DownLoadManager.ASSETTYPE.RANK, DownLoadManager.SIZE.S));
		yield return StartCoroutine(LoadIcon(texEnemyDegree, degree_id, DownLoadManager.ASSETTYPE.DEGREE, DownLoadManager.SIZE.MAX));
		if (friendRequest_)
		{
			// Opens after every icon has loaded, so the dialog gets the finished textures.
			GameObject obj_ = NGUITools.AddChild(gameObject, Resources.Load(FRIEND_REQUEST_DIALOG) as GameObject);
			obj_.GetComponent<PnlFriendRequestDialog>().Init(this, lblEnemyName.text, texEnemyAvatar.mainTexture, texEnemyRank.mainTexture, texEnemyDegree.mainTexture);
		}
	}

	IEnumerator LoadIcon(UITexture tex_, string name_, DownLoadManager.ASSETTYPE type_, DownLoadManager.SIZE size_)
	{
		DownLoadManager.self.SetResource(name_, type_, size_, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
		DownLoadManager.self.LoadStart();
		while (!DownLoadManager.self.GetLoadEnd())
		{
			yield return null;
		}
		// Fetched with the same key arguments that were passed to SetResource.
		tex_.mainTexture = DownLoadManager.self.GetTexture(name_, type_, size_, DownLoadManager.PLACE.MAX, DownLoadManager.VOICE.MAX);
	}
}
