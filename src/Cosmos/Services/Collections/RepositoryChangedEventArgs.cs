/*
 * Carries one repository change: the action and, when known, the affected key and value. The two
 * flags tell a consumer which of ItemKey and ItemValue hold real data, because otherwise they keep
 * their type defaults.
 */
using System;
using System.Collections.Generic;
using Cosmos.Common;

namespace Cosmos.Services.Collections
{
    public class RepositoryChangedEventArgs<TKey, TValue> : EventArgs
    {
        public RepositoryChangedEventArgs(CollectionChangedAction action, KeyValuePair<TKey, TValue>? item = null)
        {
            Action = action;

            // With no item, both flags stay false, and ItemKey and ItemValue remain default(TKey)
            // and default(TValue).
            if (item.HasValue)
            {
                HasItemKey = true;
                HasItemValue = true;
                ItemKey = item.Value.Key;
                ItemValue = item.Value.Value;
            }
            else
            {
                HasItemKey = false;
                HasItemValue = false;
            }
        }

        /// <summary>
        /// Key-only form: HasItemValue is false, so ItemValue is default(TValue) and must not be
        /// read as data.
        /// </summary>
        public RepositoryChangedEventArgs(CollectionChangedAction action, TKey itemKey)
        {
            Action = action;
            HasItemKey = true;
            HasItemValue = false;
            ItemKey = itemKey;
        }

        public CollectionChangedAction Action { get; private set; }
        public bool HasItemKey { get; private set; }
        public bool HasItemValue { get; private set; }
        public TKey ItemKey { get; private set; }
        public TValue ItemValue { get; private set; }
    }
}
