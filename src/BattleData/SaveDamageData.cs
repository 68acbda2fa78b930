/*
 * Pairs the attacking card's id with the attacked card's id; the parameterless constructor sets
 * both to 0.
 */
namespace BattleData
{
	//結果待ちの攻撃（攻撃したカードと攻撃先のカード）
	public class SaveDamageData
	{
		long cdid;
		long eCdid;

		public SaveDamageData() : this(0, 0)
		{
		}

		public SaveDamageData(long cdid_, long eCdid_)
		{
			cdid = cdid_;
			eCdid = eCdid_;
		}

		public long GetCdid() { return cdid; }
		public long GetECdid() { return eCdid; }
	}
}
