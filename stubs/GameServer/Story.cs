// Stand-in for the game's server: the story and debug part (story, live broadcast, the debug tools).
public static partial class GameServer
{
	static void RegisterStory()
	{
	}
}
