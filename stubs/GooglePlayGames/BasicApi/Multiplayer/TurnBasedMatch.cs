// Stand-in for the Play Games plugin (not the plugin's code): src/ names TurnBasedMatch only as a delegate parameter type.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}
}
