/// <summary>
/// カードを使う時の送信までの段階（UIControl.SendCard）。
/// </summary>
public enum SEND_COUNT
{
	ALL_OFF,
	CHOICE_ON,
	SELECT_ON,
	SEND,
	SUMMON,
	SPELL,
	MAX
}
