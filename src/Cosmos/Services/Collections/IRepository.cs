/*
 * Declares an asynchronous key-value repository that also raises change events through
 * IObservableRepository. Every operation takes an optional transaction, timeout and cancellation
 * token, each defaulting to null, so a caller can group several calls in one transaction or pass
 * nothing at all.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Cosmos.Common;
using System.Linq.Expressions;


namespace Cosmos.Services.Collections
{
    /// <summary>
    /// Keys must be both comparable and equatable, a stricter constraint than the equatable-only
    /// key of IMemoryIndexedDictionary.
    /// </summary>
    public interface IRepository<TKey, TValue> : IObservableRepository<TKey, TValue>
         where TKey : IComparable<TKey>, IEquatable<TKey>
    {
        /// <summary>
        /// The removed value comes back wrapped in ConditionalValue rather than as a bare TValue.
        /// </summary>
        Task<ConditionalValue<TValue>> TryRemove(TKey key, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
        Task Clear(ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
        /// <summary>
        /// ContainsKey and Get are the only members that also take a partition key, defaulting to
        /// null.
        /// </summary>
        Task<bool> ContainsKey(TKey key, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null, string partitionKey = null);
        Task<long> Count(ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
        Task<TValue> Get(TKey key, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null, string partitionKey = null);
        /// <summary>
        /// Takes a batch of key-value pairs and returns a sequence of keys.
        /// </summary>
        Task<IEnumerable<TKey>> AddOrUpdate(IEnumerable<KeyValuePair<TKey, TValue>> items, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
        Task<IEnumerable<TValue>> GetMany(IEnumerable<TKey> keys, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
        /// <summary>
        /// This overload selects by predicate, which defaults to null; the other GetMany overload
        /// selects by a list of keys.
        /// </summary>
        Task<IEnumerable<TValue>> GetMany(Expression<Func<TValue, bool>> predicate = null, ICosmosTransaction transaction = null, TimeSpan? timeout = null, CancellationToken? cancellationToken = null);
    }
}
