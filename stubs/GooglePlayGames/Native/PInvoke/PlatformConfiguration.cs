// Stand-in for the Play Games plugin's native layer (not the plugin's code): src/ names PlatformConfiguration only
// as a return type; there is no native library behind it.
namespace GooglePlayGames.Native.PInvoke
{
	internal class PlatformConfiguration
	{
	}
}
