/*
 * Keeps the current and previous selected-card ids with their access numbers, both indexed by NUM,
 * plus how the data arrived. SetSynchroData copies both slots from another instance, or zeroes
 * them for RESET or a null source, and records the type. Because type starts as NONE and only
 * SetSynchroData changes it, GetReciveF is true only after a RECIEVE copy.
 */
namespace BattleData
{
	//相手と同期する選択中のカード（今と一つ前）
	public class SynchroData
	{
		public enum TYPE
		{
			NONE,
			SEND,
			SEND_AFTER,
			RECIEVE,
			RESET,
			MAX
		}

		public enum NUM
		{
			NOW,
			OLD,
			MAX
		}

		long[] cdid = new long[(int)NUM.MAX];
		int[] accessNum = new int[(int)NUM.MAX];
		TYPE type = TYPE.NONE;

		public long GetCdid(NUM num_) { return cdid[(int)num_]; }
		public void SetCdid(NUM num_, long cdid_) { cdid[(int)num_] = cdid_; }
		public void SetAccessNum(NUM num_, int accessNum_) { accessNum[(int)num_] = accessNum_; }
		//相手から受け取った情報か
		public bool GetReciveF() { return type == TYPE.RECIEVE; }

		//data_ の中身を写す。RESET は空にする
		public void SetSynchroData(SynchroData data_, TYPE type_)
		{
			type = type_;
			for (int i = 0; i < (int)NUM.MAX; i++)
			{
				cdid[i] = (type_ == TYPE.RESET || data_ == null) ? 0 : data_.cdid[i];
				accessNum[i] = (type_ == TYPE.RESET || data_ == null) ? 0 : data_.accessNum[i];
			}
		}
	}
}
