/*
 * Holds the id of the used card whose cost is still to be paid.
 */
namespace BattleData
{
	//支払い待ちのコスト（使ったカード）
	public class SaveCostData
	{
		long cdid;

		public SaveCostData(long cdid_)
		{
			cdid = cdid_;
		}

		public long GetCdid() { return cdid; }
	}
}
