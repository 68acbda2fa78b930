/*
 * Carries the change to a player's soul burst (pon) count as one integer, read by GetPonAdd.
 */
namespace BattleData
{
	//ソウルバースト（ポン）の数の変化
	public class PonData : CommondData
	{
		public class Pon
		{
			public int pon;

			public Pon(int pon_)
			{
				pon = pon_;
			}
		}

		Pon pon;

		public PonData(ConnectControl.COMMOND commond_, long mid_, Pon pon_) : base(commond_, mid_)
		{
			pon = pon_;
		}

		public int GetPonAdd() { return pon.pon; }
	}
}
