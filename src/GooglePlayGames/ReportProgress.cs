/*
 * Callback type that reports progress for an id and takes a bool callback for the result.
 */
using System;
using GooglePlayGames.Native.PInvoke;
using C = GooglePlayGames.Native.Cwrapper.Types;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
