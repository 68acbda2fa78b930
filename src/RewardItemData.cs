//リザルト取得時に返却されます
public class RewardItemData {
	/// <summary>
	/// One entry of BattleResultData's nowRewardList, storyClearRewardList or secretRewardList.
	/// </summary>
	public string  title;
	public string  message;
	public int itemId;
	public int itemCategory;
	public int itemNum;
	public string  itemName;
}
