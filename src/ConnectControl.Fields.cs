/*
 * Holds ConnectControl's shared battle, sound, network, tutorial and debug state, and drives
 * server traffic as a queue. UpdataMainCor appends an API and its payload, and StartMainCor starts
 * MainCor. For the head of the queue, MainCor runs ConnectCor's state machine and then the
 * returned commands, drops the head, and repeats until the queue empties, an error occurs or the
 * game ends. In RPC-synced battles, Photon RPCs mirror these calls: one side posts to the server
 * and reports with ConnectRPC while the other waits on connectWait. Through Wait, the
 * SYNCHRO_STATE fields keep an opponent RPC that arrives before the local wait starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleData;
using static TCGCommon;

//ConnectControl の各パートが使うフィールドと小さなアクセサ、通信の流れ（API→コマンド）
public partial class ConnectControl : AppBaseControl
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the effect classes reach the battle through it, for
	/// example to play sounds.
	/// </summary>
	public static ConnectControl self;

	/// <summary>
	/// Every RPC here goes through it (SendRpc, MainConnectWaitCor); Start initialises it only
	/// inside a Photon room.
	/// </summary>
	[SerializeField] PhotonControl photonControl;

	//------< バトルデータ >------
	GAMEDATA gameData = new GAMEDATA();
	PCDATA[] pcData = { new PCDATA(), new PCDATA() };
	SynchroData[] synchroData = { new SynchroData(), new SynchroData() };
	Dictionary<long, CARDDATA> cardDic = new Dictionary<long, CARDDATA>();
	Dictionary<long, CARDDATA> baseCardDic = new Dictionary<long, CARDDATA>();
	Dictionary<long, List<DetialData>> detialDic = new Dictionary<long, List<DetialData>>();
	Dictionary<long, TEXDATA> texDic = new Dictionary<long, TEXDATA>();
	Dictionary<long, VOICEDATA> voiceDic = new Dictionary<long, VOICEDATA>();
	Dictionary<COUNTRY, VOICENAVIDATA> voiceNaviDic = new Dictionary<COUNTRY, VOICENAVIDATA>();
	Dictionary<SoundConfig.SE_Type, AudioClip> seDic = new Dictionary<SoundConfig.SE_Type, AudioClip>();
	Dictionary<SoundConfig.BGM_Type, AudioClip> bgmDic = new Dictionary<SoundConfig.BGM_Type, AudioClip>();
	List<SoundConfig.BGM_Type> bgmSaveList = new List<SoundConfig.BGM_Type>();
	Dictionary<CARDKEYWORD, string> keyWordDic = new Dictionary<CARDKEYWORD, string>();
	Dictionary<CARDTRIGGER, string> triggerDic = new Dictionary<CARDTRIGGER, string>();
	Dictionary<string, Texture> tutorialDic = new Dictionary<string, Texture>();
	VOICECHECKDATA checkVoiceData;
	AudioClip checkClipVoice;
	DownLoadManager.VOICE specialVoice = DownLoadManager.VOICE.MAX;

	//------< 通信 >------
	//サーバーのコマンド名（type）→ COMMOND：名前を小文字にしたもの（例 summon_unit）
	Dictionary<string, COMMOND> cmdBaseList = CreateCmdBaseList();
	/// <summary>
	/// apiList and reciveList move together: UpdataMainCor appends one entry to each, and MainCor
	/// removes index 0 from both after each API, so index i of one matches index i of the other.
	/// </summary>
	List<ApiData> apiList = new List<ApiData>();
	List<ReciveData> reciveList = new List<ReciveData>();
	List<CommondData> commondList = new List<CommondData>();
	List<LogData> logList = new List<LogData>();
	List<SaveCostData> saveCostList = new List<SaveCostData>();
	List<SaveDamageData> saveDamageList = new List<SaveDamageData>();
	ApiData saveApi;
	ReciveData saveRecive;
	/// <summary>
	/// Set by MainCor to the head API when its connection ends in ERROR.
	/// </summary>
	ApiData errorApi;
	ConnectErrorData connectErrorData = new ConnectErrorData();
	/// <summary>
	/// The API being sent now, set by StartConnect for the ConnectCor handlers; it stays Max until
	/// the first one.
	/// </summary>
	ConnectConfig.ApiType api = ConnectConfig.ApiType.Max;
	Connect.WaitForPost post;
	string connectStr = string.Empty;
	byte[] connectByte = new byte[0];
	/// <summary>
	/// Counts finished APIs: ConnectCor adds one at each API_END.
	/// </summary>
	int dataCount;
	int enemyDataCount;
	Coroutine cor;
	Coroutine connectCor;
	Coroutine commondCor;
	/// <summary>
	/// Non-null while MainCor runs; StartMainCor checks it to avoid starting a second MainCor, and
	/// MainCor nulls it on exit.
	/// </summary>
	Coroutine mainCor;
	//相手から届いた応答（SendDataRPC_Byte）をまだコマンドにしていない
	bool updataByteF;
	/// <summary>
	/// Raised once at the start and once at the end of each synced MainConnectWaitCor.
	/// </summary>
	int mainConnectWaitCount;
	bool checkDialogF;
	CONNECT connectState = CONNECT.END;
	MAIN_CONNECT mainConnectState = MAIN_CONNECT.END;
	ERROR_CONNECT ErrorConnectState = ERROR_CONNECT.MAX;

	//相手との同期待ち
	SYNCHRO_STATE connectWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE rpcWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE phaseWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE turnChangeWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE errorWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE errorConfrimationWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE startWait = SYNCHRO_STATE.END;
	SYNCHRO_STATE gameEndWait = SYNCHRO_STATE.END;

	//------< チュートリアル >------
	TUTORIAL_STATE tutorialState = TUTORIAL_STATE.MAX;
	/// <summary>
	/// Sized MAX + 1 so that (int)TUTORIAL_STATE.MAX is a valid index; TutorialInit replaces it
	/// with a fresh all-false array.
	/// </summary>
	bool[] tutorial_F = new bool[(int)TUTORIAL_STATE.MAX + 1];
	bool isTutorialSummonF;
	//チュートリアルの相手のカードは自分と同じ番号にこの値を足したもの
	long enemyid = 100;
	//チュートリアルのカードごとの召喚・攻撃エフェクト（シーンで設定する）
	[SerializeField] EFFECT_ID[] tutorial01_Summon_IDs_ = new EFFECT_ID[0];
	[SerializeField] EFFECT_ID[] tutorial01_Attack_IDs_ = new EFFECT_ID[0];
	[SerializeField] EFFECT_ID[] tutorial02_Summon_IDs_ = new EFFECT_ID[0];
	[SerializeField] EFFECT_ID[] tutorial02_Attack_IDs_ = new EFFECT_ID[0];

	//------< デバッグ >------
	public bool bochi;
	public float debugWaitConnect = 1.0f;
	int debugCount;
	bool debugIsOnce;
	[SerializeField] int debugMemory = 1;
	[SerializeField] long debugAttackCdid;
	[SerializeField] long debugDamageCdid;
	[SerializeField] long detialAddCdid;
	[SerializeField] int DebugSummonPos;
	[SerializeField] EFFECT_ID attackEffect_ = EFFECT_ID.MAX;
	[SerializeField] EFFECT_ID appearEffect_ = EFFECT_ID.MAX;
	[SerializeField] CARDKEYWORD keyword_ = CARDKEYWORD.NONE;
	long debugSummonCount_User;
	long debugSummonCount_Enemy;
	string DebugguiText = string.Empty;
	string DebugguiText2 = string.Empty;
	string DebugguiText3 = string.Empty;
	string DebugguiText4 = string.Empty;
	string DebugguiText5 = string.Empty;
	string DebugguiText6 = string.Empty;
	string DebugguiText7 = string.Empty;
	string DebugguiText8 = string.Empty;
	string DebugguiText9 = string.Empty;
	string DebugguiText10 = string.Empty;

	/// <summary>
	/// Runs once per instance through the field initializer; for example, COMMOND.SELECT_CARD_START
	/// becomes the key select_card_start. MAX gets no key.
	/// </summary>
	static Dictionary<string, COMMOND> CreateCmdBaseList()
	{
		Dictionary<string, COMMOND> list_ = new Dictionary<string, COMMOND>();
		foreach (COMMOND cmd_ in Enum.GetValues(typeof(COMMOND)))
		{
			if (cmd_ != COMMOND.MAX)
			{
				// The indexer, unlike Add, lets a later member with the same lowercased name
				// replace an earlier one instead of throwing.
				list_[cmd_.ToString().ToLowerInvariant()] = cmd_;
			}
		}
		return list_;
	}

	public override void Awake()
	{
		base.Awake();
		// self is set before init() and before gameData is rebuilt from the matching result, which
		// replaces the empty GAMEDATA from the field initializer.
		self = this;
		init();
		//対戦の組み合わせ（マッチングで決まったゲーム情報）からバトルを始める
		gameData = new GAMEDATA(connectData.GetGameData());
	}

	//通信エラーの見張りはバトルの間ずっと動く。バトルを読み込む間止めてあった Photon の受信（PnlRoomMathing）を再開する
	//Photon の対戦では、ルームから持ってきた同期オブジェクトを PhotonControl が受け持つ（終わりに消すもの）
	void Start()
	{
		// Turns Photon's message dispatch back on so that RPCs queued while the scene loaded are
		// delivered.
		PhotonNetwork.isMessageQueueRunning = true;
		// Outside a room photonControl is not initialised, and GetPlayerCount reports 1.
		if (PhotonNetwork.inRoom)
		{
			photonControl.Init();
		}
		StartErrorConnect();
	}

	void OnDestroy()
	{
		// Clears self only if it still refers to this instance, so destroying an older copy leaves
		// a newer one's registration intact.
		if (self == this)
		{
			self = null;
		}
	}

	//------< 対戦の種類 >------
	//対戦の種類
	public GAMETYPE GetGameType(bool debug_ = false)
	{
		return connectData.GetGame_Id(debug_);
	}

	public bool isTutorial()
	{
		// Always asks for the non-debug game ID; only the five tutorial types count.
		switch (GetGameType(false))
		{
			case GAMETYPE.TUTORIAL_01:
			case GAMETYPE.TUTORIAL_02:
			case GAMETYPE.TUTORIAL_03:
			case GAMETYPE.TUTORIAL_04:
			case GAMETYPE.TUTORIAL_05:
				return true;
		}
		return false;
	}

	//ルームにいるプレイヤーの数（Photonを使わない対戦は自分だけ）
	public int GetPlayerCount()
	{
		// Photon's playerList includes the local player, so a room with two players gives 2.
		return PhotonNetwork.inRoom ? PhotonNetwork.playerList.Length : 1;
	}

	//------< 状態 >------
	public CONNECT GetConnectState() { return connectState; }
	void SetConnectState(CONNECT state_) { connectState = state_; }
	public MAIN_CONNECT GetMainConnectState() { return mainConnectState; }
	void SetMainConnectState(MAIN_CONNECT state_) { mainConnectState = state_; }
	//応答をコマンドにした：届いていた応答は読んだ
	void SetUpdataCmdF(bool f_) { if (f_) updataByteF = false; }
	//相手の応答が届いた。今のものと同じ応答（change_）は、読んだものならもう一度は読まない
	void SetUpdataByteF(bool f_, bool normal_, bool change_) { updataByteF = f_ && (!change_ || updataByteF); }
	public int GetDataCount() { return dataCount; }
	public int GetEnemyDataCount() { return enemyDataCount; }
	void SetEnemyDataCount(int count_) { enemyDataCount = count_; }
	public int GetMainConnectWaitCount() { return mainConnectWaitCount; }
	public bool GetCheckDialogF() { return checkDialogF; }

	//待ち始める（WAIT）前に届いていた相手のRPC（RECIVE）は残す：相手が先に着いても、待ち始めてから届いても同じ
	static SYNCHRO_STATE Wait(SYNCHRO_STATE now_, SYNCHRO_STATE state_) { return state_ == SYNCHRO_STATE.WAIT && now_ == SYNCHRO_STATE.RECIVE ? now_ : state_; }
	public bool GetConnectWait(SYNCHRO_STATE state_) { return connectWait == state_; }
	/// <summary>
	/// This setter, like the Start, Error and ErrorConfrimation setters, assigns directly and so
	/// overwrites an early RECIVE; the Rpc, Phase, TurnChange and GameEnd setters go through Wait
	/// instead.
	/// </summary>
	public void SetConenctWait(SYNCHRO_STATE state_) { connectWait = state_; }
	public bool GetRpcWait(SYNCHRO_STATE state_) { return rpcWait == state_; }
	public void SetRpcWait(SYNCHRO_STATE state_) { rpcWait = Wait(rpcWait, state_); }
	public bool GetPhaseWait(SYNCHRO_STATE state_) { return phaseWait == state_; }
	public void SetPhaseWait(SYNCHRO_STATE state_, bool send_ = true) { phaseWait = Wait(phaseWait, state_); }
	public bool GetTurnChangeWait(SYNCHRO_STATE state_) { return turnChangeWait == state_; }
	public void SetTurnChangeWait(SYNCHRO_STATE state_) { turnChangeWait = Wait(turnChangeWait, state_); }
	public bool GetErrorWait(SYNCHRO_STATE state_) { return errorWait == state_; }
	/// <summary>
	/// Also passes debug_ to DebugGUI2, as SetErrorConfrimationWait does.
	/// </summary>
	public void SetErrorWait(SYNCHRO_STATE state_, string debug_) { errorWait = state_; DebugGUI2(debug_, true); }
	public bool GetErrorConfrimationWait(SYNCHRO_STATE state_) { return errorConfrimationWait == state_; }
	public void SetErrorConfrimationWait(SYNCHRO_STATE state_, string debug_) { errorConfrimationWait = state_; DebugGUI2(debug_, true); }
	public bool GetStartWait(SYNCHRO_STATE state_) { return startWait == state_; }
	public void SetStartWait(SYNCHRO_STATE state_) { startWait = state_; }
	public bool GetGameEndWait(SYNCHRO_STATE state_) { return gameEndWait == state_; }
	public void SetGameEndWait(SYNCHRO_STATE state_) { gameEndWait = Wait(gameEndWait, state_); }

	//------< 通信の流れ >------
	//相手とRPCで同期する対戦か
	bool GetRpcF()
	{
		// Every RPC path here checks this first; without a uiControl the battle counts as
		// unsynced, and this side always posts to the server itself.
		return uiControl != null && uiControl.ConnectRpc() >= 2;
	}

	//行動を一つ積む（APIと送る内容）。相手と同期する対戦では相手にも積ませる（send_：相手から来たものは false）
	public void UpdataMainCor(ApiData api_, ReciveData recive_, bool send_ = true)
	{
		// Queues locally first. The RPC carries only the API type and api_.GetMid(), not recive_.
		AddApiList(api_);
		AddReciveList(recive_, api_.GetApi());
		if (send_ && GetRpcF())
		{
			SendRpc("UpdataMainCor", api_);
		}
	}

	//積んだ行動を順にサーバーへ送り、返ってきたコマンドを処理する。相手と同期する対戦では、
	//こちらの行動の中身（SelectRPC）より先に届くよう、始める前に相手にも始めさせる
	public void StartMainCor(bool send_ = true)
	{
		// The StartMainCor RPC goes out even when MainCor is already running here; the mainCor
		// check only stops a second local coroutine.
		if (send_ && GetRpcF())
		{
			SendRpc("StartMainCor");
		}
		if (mainCor == null)
		{
			mainCor = StartCoroutine(MainCor());
		}
	}

	//通信エラーから戻った：積んである行動があれば、相手もこちらも通信を始め直す
	void ReturnMainCor()
	{
		// A failed API is left at the head of apiList, so a non-zero count here means there is
		// work to resend.
		if (GetApiCount() != 0)
		{
			SendRpc("ReturnMainCor");
			// Passes false so that only the ReturnMainCor RPC reaches the opponent, without an
			// extra StartMainCor one.
			StartMainCor(false);
		}
	}

	//相手にRPCを送る（api_：その行動のAPIと送り主）
	void SendRpc(string rpcName_, ApiData api_ = null)
	{
		// SaveRpc carries the RPC name and, when api_ is given, the API type as an int and its mid
		// as a string.
		SaveRpc rpc_ = new SaveRpc();
		rpc_.SetRpcName(rpcName_);
		if (api_ != null)
		{
			rpc_.SetApiType((int)api_.GetApi());
			rpc_.SetApiMid(api_.GetMid().ToString());
		}
		photonControl.StartRpc(rpc_);
	}

	public bool GetMainCorEnd()
	{
		// True only when no MainCor is running and both the connection and the command processing
		// have ended.
		return mainCor == null && GetConnectEnd() && GetCommondEnd();
	}

	IEnumerator MainCor()
	{
		SetMainConnectState(MAIN_CONNECT.API_START);
		// Each pass handles the head of the queue, so APIs queued meanwhile run after it in order.
		while (GetApiCount() != 0)
		{
			SetSaveApi(0);
			SetSaveRecive(0);
			StartConnect(GetApiList(0).GetApi());
			SetMainConnectState(MAIN_CONNECT.API_WAIT);
			while (!GetConnectEnd())
			{
				yield return null;
			}
			// On error the head is not deleted: it is recorded as errorApi and stays queued for
			// ReturnMainCor to resend.
			if (GetConnectState() == CONNECT.ERROR)
			{
				SetErrorApi(GetApiList(0));
				SetMainConnectState(MAIN_CONNECT.ERROR);
				break;
			}
			SetMainConnectState(MAIN_CONNECT.COMMOND_START);
			StartCommondCor();
			SetMainConnectState(MAIN_CONNECT.COMMOND_WAIT);
			// A selection (SELECT_CARD_START) waits for the player's pick, whose API (queued after this one) goes on meanwhile.
			while (!GetCommondEnd() && !(GetApiCount() > 1 && GetCommondCount() != 0 && GetCommondList(0).GetCommond() == COMMOND.SELECT_CARD_START))
			{
				yield return null;
			}
			// Example: with a selection API and the pick's API queued, and SELECT_CARD_START at
			// the head of the commands, the wait ends early. The selection API is then dropped and
			// the pick's API is sent next while that command is still pending.
			SetMainConnectState(MAIN_CONNECT.COMMOND_END);
			DeleteApiList(0);
			DeleteReciveList(0);
			// Game end stops the loop after the head is removed; any APIs still queued are left
			// unsent.
			if (GetConnectState() == CONNECT.GAME_END)
			{
				break;
			}
		}
		SetMainConnectState(MAIN_CONNECT.END);
		// Cleared last so StartMainCor can start a fresh MainCor; an error break also ends up
		// here.
		mainCor = null;
	}

	//API一つ分の通信。相手とRPCで同期する対戦では、マスターがサーバーに送り（相手の行動はそのRPCを待ってから）、
	//もう一方は行動をRPCで渡して結果を待つ。同期しない対戦はすぐにサーバーに送る。ただしギブアップ（gidだけを送り、
	//サーバーは送った人をギブアップした側とする）はギブアップした側が送る
	//送らない側は応答を待つ（connectWait）。先に届いていた応答は消さない
	void StartConnect(ConnectConfig.ApiType api_)
	{
		// Stored so the ConnectCor state handlers know which API to send.
		api = api_;
		if (!updataByteF)
		{
			connectStr = string.Empty;
		}
		bool rpcF_ = GetRpcF();
		// Example: in an unsynced battle this is true. In a synced battle, BATTLE_GIVE_UP gives
		// true only on the side whose MiD matches the queued API's mid, and any other API gives
		// true only on the master client.
		bool apiF_ = !rpcF_ || (api_ == ConnectConfig.ApiType.BATTLE_GIVE_UP ? GetApiList(0).GetMid() == GetMiD() : PhotonNetwork.isMasterClient);
		// The side that does not post starts in WAIT, and its own ConnectEnd sets END once its
		// response is handled.
		SetConenctWait(apiF_ ? SYNCHRO_STATE.END : SYNCHRO_STATE.WAIT);
		SetConnectState(rpcF_ ? CONNECT.RPC_START : CONNECT.API_START);
		// MainCor waits for GetConnectEnd before calling StartConnect again, so a new connectCor
		// starts only after the previous one has ended.
		connectCor = StartCoroutine(ConnectCor(apiF_));
	}

	IEnumerator ConnectCor(bool apiF_)
	{
		while (true)
		{
			// One handler runs per frame. The handlers move connectState on, and END, ERROR or
			// GAME_END stops the loop.
			switch (GetConnectState())
			{
				case CONNECT.RPC_START: RpcStart(apiF_); break;
				case CONNECT.RPC_WAIT: RpcWait(apiF_); break;
				case CONNECT.API_START: ApiStart(apiF_); break;
				case CONNECT.API_WAIT: ApiWait(apiF_); break;
				// API_END finishes the response, counts it in dataCount and reports to the
				// opponent, all in the same frame.
				case CONNECT.API_END: ApiEnd(apiF_); dataCount++; ConnectEnd(apiF_); break;
			}
			CONNECT state_ = GetConnectState();
			if (state_ == CONNECT.END || state_ == CONNECT.ERROR || state_ == CONNECT.GAME_END)
			{
				break;
			}
			yield return null;
		}
		connectCor = null;
	}

	//APIの応答を送った側は、相手の待つ応答を送ったことを知らせる（ConnectRPC）。受けた側は待ちを終える
	void ConnectEnd(bool apiF_)
	{
		// Unsynced battles have no opponent to tell.
		if (!GetRpcF())
		{
			return;
		}
		if (apiF_)
		{
			SendRpc("ConnectRPC", GetApiList(0));
		}
		else
		{
			SetConenctWait(SYNCHRO_STATE.END);
		}
	}

	//送信中の通信が終わるまで待つ
	public IEnumerator GetPost()
	{
		// Returns at once when no post exists or it is already done.
		while (post != null && !post.isDone)
		{
			yield return null;
		}
	}

	//相手と同期する：RPCを送り、相手から同じRPCが届いたら（RECIVE）同期を終える（END）。Photonを使わない対戦はすぐ終わる
	//先に届いていた相手のRPCは残す（Wait）。Photonは送ったものを順に必ず届けるので送り直さない
	//待っている間は GetMainConnectWaitCount が奇数になる
	public IEnumerator MainConnectWaitCor(string rpcName_)
	{
		// Unsynced battles return without touching mainConnectWaitCount, so it stays even.
		if (!GetRpcF())
		{
			yield break;
		}
		mainConnectWaitCount++;
		// Only these three names set a wait flag; any other rpcName_ waits on startWait in the
		// loop below.
		switch (rpcName_)
		{
			case "PhaseRPC": phaseWait = Wait(phaseWait, SYNCHRO_STATE.WAIT); break;
			case "TurnChangeRPC": turnChangeWait = Wait(turnChangeWait, SYNCHRO_STATE.WAIT); break;
			case "GameStartRPC": startWait = Wait(startWait, SYNCHRO_STATE.WAIT); break;
		}
		SaveRpc rpc_ = new SaveRpc();
		rpc_.SetRpcName(rpcName_);
		// The RPC carries this player's MiD through SetTurnMID.
		rpc_.SetTurnMID(GetMiD());
		photonControl.StartRpc(rpc_);
		while (true)
		{
			SYNCHRO_STATE state_ = rpcName_ == "PhaseRPC" ? phaseWait : (rpcName_ == "TurnChangeRPC" ? turnChangeWait : startWait);
			// Any value other than WAIT, such as RECIVE from the opponent's RPC, ends the wait.
			if (state_ != SYNCHRO_STATE.WAIT)
			{
				break;
			}
			yield return null;
		}
		switch (rpcName_)
		{
			// Reset to END so that an early RECIVE is consumed here and cannot end the next wait
			// at once.
			case "PhaseRPC": phaseWait = SYNCHRO_STATE.END; break;
			case "TurnChangeRPC": turnChangeWait = SYNCHRO_STATE.END; break;
			case "GameStartRPC": startWait = SYNCHRO_STATE.END; break;
		}
		// Second raise: the count is even again once the wait is over.
		mainConnectWaitCount++;
	}

	//デバッグ・チュートリアルで積んだコマンドを処理する
	void StartDebugCor()
	{
		// Runs the queued commands without any server request; GetDebugCor reports when they have
		// ended.
		StartCommondCor();
	}

	public bool GetDebugCor()
	{
		return GetCommondEnd();
	}

	//------< コマンドの素材の読み込み >------
	//演出（エフェクト・SE）とカードの絵の読み込みを始める。読み込むものがあれば true
	bool SetLoadResource(long efid_, long cmid_, long[] cdid_)
	{
		// efid_ 0 means no effect. load_ becomes true if any part needs loading, since each check
		// ORs into it.
		bool load_ = false;
		if (efid_ != 0)
		{
			TCGCommon.SetLoadEffect((EFFECT_ID)efid_);
			// An effect whose template is not held yet is loaded too (GetLoadEffect keeps it).
			load_ |= EffectControl.self.effect_Resources.TryGetValue((EFFECT_ID)efid_, out GameObject held_) && held_ == null;
			load_ |= SetLoadSE((EFFECT_ID)efid_);
		}
		// The cards come from CardIds, so cmid_ is included once even if it is also in cdid_.
		foreach (long cdid in CardIds(cmid_, cdid_))
		{
			long mid_ = GetCardData(cdid).GetMID();
			// A mid of 0 is skipped, and a card whose HAND texture already exists needs nothing;
			// otherwise both L and M sizes are requested.
			if (mid_ != 0 && GetTexData(mid_).GetTexture(TEXDATA.TEX.HAND) == null)
			{
				DownLoadManager.self.SetResource(mid_.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE);
				DownLoadManager.self.SetResource(mid_.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.M, DownLoadManager.PLACE.BATTLE);
				load_ = true;
			}
		}
		return load_;
	}

	//読み込んだものを受け取る
	void GetLoadResource(long efid_, long cmid_, long[] cdid_)
	{
		// Takes the same arguments as SetLoadResource, so it walks the same effect and cards.
		if (efid_ != 0)
		{
			EffectControl.self.GetLoadEffect((EFFECT_ID)efid_);
		}
		foreach (long cdid in CardIds(cmid_, cdid_))
		{
			long mid_ = GetCardData(cdid).GetMID();
			if (mid_ != 0)
			{
				// L goes to the BATTLE texture and M to the HAND texture, which is the one
				// SetLoadResource checks.
				SetTexData(mid_, DownLoadManager.self.GetTexture(mid_.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.L, DownLoadManager.PLACE.BATTLE), TEXDATA.TEX.BATTLE);
				SetTexData(mid_, DownLoadManager.self.GetTexture(mid_.ToString(), DownLoadManager.ASSETTYPE.CARD, DownLoadManager.SIZE.M, DownLoadManager.PLACE.BATTLE), TEXDATA.TEX.HAND);
			}
		}
	}

	/// <summary>
	/// Example: cmid_ 5 and cdid_ {3, 5} give {3, 5}, and cmid_ 7 gives {3, 5, 7}. A null cdid_
	/// with cmid_ 0 gives an empty list. The caller's array is copied into a new list, not changed.
	/// </summary>
	static List<long> CardIds(long cmid_, long[] cdid_)
	{
		List<long> ret_ = new List<long>(cdid_ ?? new long[0]);
		if (cmid_ != 0 && !ret_.Contains(cmid_))
		{
			ret_.Add(cmid_);
		}
		return ret_;
	}

	//------< チュートリアル >------
	public void TutorialInit()
	{
		// Clears every tutorial flag and the summon flag, then picks the start state for the game
		// type; a non-tutorial game gets MAX.
		tutorial_F = new bool[(int)TUTORIAL_STATE.MAX + 1];
		isTutorialSummonF = false;
		switch (GetGameType(false))
		{
			case GAMETYPE.TUTORIAL_01: tutorialState = TUTORIAL_STATE.TUTORIAL_01_START; break;
			case GAMETYPE.TUTORIAL_02: tutorialState = TUTORIAL_STATE.TUTORIAL_02_START; break;
			case GAMETYPE.TUTORIAL_03: tutorialState = TUTORIAL_STATE.TUTORIAL_03_START; break;
			case GAMETYPE.TUTORIAL_04: tutorialState = TUTORIAL_STATE.TUTORIAL_04_START; break;
			case GAMETYPE.TUTORIAL_05: tutorialState = TUTORIAL_STATE.TUTORIAL_05_START; break;
			default: tutorialState = TUTORIAL_STATE.MAX; break;
		}
	}

	public TUTORIAL_STATE GetTutorialState() { return tutorialState; }
	void SetTutorial_State(TUTORIAL_STATE state_) { tutorialState = state_; }

	//nowF_：その段階が今の段階か、それ以外：その段階を終えたか
	public bool GetTutorialF(TUTORIAL_STATE state_, bool nowF_ = false)
	{
		// Flags are read from tutorial_F, which TutorialInit clears.
		return nowF_ ? tutorialState == state_ : tutorial_F[(int)state_];
	}

	//チュートリアル中は、今の段階が指定の段階の時だけカード（cdid_）の操作を受け付ける（MAX はどの段階でも）
	public bool TutorialSelectOK(TUTORIAL_STATE state_ = TUTORIAL_STATE.MAX, long cdid_ = 0, bool handF_ = false, bool fieldF_ = false, bool userF_ = false)
	{
		// Outside tutorials, or for MAX, this is always true; in a tutorial it is true only when
		// state_ is the current state. Example: current TUTORIAL_01_START with state_
		// TUTORIAL_02_START gives false.
		return !isTutorial() || state_ == TUTORIAL_STATE.MAX || tutorialState == state_;
	}
}
