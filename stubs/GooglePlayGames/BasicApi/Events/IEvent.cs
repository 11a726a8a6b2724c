// Stand-in for the Play Games plugin (not the plugin's code): src/ names IEvent only as a callback parameter type.
namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}
