/// <summary>
/// Pairs a card ID string with a count of that card.
/// </summary>
public class DustCardData
{
	public string cardID;

	public int cardNum;
}
