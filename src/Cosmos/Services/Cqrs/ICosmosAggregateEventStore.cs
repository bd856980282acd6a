/*
 * Declares saving and loading an aggregate's events, keyed by a type name and an aggregate id.
 * Saving also takes an expected version and optional metadata bytes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cosmos.Services.Messages;

namespace Cosmos.Services.Cqrs
{
    public interface ICosmosAggregateEventStore
    {
        Task SaveEventsAsync(string type, Guid aggregateId, IEnumerable<IEvent> events, int expectedVersion, byte[] metaData = null);
        Task<IEnumerable<IEvent>> GetEventsForAggregateAsync(string type, Guid aggregateId);
    }
}
