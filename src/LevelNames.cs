/// <summary>
/// Scene name constants for LoadTransition.Load; BattleMain resolves to the scene named
/// BattleMain_test, not BattleMain.
/// </summary>
public class LevelNames {
	public const string Login = "Login";
	public const string Loading = "Loading";
	public const string DeckSelect = "DeckSelect";
	public const string StoryToBeContinued = "StoryToBeContinued";
	public const string Menu = "Menu";
	public const string NewMenu = "NewMenu";
	public const string BattleMain = "BattleMain_test";

    public const string Solo = "Solo";
    public const string Story = "Story";
    public const string StoryAdv = "StoryAdv";
    public const string StoryEyeCatch = "StoryEyeCatch";
}
