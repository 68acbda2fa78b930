/*
 * Pairs an ApiType with a mid; the parameterless form holds ApiType.Max and mid 0.
 */
namespace BattleData
{
	//送ったAPIとその送り主
	public class ApiData
	{
		ConnectConfig.ApiType api;
		long mid;

		public ApiData() : this(ConnectConfig.ApiType.Max, 0)
		{
		}

		public ApiData(ConnectConfig.ApiType api_, long mid_)
		{
			api = api_;
			mid = mid_;
		}

		public ConnectConfig.ApiType GetApi() { return api; }
		public long GetMid() { return mid; }
	}
}
