/*
 * Holds a card's per-battle state as a value type: owner, place, use state and attack counts,
 * where atk is the server's count and stackAtk counts attacks spent locally that are still waiting
 * to be sent. Being a struct, a copy taken from a getter must be set back for its changes to
 * stick.
 */
namespace BattleData
{
	//バトル中のカードの状態（持ち主・場所・攻撃権など）
	public struct BATTLECARDDATA
	{
		public enum PLACESTATE
		{
			HAND,
			FIELD,
			LOG,
			MAX
		}

		public enum USESTATE
		{
			USE_NOW,
			USE_NOT,
			SELECT_NOW,
			CONNECT_WAIT,
			MAX
		}

		public enum ATKSTATE
		{
			ADD,
			ADD_BASE,
			SUBSTRACT,
			RESET,
			MAX
		}

		long userID;
		internal int atk;
		internal int atkSt;
		internal int stackAtk;
		int leftNum;
		int chargeCount;
		PLACESTATE place;
		int sameNum;
		int sameLength;
		USESTATE use;

		public BATTLECARDDATA(long userID_, int atk_, int atkSt_, int leftNum_, bool firstF_, int chargeCount_, PLACESTATE place_, int sameNum_, int sameLength_)
		{
			userID = userID_;
			atk = atk_;
			atkSt = atkSt_;
			// Every new card starts with no pending spent attacks and, below, in USE_NOW.
			stackAtk = 0;
			leftNum = leftNum_;
			chargeCount = chargeCount_;
			place = place_;
			sameNum = sameNum_;
			sameLength = sameLength_;
			use = USESTATE.USE_NOW;
		}

		public long GetUserID() { return userID; }
		public void SetUserID(long userID_) { userID = userID_; }
		public int GetLeftNum() { return leftNum; }
		internal void SetLeftNum(int leftNum_) { leftNum = leftNum_; }
		public int GetSameNum() { return sameNum; }
		public int GetSameLength() { return sameLength; }
		public int GetChargeCount() { return chargeCount; }
		public void SetChargeCount(int count_) { chargeCount = count_; }
		public PLACESTATE GetPlaceState() { return place; }
		public void SetPlace(PLACESTATE place_) { place = place_; }
		public USESTATE GetUseState() { return use; }
		public void SetUse(USESTATE use_) { use = use_; }

		//攻撃権の更新：RESETとADD_BASEはサーバーの値で置き換え、ADD/SUBSTRACTは送信待ちの消費分を増減する
		internal void SetAtk(int atk_, ATKSTATE state_)
		{
			switch (state_)
			{
				case ATKSTATE.RESET:
				case ATKSTATE.ADD_BASE:
					atk = atk_;
					stackAtk = 0;
					break;
				case ATKSTATE.ADD:
					// Clamped at zero: with stackAtk 1, ADD of 2 gives 0, not -1.
					stackAtk = System.Math.Max(0, stackAtk - atk_);
					break;
				case ATKSTATE.SUBSTRACT:
					// SUBSTRACT adds to stackAtk without touching atk; MAX changes nothing.
					stackAtk += atk_;
					break;
			}
		}
	}
}
