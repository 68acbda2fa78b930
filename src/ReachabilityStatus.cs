/// <summary>
/// 通信状態. None は まだ調べていない.
/// </summary>
public enum ReachabilityStatus
{
	None,
	NotReachable,
	WIFI,
	WWAN,
}
