/// <summary>
/// Pairs an owned-card identifier with an index, both stored as strings.
/// </summary>
public class ChangedCardData
{
	public string ownID;

	public string index;
}
