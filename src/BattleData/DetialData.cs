/*
 * Records one history entry shown in a card's details: the card that caused it, the kind of status
 * change, and the cost, power and HP bonuses. GetStatusBonusF decides whether a new bonus may be
 * merged into this entry. GetStatusString builds the display text from the server text if there is
 * one, otherwise from the bonuses.
 */
namespace BattleData
{
	//カード詳細に出す履歴1件（ステータス変化・入手元など）
	public class DetialData
	{
		public enum SAVESTATUS
		{
			ADD,
			SUB,
			CHANGE,
			CHANGE_PAYMENT_METHOD_OF_COST,
			RESET,
			ADD_KEY,
			SUB_KEY,
			MAX
		}

		ConnectControl.STATUS status;
		TCGCommon.CARDDETIAL detial;
		TCGCommon.CARDKEYWORD keyword;
		string statusStr;
		long cdid;
		/// <summary>
		/// Stays MAX until SetSaveStatus is called; GetStatusBonusF rejects only CHANGE and RESET.
		/// </summary>
		SAVESTATUS saveStatus = SAVESTATUS.MAX;
		//COST, POWER, HP の順（STATUS_UPDATE の添字）
		int[] statusBonus = new int[3];
		bool[] statusChangeF = new bool[3];
		int turnEndBonus;
		bool changeF;

		public DetialData(ConnectControl.STATUS status_, TCGCommon.CARDDETIAL detial_, TCGCommon.CARDKEYWORD keyword_, TCGCommon.CARDTRIGGER trigger_,
			ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost_, long mCost_, long sCost_, string statusStr_, long cdid_)
		{
			status = status_;
			detial = detial_;
			keyword = keyword_;
			statusStr = statusStr_ ?? string.Empty;
			cdid = cdid_;
		}

		//変化の原因になったカード
		public long GetCdid() { return cdid; }
		public ConnectControl.STATUS GetStatus() { return status; }
		public TCGCommon.CARDDETIAL GetDetial() { return detial; }
		public SAVESTATUS GetSaveStatus() { return saveStatus; }
		public void SetSaveStatus(SAVESTATUS saveStatus_) { saveStatus = saveStatus_; }
		public TCGCommon.CARDKEYWORD GetStatusKey() { return keyword; }
		public void SetStatusKey(TCGCommon.CARDKEYWORD keyword_) { keyword = keyword_; }
		public int[] GetStatusBonus() { return statusBonus; }
		public void SetStatusBonus(int[] bonus_) { statusBonus = bonus_; }
		public bool[] GetStatusChangeF() { return statusChangeF; }
		public void SetStatusChangeF(bool[] f_) { statusChangeF = f_; }
		public void SetStatusPaymentMethodOfCost(ConnectControl.PAYMENT_METHOD_OF_COST payment_) { }
		public void SetStatusPaymentMethodOfCostChangeF(bool f_) { }
		public void SetTurnEndBonus(int bonus_) { turnEndBonus = bonus_; }
		//ターン終了までのボーナスか
		public bool GetTurnEndBonusF() { return turnEndBonus != 0; }
		//ターンが進んで無効になったか
		public bool GetChangeF() { return changeF; }
		public void SetChangeF(bool f_) { changeF = f_; }
		public string GetToken() { return statusStr; }

		//同じ向きのボーナスなら足し合わせられる
		public bool GetStatusBonusF(int[] bonus_)
		{
			// Entries that replace or reset a value never merge, and a null input never merges.
			if (bonus_ == null || saveStatus == SAVESTATUS.CHANGE || saveStatus == SAVESTATUS.RESET)
			{
				return false;
			}
			// Merges when any slot has both values nonzero with the same sign. {0,2,0} with
			// {0,3,0} gives true, {0,2,0} with {0,-1,0} gives false, and {1,0,0} with {0,1,0}
			// gives false.
			for (int i = 0; i < statusBonus.Length && i < bonus_.Length; i++)
			{
				if (statusBonus[i] != 0 && bonus_[i] != 0 && (statusBonus[i] > 0) == (bonus_[i] > 0))
				{
					return true;
				}
			}
			return false;
		}

		//詳細の文章：原因カードの名前と、サーバーの文章か変化した値
		public string GetStatusString(string name_)
		{
			string ret = "[b]" + (name_ ?? string.Empty) + "[/b]\n";
			// The server text takes the place of the bonus list when it is present.
			if (statusStr != string.Empty)
			{
				return ret + statusStr;
			}
			string[] label = { "コスト", "パワー", "HP" };
			for (int i = 0; i < statusBonus.Length && i < label.Length; i++)
			{
				// A slot is shown when it is flagged as changed or its bonus is nonzero, so a
				// changed slot at 0 prints +0.
				if (statusChangeF[i] || statusBonus[i] != 0)
				{
					// Trace: bonuses {0,2,-1} with no flags give "パワー+2 HP-1" after the name line.
					// A negative value gets its minus from the number itself.
					ret += label[i] + (statusBonus[i] >= 0 ? "+" : string.Empty) + statusBonus[i] + " ";
				}
			}
			// Trims the trailing space. If no slot is shown, it also trims the newline after the
			// name.
			return ret.TrimEnd();
		}
	}
}
