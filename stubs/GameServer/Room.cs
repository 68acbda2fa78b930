// Stand-in for the game's server: the room and friends part (room match, friends).
public static partial class GameServer
{
	static void RegisterRoom()
	{
	}
}
