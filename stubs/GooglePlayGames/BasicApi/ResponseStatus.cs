// Stand-in for the Play Games plugin (not the plugin's code): src/ names ResponseStatus only as a callback
// parameter type, so it has no members.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
	}
}
