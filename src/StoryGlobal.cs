/// <summary>
/// What the story screens hand on to each other across scenes: the chosen country, chapter,
/// section and part, what the battle's result means for the story, and the page to open next.
/// </summary>
public static class StoryGlobal
{
	public static int selectedCountryId = 0;
	public static int selectedChapterId = 0;
	public static int selectedSectionId = 0;
	public static StoryEnum.StoryPart selectedStoryPart = StoryEnum.StoryPart.A;

	// The section has a part B to play after this battle.
	public static bool isExistBPart = false;
	// A lost battle still moves the story on.
	public static bool isLoseEvent = false;
	// The section is to be marked cleared.
	public static bool clearCheckFlg = false;

	public static MainStoryControl.Page NextPage = MainStoryControl.Page.SelectChapter;
}
