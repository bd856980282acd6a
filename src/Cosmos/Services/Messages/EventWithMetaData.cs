/*
 * Pairs an event with optional metadata bytes so it can travel as a message. The generic form lets
 * a caller unwrap the event as a more specific event type.
 */
using System;
using Cosmos.Common;
using Cosmos.Services.Messages;

namespace Cosmos.Services.Messages
{
    public class EventWithMetaData<T> : IMessage, IWrapper<T> where T : class, IEvent

    {
        public EventWithMetaData(IEvent evnt, byte[] metaData = null)
        {
            Event = evnt;
            MetaData = metaData;
        }

        public byte[] MetaData { get; private set; }
        public IEvent Event { get; private set; }

        /// <summary>
        /// Reads through to the wrapped event's Id. Setting it throws NotSupportedException, and
        /// reading it when the event is null throws NullReferenceException.
        /// </summary>
        public Guid Id
        {
            get { return Event.Id; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Uses an as cast, so an event of a different type returns null rather than throwing.
        /// </summary>
        public T Unwrap()
        {
            return Event as T;
        }
    }

    /// <summary>
    /// Non-generic form used by the event store interfaces; its Unwrap returns the wrapped IEvent.
    /// </summary>
    public class EventWithMetaData : EventWithMetaData<IEvent>
    {
        public EventWithMetaData(IEvent evnt, byte[] metaData = null) : base(evnt, metaData) { }
    }
}
