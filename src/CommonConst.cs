/// <summary>
/// サーバーに送る陣営の番号 (TCGCommon.COUNTRY の LAPIS, TAOSIN, SHEDO, MAGNA, UNION と同じ値).
/// </summary>
public static class CommonConst
{
	public const int POST_LAPIS = 2;
	public const int POST_TAOSIN = 3;
	public const int POST_SHEDO = 4;
	public const int POST_MAGNA = 5;
	public const int POST_U = 6;
}
