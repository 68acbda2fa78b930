/*
 * Holds one battle card: server ids and text, the three stats in now, base, bonus and master
 * layers with per-stat changed flags, keyword and trigger sets, cause and cost-payment details,
 * and a nested BATTLECARDDATA for the board state. Update methods take the server's arrays or an
 * ADD, SUBSTRACT or RESET mode and rewrite the fields, while GetEventIconIDs turns keywords and
 * triggers into CARDICON values by matching enum names. The place and attack accessors at the end
 * forward to the nested BATTLECARDDATA, changing it in place.
 */
using System;
using System.Collections.Generic;

namespace BattleData
{
	//バトルで使うカード1枚分のデータ（サーバーのcd_dataと場の状態）
	//値型：配列は置き換えるだけで中身は書き換えないので、コピーは互いに影響しない
	public struct CARDDATA
	{
		long cdid;
		long mid;
		string name;
		string[] comment;
		long rareID;
		long typeID;
		long countryID;
		long kindID;
		long subjectID;

		//COST, POWER, HP の順
		int nowCost, nowPow, nowHp;
		int baseCost, basePow, baseHp;
		int bonusCost, bonusPow, bonusHp;
		int masterCost, masterPow, masterHp;
		bool fCost, fPow, fHp;

		long[] keywordIds;
		long[] oldKeywordIds;
		int[] target;
		bool usFlag;
		int triggerBit;
		int handTriggerId;
		string[] tokenText;
		long causeMid;
		long causeCdid;
		long saveTriggerIcon;
		bool useF;
		int summonLeftNum;
		ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost;
		long paymentMethodOfCostByUserId;
		long paymentMethodOfCostByCdid;
		BATTLECARDDATA battleCardData;

		//ヒーロースキル（NPC）用
		public bool is_ability;
		public int ability_id;
		public int ability_cost;
		public long ability_kind;
		public int ability_target;
		public int ability_count;

		public CARDDATA(CARDDATA data_)
		{
			// Copies every field at once; the arrays are shared with data_, not duplicated.
			this = data_;
		}

		public long GetId() { return cdid; }
		public void SetCDID(long cdid_) { cdid = cdid_; }
		public long GetMID() { return mid; }
		public void SetMID(long mid_) { mid = mid_; }
		public string GetName() { return name; }
		public void SetNAME(string name_) { name = name_; }
		public string GetComment(int i_)
		{
			// Unset or out-of-range comments read as empty, e.g. index 2 after SetCOMMENT, which
			// stores two.
			return (comment != null && i_ >= 0 && i_ < comment.Length) ? comment[i_] : string.Empty;
		}
		public void SetCOMMENT(string comment_, string comment2_) { comment = new string[] { comment_, comment2_ }; }
		public long GetRareID() { return rareID; }
		public void SetRARE_ID(long id_) { rareID = id_; }
		public long GetTypeID() { return typeID; }
		public void SetTYPE_ID(long id_) { typeID = id_; }
		public long GetCountryID() { return countryID; }
		public void SetCOUNTRY_ID(long id_) { countryID = id_; }
		public long GetKindID() { return kindID; }
		public void SetKIND_ID(long id_) { kindID = id_; }
		public long GetSubjectID() { return subjectID; }
		public void SetSUBJECT_ID(long id_) { subjectID = id_; }

		//------< ステータス >------
		static int Pick(STATUS_UPDATE s_, int cost_, int pow_, int hp_)
		{
			switch (s_)
			{
				case STATUS_UPDATE.COST: return cost_;
				case STATUS_UPDATE.POWER: return pow_;
				case STATUS_UPDATE.HP: return hp_;
			}
			return 0;
		}
		static void Put(STATUS_UPDATE s_, ref int cost_, ref int pow_, ref int hp_, int value_)
		{
			switch (s_)
			{
				case STATUS_UPDATE.COST: cost_ = value_; break;
				case STATUS_UPDATE.POWER: pow_ = value_; break;
				case STATUS_UPDATE.HP: hp_ = value_; break;
			}
		}
		public int GetNow(STATUS_UPDATE s_) { return Pick(s_, nowCost, nowPow, nowHp); }
		public void SetNow(STATUS_UPDATE s_, int value_) { Put(s_, ref nowCost, ref nowPow, ref nowHp, value_); }
		public int GetBase(STATUS_UPDATE s_) { return Pick(s_, baseCost, basePow, baseHp); }
		public void SetBase(STATUS_UPDATE s_, int value_) { Put(s_, ref baseCost, ref basePow, ref baseHp, value_); }
		public int GetBonus(STATUS_UPDATE s_) { return Pick(s_, bonusCost, bonusPow, bonusHp); }
		public void SetBonus(STATUS_UPDATE s_, int value_) { Put(s_, ref bonusCost, ref bonusPow, ref bonusHp, value_); }
		public int GetMaster(STATUS_UPDATE s_) { return Pick(s_, masterCost, masterPow, masterHp); }
		public void SetMaster(STATUS_UPDATE s_, int value_) { Put(s_, ref masterCost, ref masterPow, ref masterHp, value_); }

		//直前の更新で今の値が変わったか
		public bool GetF(STATUS_UPDATE s_)
		{
			switch (s_)
			{
				case STATUS_UPDATE.COST: return fCost;
				case STATUS_UPDATE.POWER: return fPow;
				case STATUS_UPDATE.HP: return fHp;
			}
			return false;
		}

		//印刷値(master)に比べて今の値が上がっているか下がっているか
		public STATUS_UPDATE GetStatusState(STATUS_UPDATE s_)
		{
			int now_ = GetNow(s_);
			int master_ = GetMaster(s_);
			// E.g. master power 3 and now 5 gives UP; equal values give NONE.
			return now_ > master_ ? STATUS_UPDATE.UP : (now_ < master_ ? STATUS_UPDATE.DOWN : STATUS_UPDATE.NONE);
		}

		//サーバーの値 [今, 基礎, ボーナス] で置き換える
		void Update(STATUS_UPDATE s_, int[] values_)
		{
			// A null array leaves the values and the changed flag as they were.
			if (values_ == null)
			{
				return;
			}
			int old_ = GetNow(s_);
			// Shorter arrays update only the leading layers: [4] sets now alone, [4, 3] sets now
			// and base.
			if (values_.Length > 0) SetNow(s_, values_[0]);
			if (values_.Length > 1) SetBase(s_, values_[1]);
			if (values_.Length > 2) SetBonus(s_, values_[2]);
			// The flag compares now before and after, so an array whose first value equals the old
			// now gives false even if base or bonus changed.
			SetF(s_, old_ != GetNow(s_));
		}
		void SetF(STATUS_UPDATE s_, bool f_)
		{
			switch (s_)
			{
				case STATUS_UPDATE.COST: fCost = f_; break;
				case STATUS_UPDATE.POWER: fPow = f_; break;
				case STATUS_UPDATE.HP: fHp = f_; break;
			}
		}
		public void UpdateCost(STATUS_UPDATE type_, int[] cost_)
		{
			Update(STATUS_UPDATE.COST, cost_);
		}
		public void UpdatePower(STATUS_UPDATE type_, int[] pow_)
		{
			Update(STATUS_UPDATE.POWER, pow_);
		}
		//DAMAGE/RECOVER は value_ だけ増減、それ以外は hp_ の値で置き換え
		public void UpdateHp(STATUS_UPDATE type_, int value_, int[] hp_ = null)
		{
			switch (type_)
			{
				case STATUS_UPDATE.DAMAGE:
					// No clamp here: 2 HP taking 5 damage leaves -3.
					nowHp -= value_;
					// Zero damage or recovery clears the HP flag instead of keeping the previous
					// one.
					fHp = value_ != 0;
					break;
				case STATUS_UPDATE.RECOVER:
					nowHp += value_;
					fHp = value_ != 0;
					break;
				default:
					// Any other type, including RESET, replaces HP from hp_; a null hp_ changes
					// nothing.
					Update(STATUS_UPDATE.HP, hp_);
					break;
			}
		}

		public ConnectControl.PAYMENT_METHOD_OF_COST GetPaymentMethodOfCost() { return paymentMethodOfCost; }
		public long GetPaymentMethodOfCostByUserId() { return paymentMethodOfCostByUserId; }
		public long GetPaymentMethodOfCostByCdid() { return paymentMethodOfCostByCdid; }
		public void UpdatePaymentMethodOfCost(STATUS_UPDATE type_, ConnectControl.PAYMENT_METHOD_OF_COST payment_, long byUserId_, long byCdid_)
		{
			paymentMethodOfCost = payment_;
			paymentMethodOfCostByUserId = byUserId_;
			paymentMethodOfCostByCdid = byCdid_;
		}

		//------< キーワード・トリガー >------
		public long[] GetKeyWordIDS(int type_ = 0) { return keywordIds; }
		public long[] GetOldKeyWordIDS() { return oldKeywordIds; }
		public void SetKeywordIds(long[] ids_)
		{
			// The replaced array becomes the old keyword set, so the set from one call back is
			// visible through GetOldKeyWordIDS; null becomes an empty array.
			oldKeywordIds = keywordIds;
			keywordIds = ids_ ?? new long[0];
		}
		public void UpdataKeyWord(STATUS_UPDATE type_, long[] ids_)
		{
			// Works on a copy of the current ids, so the array GetKeyWordIDS returned before is
			// left as it was and becomes the old set.
			List<long> list_ = new List<long>(keywordIds ?? new long[0]);
			ids_ = ids_ ?? new long[0];
			switch (type_)
			{
				case STATUS_UPDATE.ADD:
					foreach (long id_ in ids_)
					{
						// Duplicates are skipped: adding [5, 5] to [5] keeps [5].
						if (!list_.Contains(id_)) list_.Add(id_);
					}
					break;
				case STATUS_UPDATE.SUBSTRACT:
					foreach (long id_ in ids_)
					{
						// Remove drops the first match only; since ADD never adds twice, that is
						// the only copy unless the ids were set with duplicates.
						list_.Remove(id_);
					}
					break;
				case STATUS_UPDATE.RESET:
					// RESET takes ids_ as given, duplicates included; any other type leaves the
					// list as it was but still moves the current set to the old one.
					list_ = new List<long>(ids_);
					break;
			}
			SetKeywordIds(list_.ToArray());
		}
		public int GetTriggerBit() { return triggerBit; }
		public void SetTriggerBit(int bit_) { triggerBit = bit_; }
		public void UpdataTrigger(STATUS_UPDATE type_, int bit_)
		{
			switch (type_)
			{
				// ADD sets bits and SUBSTRACT clears them, e.g. mask 6 minus bit 2 is 4; any other
				// type replaces the whole mask.
				case STATUS_UPDATE.ADD: triggerBit |= bit_; break;
				case STATUS_UPDATE.SUBSTRACT: triggerBit &= ~bit_; break;
				default: triggerBit = bit_; break;
			}
		}
		//トリガービット（ビット i がトリガー i+1）を CARDTRIGGER の番号で返す
		public int[] GetTriggerIDS(int type_ = 0)
		{
			List<int> ret_ = new List<int>();
			// Trigger i is read from bit i-1, from just after NONE up to before MAX; e.g. mask 5
			// (bits 0 and 2) yields triggers 1 and 3 when NONE is 0.
			for (int i = (int)TCGCommon.CARDTRIGGER.NONE + 1; i < (int)TCGCommon.CARDTRIGGER.MAX; i++)
			{
				if ((triggerBit & (1 << (i - 1))) != 0) ret_.Add(i);
			}
			return ret_.ToArray();
		}
		//キーワード・トリガー・能力から、カードに出すアイコン（CARDICON）を並べる
		public long[] GetEventIconIDs(bool keyF_, bool triggerF_, bool abilityF_)
		{
			List<long> ret_ = new List<long>();
			if (keyF_ && keywordIds != null)
			{
				foreach (long id_ in keywordIds)
				{
					// Each keyword id is cast to CARDKEYWORD and its name looked up in CARDICON;
					// ids with no icon of the same name are skipped.
					AddIcon(ret_, ((TCGCommon.CARDKEYWORD)id_).ToString());
				}
			}
			if (triggerF_)
			{
				foreach (int id_ in GetTriggerIDS())
				{
					AddIcon(ret_, ((TCGCommon.CARDTRIGGER)id_).ToString());
				}
			}
			if (abilityF_)
			{
				AddIcon(ret_, TCGCommon.CARDICON.ABILITY.ToString());
			}
			return ret_.ToArray();
		}
		static void AddIcon(List<long> list_, string name_)
		{
			TCGCommon.CARDICON icon_;
			// Skips names that are not CARDICON members, NONE, MAX and icons already listed, so a
			// keyword and a trigger with the same name give one icon.
			if (Enum.TryParse(name_, out icon_) && icon_ != TCGCommon.CARDICON.NONE && icon_ != TCGCommon.CARDICON.MAX && !list_.Contains((long)icon_))
			{
				list_.Add((long)icon_);
			}
		}
		public long GetSaveTriggerIcon() { return saveTriggerIcon; }
		public void SetSaveTriggerIcon(long icon_) { saveTriggerIcon = icon_; }
		public int GetHandTriggerId() { return handTriggerId; }
		public void SetHandTriggerId(int id_) { handTriggerId = id_; }

		public int GetSkillTarget(int i_)
		{
			// Unset or out-of-range slots read as 0, e.g. index 3 after SetTarget, which stores
			// three.
			return (target != null && i_ >= 0 && i_ < target.Length) ? target[i_] : 0;
		}
		public void SetTarget(int target_, int target2_, int target3_) { target = new int[] { target_, target2_, target3_ }; }
		public bool GetUsFlag() { return usFlag; }
		public void SetUsFlag(int flag_) { usFlag = flag_ != 0; }
		public void SetVoice(int[] voice_) { }
		public string[] GetTokenText() { return tokenText ?? new string[0]; }
		public void SetTokenText(string[] text_) { tokenText = text_; }
		public long GetCauseMid() { return causeMid; }
		public void SetCauseMid(long mid_) { causeMid = mid_; }
		public long GetCauseCdid() { return causeCdid; }
		public void SetCauseCdid(long cdid_) { causeCdid = cdid_; }

		//------< 場の状態 >------
		public bool GetUseF() { return useF; }
		public void SetUseF(bool useF_) { useF = useF_; }
		public int GetSummonLeftNum() { return summonLeftNum; }
		public void SetSummonLeftNum(int num_) { summonLeftNum = num_; }
		/// <summary>
		/// Returns a copy; changing it has no effect until SetBattleCardData stores it back.
		/// </summary>
		public BATTLECARDDATA GetBattleCardData() { return battleCardData; }
		public void SetBattleCardData(BATTLECARDDATA data_) { battleCardData = data_; }
		public int GetLeftNum() { return battleCardData.GetLeftNum(); }
		public void SetLeftNum(int num_) { battleCardData.SetLeftNum(num_); }
		public int GetSameNum() { return battleCardData.GetSameNum(); }
		public int GetSameLength() { return battleCardData.GetSameLength(); }
		public int GetChargeCount() { return battleCardData.GetChargeCount(); }
		public int GetAtk() { return battleCardData.atk; }
		public int GetStackAtk() { return battleCardData.stackAtk; }
		public void SetAtk(int atk_, BATTLECARDDATA.ATKSTATE state_) { battleCardData.SetAtk(atk_, state_); }
		public int GetAtkSt() { return battleCardData.atkSt; }
		public void SetAtkSt(int atkSt_) { battleCardData.atkSt = atkSt_; }
	}
}
