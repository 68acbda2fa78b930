/// <summary>
/// サーバーに送る陣営の番号 (TCGCommon.COUNTRY の値).
/// </summary>
public static class CommonConst
{
	public const int POST_LAPIS = (int)TCGCommon.COUNTRY.LAPIS;
	public const int POST_TAOSIN = (int)TCGCommon.COUNTRY.TAOSIN;
	public const int POST_SHEDO = (int)TCGCommon.COUNTRY.SHEDO;
	public const int POST_MAGNA = (int)TCGCommon.COUNTRY.MAGNA;
	public const int POST_U = (int)TCGCommon.COUNTRY.UNION;
}
