/// <summary>
/// Platform.GetBatteryPlug の値 (端末側の数値). 0 は電源につながっていない.
/// </summary>
public static class BatteryPlugType
{
	public const int NONE = 0;
}
