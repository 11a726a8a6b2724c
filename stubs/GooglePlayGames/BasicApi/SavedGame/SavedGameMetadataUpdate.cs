// Stand-in for the Play Games plugin (not the plugin's code): src/ names SavedGameMetadataUpdate only as a parameter type.
namespace GooglePlayGames.BasicApi.SavedGame
{
	public struct SavedGameMetadataUpdate
	{
	}
}
