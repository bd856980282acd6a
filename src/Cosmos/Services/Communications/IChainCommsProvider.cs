/*
 * Declares a provider that keeps several record types in sync as a chain. Each link fetches
 * changed records starting from a position and merges them locally. Links are registered with
 * AddToChain or AddServiceToChain. Syncing then runs once through SynchAllChained, or repeatedly
 * on a timer through StartAutoSyncChained until StopAutoSyncChained is called.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cosmos.Common.Contracts;
using Cosmos.Services.Collections;
using Cosmos.Services.Communications;

namespace Cosmos.Services.Communications
{
    public interface IChainCommsProvider
    {
        /// <summary>
        /// fetch receives a position, a batch size and site ids and returns a SyncResult, merge
        /// stores the fetched records, and the optional updatePosition receives the new position.
        /// Defaults are position 0, null siteIds and a batch of 4000.
        /// </summary>
        void AddToChain<T>(string name,
            Func<long, int, Guid[], Task<SyncResult<T>>> fetch,
            Func<IEnumerable<T>, Task> merge,
            Func<long, Task> updatePosition = null,
            long position = 0,
            Guid[] siteIds = null,
            int maxBatch = 4000) where T : IHasId, IHasVer;

        /// <summary>
        /// Same as AddToChain, except that a source service and a write service stand in for the
        /// fetch and merge delegates.
        /// </summary>
        void AddServiceToChain<T>(string name, ISupportsChainService2<T> destination, ICrudWriteService2<T> persistTo,
            Func<long, Task> updatePosition = null, long position = 0, Guid[] siteIds = null, int maxBatch = 4000)
            where T : IHasId, IHasVer;

        void StartAutoSyncChained(int intervalTimeInMilliSeconds);
        /// <summary>
        /// One overload takes only a millisecond interval; this one takes a TimeSpan interval, an
        /// initial delay and a cancellation token.
        /// </summary>
        void StartAutoSyncChained(TimeSpan intervalTime, TimeSpan initialDelay,
            CancellationToken cancelationToken = default(CancellationToken));

        void StopAutoSyncChained();
        Task SynchAllChained(CancellationToken ct = default(CancellationToken));
    }

    public interface ISupportsChainService2<T>
    where T : IHasId, IHasVer
    {
        /// <summary>
        /// Takes an array of site ids, where the obsolete interface below takes a single Guid.
        /// </summary>
        Task<SyncResult<T>> GetChangedRecords(long position, int maxCount, Guid[] siteIds = null);
    }

    [Obsolete]
    public interface ISupportsChainService<T>
        where T : IHasId, IHasVer
    {
        Task<SyncResult<T>> GetChangedRecords(long position, int maxCount, Guid siteId = default(Guid));
    }
}
