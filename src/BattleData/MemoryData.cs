/*
 * Carries one player's memory (cost) change: the maximum, the current value and memCur, read
 * through getters named for charge.
 */
namespace BattleData
{
	//メモリー（コスト）の増減
	public class MemoryData : CommondData
	{
		public class Memory
		{
			public int max;
			public int cur;
			public int memCur;

			public Memory(int max_, int cur_, int memCur_, int flag_)
			{
				max = max_;
				cur = cur_;
				memCur = memCur_;
			}
		}

		Memory memory;

		public MemoryData(ConnectControl.COMMOND commond_, long mid_, Memory memory_) : base(commond_, mid_)
		{
			memory = memory_;
		}

		public int GetMaxCharge() { return memory.max; }
		public int GetCurCharge() { return memory.cur; }
		public int GetMemCur() { return memory.memCur; }
	}
}
