/// <summary>
/// Deck-edit filter settings; every ID except underSideID starts at -1.
/// </summary>
public class EditDeckFilterData
{
	public int underSideID;

	public int rareID = -1;

	public int costID = -1;

	public int cardTypeID = -1;

	public int countryID = -1;

	public int allviewID = -1;
}
