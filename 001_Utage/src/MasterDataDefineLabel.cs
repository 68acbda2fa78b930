/// <summary>
/// マスターデータの値の名前: サーバーの値と同じ数.
/// </summary>
public static class MasterDataDefineLabel
{
	public enum BoolType
	{
		FLAG_ON = 1,
	}

	/// <summary>
	/// レア度 (TCGCommon.CARDRARE の値). BASIC は基本カード(レア度なし).
	/// </summary>
	public enum RarityType
	{
		BASIC = TCGCommon.CARDRARE.NONE,
		C = TCGCommon.CARDRARE.COMMON,
		R = TCGCommon.CARDRARE.RARE,
		SR = TCGCommon.CARDRARE.SUPERRARE,
		L = TCGCommon.CARDRARE.GAMECHANGER,
		PROMO = TCGCommon.CARDRARE.PROMO_COMMON,
	}
}
