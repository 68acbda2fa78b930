// Stand-in for the game's server: the shop and rewards part (shop and packs, presents and login bonus, missions, ranking rewards, arena).
public static partial class GameServer
{
	static void RegisterShop()
	{
	}
}
