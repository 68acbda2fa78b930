/*
 * Carries one recover command: the id of the card or player and the amount to restore, kept in
 * Recover and read through getters. GetTCDID reports that one id as the command's only target.
 */
namespace BattleData
{
	//ユニット・プレイヤーの回復
	public class RecoverData : CommondData
	{
		public class Recover
		{
			public long cdid;
			public int recover;

			public Recover(long cdid_, int recover_)
			{
				cdid = cdid_;
				recover = recover_;
			}
		}

		Recover recover;

		public RecoverData(ConnectControl.COMMOND commond_, long mid_, Recover recover_) : base(commond_, mid_)
		{
			recover = recover_;
		}

		public long GetCdid() { return recover.cdid; }
		public int GetRecover() { return recover.recover; }
		public override long[] GetTCDID() { return new long[] { recover.cdid }; }
	}
}
