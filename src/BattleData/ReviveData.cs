/*
 * Carries a revive command: the revived card's id, its attack values, position, cost, power and HP
 * (each as now and max), its keywords and its trigger bits. Revive is filled once by its
 * constructor, and ReviveData hands out each field through its own getter. The card id serves as
 * both the command's VCDID and its single TCDID.
 */
namespace BattleData
{
	//ユニットの復活
	public class ReviveData : CommondData
	{
		public class Revive
		{
			public long cdid;
			public int atk;
			public int atkSt;
			public int pos;
			public int cost;
			public int pow;
			public int powMax;
			public int hp;
			public int hpMax;
			public long[] keyWords;
			public int triggerBit;

			public Revive(long cdid_, int atk_, int atkSt_, int pos_, int cost_, int pow_, int powMax_, int hp_, int hpMax_, long[] keyWords_, int triggerBit_)
			{
				cdid = cdid_;
				atk = atk_;
				atkSt = atkSt_;
				pos = pos_;
				cost = cost_;
				pow = pow_;
				powMax = powMax_;
				hp = hp_;
				hpMax = hpMax_;
				// A null keyword list is stored as an empty array, so GetKeyWords returns an empty
				// array rather than null when no keywords were passed.
				keyWords = keyWords_ ?? new long[0];
				triggerBit = triggerBit_;
			}
		}

		Revive revive;

		public ReviveData(ConnectControl.COMMOND commond_, long mid_, Revive revive_) : base(commond_, mid_)
		{
			revive = revive_;
		}

		public long GetCdid() { return revive.cdid; }
		public int GetAtk() { return revive.atk; }
		public int GetAtkSt() { return revive.atkSt; }
		public int GetPos() { return revive.pos; }
		public int GetCost() { return revive.cost; }
		public int GetPowerNow() { return revive.pow; }
		public int GetPowerMax() { return revive.powMax; }
		public int GetHpNow() { return revive.hp; }
		public int GetHpMax() { return revive.hpMax; }
		public long[] GetKeyWords() { return revive.keyWords; }
		public int GetTriggerBit() { return revive.triggerBit; }
		public override long GetVCDID() { return revive.cdid; }
		public override long[] GetTCDID() { return new long[] { revive.cdid }; }
	}
}
