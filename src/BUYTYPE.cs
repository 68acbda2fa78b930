/// <summary>
/// ショップでのパックの買い方.
/// </summary>
public enum BUYTYPE
{
	NEURO,			// ニューロ(有償の通貨)で買う
	TICKET_ONE,		// チケットで一つ買う
	MANY_ONE,		// まとめて買う
}
