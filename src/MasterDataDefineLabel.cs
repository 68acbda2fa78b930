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
	/// レア度 (TCGCommon.CARDRARE の NONE, COMMON, RARE, SUPERRARE, GAMECHANGER, PROMO_COMMON と同じ値).
	/// BASIC は基本カード(レア度なし).
	/// </summary>
	public enum RarityType
	{
		BASIC = 100,
		C = 101,
		R = 102,
		SR = 103,
		L = 104,
		PROMO = 201,
	}
}
