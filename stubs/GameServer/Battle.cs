// Stand-in for the game's server: the battle part (battle settings, the battle against the computer, practice, tutorial, the result).
public static partial class GameServer
{
	static void RegisterBattle()
	{
	}
}
