// Stand-in for the game's server: the cards and decks part (deck edit, card list and craft, card history, profile, pay history).
public static partial class GameServer
{
	static void RegisterCards()
	{
	}
}
