/// <summary>
/// One entry of BattleResultData.titleList; every field, rare and param included, is kept as a
/// string.
/// </summary>
public class TitleData {
	public string title_id;
	public string param;
	public string name;
	public string description;
	public string rare;
	public string type;
	public string asset_name;
}
