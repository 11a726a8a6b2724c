using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Both fetch methods report back through a callback carrying a ResponseStatus. IncrementEvent
    /// has no callback, so its outcome never reaches the caller. Steps are a uint, so a decrement
    /// cannot be expressed.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events and, upon completion invokes the given callback with the ResponseStatus
        /// and event data.
        /// </summary>
        /// <param name="callback">Callback.</param>
        /// <param name="source">Whether to load from cached data or force reload.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the event and, upon completion invokes the given callback with the ResponseStatus
        /// and event data.
        /// </summary>
        /// <param name="callback">Callback.</param>
        /// <param name="source">Whether to load from cached data or force reload.</param>
        /// <param name="eventId">The id of the event to fetch.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event by the specified number of steps.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
