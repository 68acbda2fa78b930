/*
 * Holds the state that the other parts of UIControl share: screen objects the scene assigns, the
 * state of one battle, and Start, which picks the first step of the battle from the game type.
 * Start either launches the debug solo coroutine or hands a phase to SwichPhase. Init passes this
 * UIControl to each panel and to CollControl, then clears every per-battle field. ConnectRpc and
 * DisConnect both work from ConnectControl.self, which must exist before they are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleData;

//UIControl の各パートが使うフィールドと小さなアクセサ、バトル画面の開始
public partial class UIControl : MonoBehaviour
{
	//接続の注意表示の種類（CheckCautionState の添字）
	public enum CAUTION_F
	{
		TURN,
		PLAYER_DROP,
		ENEMY_DROP,
		CONNECT,
		MIDDLE_ERROR,
		MIDDLE,
		API_ERROR,
		MAX
	}

	[SerializeField] PhotonControl photonControl;

	//------< 画面（シーンで設定する） >------
	[SerializeField] GameObject[] objPnl = new GameObject[(int)UI.MAX];
	/// <summary>
	/// These arrays are indexed by casting the enum, as GetCamera2D and GetLayer2D do with no range
	/// check. The scene's serialized array replaces the size set here, so an array shorter than
	/// LAYER.MAX in the scene makes those lookups throw.
	/// </summary>
	[SerializeField] Camera[] camera2D = new Camera[(int)LAYER.MAX];
	[SerializeField] Transform[] layer2D = new Transform[(int)LAYER.MAX];
	[SerializeField] Texture[] baseFrameTex = new Texture[(int)TEX_STATE.MAX];
	[SerializeField] Material[] baseFrameMaterial = new Material[(int)MATERIAL_STATE.MAX];
	[SerializeField] Texture[] baseFieldFrameTex = new Texture[14];
	[SerializeField] Texture[] baseSoulBurstFlagTex = new Texture[5];
	[SerializeField] Texture backSleevTex;
	public PnlCenterUI pnlCenterUI;
	public PnlBottomUI pnlBottomUI;
	PnlTopUI pnlTopUI;
	PnlUnderLineUI pnlUnderLineUI;

	//------< 状態 >------
	TCGCommon.PHASE phase = TCGCommon.PHASE.BEGIN;
	bool[] phaseF = new bool[(int)TCGCommon.PHASE.MAX];
	bool[] isUI_ = new bool[26];
	Coroutine cor;
	Coroutine phaseCor;
	Coroutine sendcor;
	List<CollBase> selectList = new List<CollBase>();
	CollBase selectStart;
	CollBase selectLast;
	//自分で召喚を送ったユニット（サーバーの同じ召喚コマンドは演出しない）
	public long summonId;
	//カード（ユニットのMID）ごとの召喚エフェクト（バトルのデッキ情報の efid）
	public Dictionary<long, long> efIdMap = new Dictionary<long, long>();
	long useAbilityCardID;
	int abilityID;
	bool isAbilityFieldCard;
	bool isTurnEnd;
	int spellCount;
	//このターン使えないカードの種類（CARDTYPE の番号、0 は全部）
	int[] notUseCard = new int[(int)TCGCommon.CARDTYPE.VIRUS + 1];
	SKILLCHECKDATA skillCheckData = new SKILLCHECKDATA();
	string selectCardText = string.Empty;
	bool chargeCmdF;
	bool chargeSkipF;

	//バトルの始まり：対戦の種類ごとの最初の段階
	void Start()
	{
		// Only DEBUG_SOLO keeps its phase coroutine in phaseCor. Every game type not listed,
		// practice and online ones included, starts at PHASE.BEGIN.
		switch (ConnectControl.self.GetGameType(false))
		{
			case TCGCommon.GAMETYPE.DEBUG_SOLO:
				phaseCor = StartCoroutine(DebugSolo());
				break;
			case TCGCommon.GAMETYPE.TUTORIAL_01: SwichPhase(TCGCommon.PHASE.TUTORIAL_01); break;
			case TCGCommon.GAMETYPE.TUTORIAL_02: SwichPhase(TCGCommon.PHASE.TUTORIAL_02); break;
			case TCGCommon.GAMETYPE.TUTORIAL_03: SwichPhase(TCGCommon.PHASE.TUTORIAL_03); break;
			case TCGCommon.GAMETYPE.TUTORIAL_04: SwichPhase(TCGCommon.PHASE.TUTORIAL_04); break;
			case TCGCommon.GAMETYPE.TUTORIAL_05: SwichPhase(TCGCommon.PHASE.TUTORIAL_05); break;
			default:
				SwichPhase(TCGCommon.PHASE.BEGIN);
				break;
		}
	}

	//一回の対戦の状態を初めに戻し、バトルの画面と盤面操作を初期化する（各 Init はこの UIControl を先に受け取る）
	void Init()
	{
		// The panels are initialised before the fields below are reset.
		GetPnlTopUI().Init(this);
		GetPnlCenterUI().Init(this);
		GetPnlBottomUI().Init(this);
		GetPnlUnderLineUI().Init(this);
		CollControl.self.Init(this);
		selectList.Clear();
		selectStart = null;
		selectLast = null;
		summonId = 0;
		useAbilityCardID = 0;
		abilityID = 0;
		isAbilityFieldCard = false;
		isTurnEnd = false;
		spellCount = 0;
		// New arrays of the current lengths clear every flag and count while keeping each array's
		// size.
		notUseCard = new int[notUseCard.Length];
		phaseF = new bool[phaseF.Length];
		skillCheckData = new SKILLCHECKDATA();
		selectCardText = string.Empty;
		chargeCmdF = false;
		chargeSkipF = false;
	}

	//今の処理の名前（デバッグ表示用）
	void SetDebugName(string name_)
	{
		TCGCommon.BattleDebugLog("UIControl::" + name_);
	}

	//相手との通信の仕方：0 通信なし、1 サーバーのみ（練習）、2 相手とRPCで同期、3 ルームマッチ（2 と同じ同期）
	public int ConnectRpc()
	{
		// Game types not listed, such as DEBUG_SOLO and the tutorials, fall through to 0. For
		// example, RANK returns 2 and ROOM_MATCHING returns 3.
		switch (ConnectControl.self.GetGameType(false))
		{
			case TCGCommon.GAMETYPE.PRACTICE:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_PRACTICE:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RPACTICE:
				return 1;
			case TCGCommon.GAMETYPE.CASUAL:
			case TCGCommon.GAMETYPE.RANK:
			case TCGCommon.GAMETYPE.ARENA:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_RANK:
			case TCGCommon.GAMETYPE.DEBUG_QUARATOR_ARENA:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_CASUAL:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_RANK:
			case TCGCommon.GAMETYPE.DEBUG_GAMEROOM_ARENA:
				return 2;
			case TCGCommon.GAMETYPE.ROOM_MATCHING:
				return 3;
		}
		return 0;
	}

	//接続が切れた（中断中のタイムアウト）：サーバーに切断を知らせ、その答えのコマンドでバトルを終える
	public void DisConnect(ConnectControl.ERROR_CONNECT state_)
	{
		// state_ only labels the debug log; the disconnect call itself takes no argument.
		SetDebugName("DisConnect::" + state_);
		ConnectControl.self.DisConnect();
	}

	public Camera GetCamera2D(LAYER layer_) { return camera2D[(int)layer_]; }
	public Transform GetLayer2D(LAYER layer_) { return layer2D[(int)layer_]; }
}
