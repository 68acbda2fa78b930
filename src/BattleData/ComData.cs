/*
 * Wraps one computer opponent action as a command. The nested Com carries the posted command and
 * its card, position and selection values, and ComData returns them through getters.
 */
namespace BattleData
{
	//コンピューターの行動（BATTLE_COM_ACTION の post）
	public class ComData : CommondData
	{
		public class Com
		{
			public ConnectControl.COMMOND postCmd;
			public long cdid;
			public int pos;
			public long sid;
			public int sel;
			public int oh;
			public int cho;

			public Com(ConnectControl.COMMOND postCmd_, int sd_, long cdid_, int pos_, long sid_, int sel_, int oh_, int cho_)
			{
				postCmd = postCmd_;
				cdid = cdid_;
				pos = pos_;
				sid = sid_;
				sel = sel_;
				oh = oh_;
				cho = cho_;
			}
		}

		/// <summary>
		/// Every getter dereferences com, so a null Com given to the constructor throws on the
		/// first read.
		/// </summary>
		Com com;

		public ComData(ConnectControl.COMMOND commond_, long mid_, Com com_) : base(commond_, mid_)
		{
			com = com_;
		}

		//行動の種類
		public ConnectControl.COMMOND GetPostCmd() { return com.postCmd; }
		public long GetCdid() { return com.cdid; }
		public int GetPos() { return com.pos; }
		public long GetSid() { return com.sid; }
		public int GetSel() { return com.sel; }
		public int GetOh() { return com.oh; }
		public int GetCho() { return com.cho; }
	}
}
