// Stand-in for the Play Games plugin (not the plugin's code): src/ names EndpointDetails only as a parameter type.
namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
	}
}
