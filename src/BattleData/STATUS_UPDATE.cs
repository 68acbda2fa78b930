namespace BattleData
{
	//ステータス更新の対象と種類
	//COST, POWER, HP はこの順で配列の添字になる（DetialData の StatusBonus など）
	public enum STATUS_UPDATE
	{
		COST,
		POWER,
		HP,
		PAYMENT_METHOD_OF_COST,
		NONE,
		UP,
		DOWN,
		ADD,
		SUBSTRACT,
		BONUS,
		CHANGE,
		RESET,
		DAMAGE,
		RECOVER,
		MAX
	}
}
