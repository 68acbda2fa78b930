/*
 * Holds the state of one match: the ids from match creation (game, type, both players, first
 * player), its music, background and event texts, and the runtime turn, timer, surrender and emote
 * state. The turn logic alternates nowMID between mid1 and mid2 and counts the turns. errorMID is
 * a snapshot of nowMID, taken when the turn changes, which is used to restore the turn after a
 * connection error.
 */
namespace BattleData
{
	//対戦1回分のゲーム情報（BATTLE_CREATE_GAME の data はこの公開フィールドの名前で読む）
	public class GAMEDATA
	{
		public long gid;
		public int tp;
		public long mid1;
		public long mid2;
		//先攻：2ならmid2、それ以外はmid1
		public int fst;

		SoundConfig.BGM_Type mainBgm = SoundConfig.BGM_Type.MAX;
		TCGCommon.BATTLEBG_ID mainBg = TCGCommon.BATTLEBG_ID.MAX;
		int eventType;
		string eventDialogMes = string.Empty;
		string eventMes = string.Empty;

		long nowMID;
		long errorMID;
		long nextMID;
		int turnCount;
		double baseTime;
		double stopTime;
		bool stopTimeF;
		bool giveF;
		int emotesCount;
		bool initF;

		public GAMEDATA()
		{
		}

		/// <summary>
		/// Copies only the creation values and the music, background and event fields; turn, timer
		/// and flag state start from defaults. GetInitF is true only for instances made by this
		/// constructor. A null source throws.
		/// </summary>
		public GAMEDATA(GAMEDATA data_)
		{
			gid = data_.gid;
			tp = data_.tp;
			mid1 = data_.mid1;
			mid2 = data_.mid2;
			fst = data_.fst;
			mainBgm = data_.mainBgm;
			mainBg = data_.mainBg;
			eventType = data_.eventType;
			eventDialogMes = data_.eventDialogMes;
			eventMes = data_.eventMes;
			initF = true;
		}

		public long GetGID() { return gid; }
		public void SetGID(long gid_) { gid = gid_; }
		public int GetTp() { return tp; }
		public void SetTP(int tp_) { tp = tp_; }
		public long GetMID01() { return mid1; }
		public void SetMID01(long mid_) { mid1 = mid_; }
		public long GetMID02() { return mid2; }
		public void SetMID02(long mid_) { mid2 = mid_; }
		public int GetFst() { return fst; }
		public void SetFst(int fst_) { fst = fst_; }
		//loop_ の時はイントロに続くループの曲
		public SoundConfig.BGM_Type GetMainBgm(bool loop_ = false)
		{
			SoundConfig.BGM_Type bgm_;
			// Swaps the _INTRO part of the name for _LOOP: a value named X_INTRO returns X_LOOP
			// when that member exists.
			if (loop_ && System.Enum.TryParse(mainBgm.ToString().Replace("_INTRO", "_LOOP"), out bgm_))
			{
				return bgm_;
			}
			// A name without _INTRO parses back to itself, so loop_ returns the main track
			// unchanged. MAX comes back only when the _LOOP name does not exist.
			return loop_ ? SoundConfig.BGM_Type.MAX : mainBgm;
		}
		public void SetMainBgm(SoundConfig.BGM_Type bgm_) { mainBgm = bgm_; }
		public TCGCommon.BATTLEBG_ID GetMainBg() { return mainBg; }
		public void SetMainBg(TCGCommon.BATTLEBG_ID bg_) { mainBg = bg_; }
		public int GetEventType() { return eventType; }
		public void SetEventType(int type_) { eventType = type_; }
		public string GetEventDialogMes() { return eventDialogMes; }
		public void SetEventDialogMes(string mes_) { eventDialogMes = mes_; }
		public string GetEventMes() { return eventMes; }
		public void SetEventMes(string mes_) { eventMes = mes_; }
		public bool GetInitF() { return initF; }

		//------< 手番 >------
		public long GetFirstMID() { return fst == 2 ? mid2 : mid1; }
		public long GetNowMID() { return nowMID; }
		//対戦開始時：先攻のプレイヤーの手番にする
		public void SetNowMID() { nowMID = GetFirstMID(); }
		public void SetNowMID(long mid_) { nowMID = mid_; }
		//手番を相手に渡す
		public void ChangeNowMID()
		{
			// Any nowMID other than mid1, including the initial 0, moves to mid1. turnCount grows
			// by one on each hand-over.
			nowMID = nowMID == mid1 ? mid2 : mid1;
			turnCount++;
		}
		public int GetTurnCount() { return turnCount; }
		public long GetNextMID() { return nextMID; }
		public void SetNextMID(long mid_) { nextMID = mid_; }
		//通信エラーで戻す手番
		public long GetErrorMID() { return errorMID; }
		/// <summary>
		/// Call this after the turn changes, so that the error snapshot follows the new turn
		/// holder.
		/// </summary>
		public void SetErrorMid() { errorMID = nowMID; }
		//手番が移った（ChangeNowMID・次の手番）：戻す手番も今の手番にする
		public void ChangeErrorMID() { SetErrorMid(); }

		//------< 時間 >------
		public double GetBaseTime() { return baseTime; }
		public void SetBaseTime(double time_) { baseTime = time_; }
		public double GetStopTime() { return stopTime; }
		public void SetStopTime(double time_) { stopTime = time_; }
		public bool GetStopTimeF() { return stopTimeF; }
		public void SetStopTimeF(bool f_) { stopTimeF = f_; }

		public bool GetGiveF() { return giveF; }
		public void SetGiveF(bool f_) { giveF = f_; }
		public int GetEmotesCount() { return emotesCount; }
		public void SetEmotesCount(int count_) { emotesCount = count_; }
	}
}
