/*
 * Declares the kinds of change reported for a collection, and a contract for a dictionary whose
 * values can be enumerated and queried through secondary indexes. Each index is chosen by an
 * expression that selects a property of the value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Cosmos.Common;

namespace Cosmos.Services.Collections
{
    public enum CollectionChangedAction
    {
        Add,
        Update,
        Remove,
        Clear,
        Rebuild
    }

    public interface IMemoryIndexedDictionary<TKey, TValue> : IEnumerable<TValue>
        where TKey : IEquatable<TKey>
    {
        /// <summary>
        /// When omitted, minValue and maxValue fall back to the default of the index type, for
        /// example 0 for int.
        /// </summary>
        IEnumerable<KeyValuePair<TKey, TIndexType>> GetSlice<TIndexType>(Expression<Func<TValue, object>> indexSelector, TIndexType minValue = default(TIndexType), TIndexType maxValue = default(TIndexType));

        IEnumerable<TKey> GetKeysInRange<TIndexType>(
            Expression<Func<TValue, object>> indexSelector, TIndexType minValue = default(TIndexType),
             TIndexType maxValue = default(TIndexType));

        IEnumerable<TKey> GetKeysEqual<TIndexType>(
            Expression<Func<TValue, object>> indexSelector, TIndexType value);
    }
}
