// Stand-in for the Play Games plugin's native layer (not the plugin's code): src/ only aliases Types as C and names
// nothing in it.
namespace GooglePlayGames.Native.Cwrapper
{
	internal static class Types
	{
	}
}
