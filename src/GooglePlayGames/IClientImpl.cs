/*
 * Internal factory that produces a native PlatformConfiguration and a TokenClient.
 */
using GooglePlayGames.Native.PInvoke;
using C = GooglePlayGames.Native.Cwrapper.Types;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
        TokenClient CreateTokenClient();
    }
}
