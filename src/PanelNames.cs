/// <summary>
/// String constants naming UI panels; each value equals its constant's name.
/// </summary>
public class PanelNames {
	public const string BattleSetting = "BattleSetting";
	public const string BattleSelect = "BattleSelect";
	public const string MyPage = "MyPage";
	public const string Tutorial = "Tutorial";
	public const string Friend = "Friend";

}
