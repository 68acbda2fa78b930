/*
 * Carries the end-of-game result as the raw server integer. REZULT names its values, but GetRezult
 * does not cast to it.
 */
namespace BattleData
{
	//ゲーム終了
	public class EndData : CommondData
	{
		//サーバーの result の値
		public enum REZULT
		{
			DRAW,
			WIN,
			LOSE,
			MAX
		}

		public class End
		{
			public int rezult;

			public End(int rezult_)
			{
				rezult = rezult_;
			}
		}

		End end;

		public EndData(ConnectControl.COMMOND commond_, long mid_, End end_) : base(commond_, mid_)
		{
			end = end_;
		}

		public int GetRezult() { return end.rezult; }
	}
}
