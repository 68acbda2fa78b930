/// <summary>
/// デバッグで作るバトルログの字下げ：ユニットの設置とその登場演出。
/// </summary>
public static class LOGSET
{
	public const int SET_UNIT = 0;
	public const int APP = 1;
}
