/*
 * Declares an event store that reads streams forward or backward in slices, appends with an
 * expected-version check, deletes streams and starts transactions. It also declares a source for
 * live and persistent subscriptions. Each read returns a slice holding a batch of events plus an
 * end-of-stream flag, which a caller can use to page through a stream.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cosmos.Services.Messages;

namespace Cosmos.Services.Cqrs
{
    /// <summary>
    /// Sentinel values for the expected-version argument of AppendToStreamAsync, which defaults to
    /// Any.
    /// </summary>
    public static class ExpectedVer
    {
        public const int Any = -2;
        public const int EmptyStream = -1;
        /// <summary>
        /// Has the same value as EmptyStream, so the two cannot be told apart once passed as an
        /// int.
        /// </summary>
        public const int NoStream = -1;
        public const int StreamExists = -4;
    }

    public class EventsSlice
    {
        public readonly IEnumerable<EventWithMetaData> EventsWithMetaData;
        public readonly bool IsEndOfStream;

        public EventsSlice(IEnumerable<EventWithMetaData> eventsWithMetaData, bool isEndOfStream)
        {
            EventsWithMetaData = eventsWithMetaData;
            IsEndOfStream = isEndOfStream;
        }
    }

    public class EventHolderSlice
    {
        public readonly IEnumerable<EventHolder> EventHolders;
        public readonly bool IsEndOfStream;

        public EventHolderSlice(IEnumerable<EventHolder> eventsWithMetaData, bool isEndOfStream)
        {
            EventHolders = eventsWithMetaData;
            IsEndOfStream = isEndOfStream;
        }
    }

    public interface IEventStore
    {
        Task<EventsSlice> ReadStreamEventsBackwardsAsync(string stream, long start, int count, bool resolveLinkTos);
        Task<EventsSlice> ReadStreamEventsForwardAsync(string stream, long start, int count, bool resolveLinkTos);
        /// <summary>
        /// The overload without resolveLinkTos returns EventHolder items instead of
        /// EventWithMetaData.
        /// </summary>
        Task<EventHolderSlice> ReadStreamEventsForwardAsync(string stream, long start, int count);

        Task AppendToStreamAsync(string stream, IEnumerable<EventWithMetaData> events, int expectedVersion = ExpectedVer.Any);

        Task DeleteStream(string stream);

        /// <summary>
        /// Takes the expected version as a long, while AppendToStreamAsync takes an int.
        /// </summary>
        Task<ICosmosTransaction> StartTransactionAsync(string stream, long expectedVersion);
    }

    public interface ICosmosEventSubscriberSource
    {
        /// <summary>
        /// eventAppeared is called with the subscription and an event; liveProcessingStarted and
        /// subscriptionDropped are optional, and the drop callback receives a reason and an
        /// exception.
        /// </summary>
        Task<ICosmosSubscription> SubscribeToStreamAsync(string stream, long? lastCheckpoint, Action<ICosmosSubscription, EventWithMetaData> eventAppeared, Action<ICosmosSubscription> liveProcessingStarted = null, Action<ICosmosSubscription, SubscriptionDroppedReason, Exception> subscriptionDropped = null);

        /// <summary>
        /// Joins a named group on a stream; by default it uses a buffer of 10 and autoAck set to
        /// true.
        /// </summary>
        Task<ICosmosSubscription> SubscribeToPersistentSubscriptionAsync(string stream, string groupName, Action<ICosmosSubscription, EventWithMetaData> eventAppeared, Action<ICosmosSubscription, SubscriptionDroppedReason, Exception> subscriptionDropped = null, int bufferSize = 10, bool autoAck = true);
    }

    public interface ICosmosSubscription : IDisposable
    {
        /// <summary>
        /// Nullable, so null is a possible value alongside an event number.
        /// </summary>
        long? LastEventNumber { get; }
        string StreamId { get; }
        void Close();
        void Unsubscribe();
    }
}
