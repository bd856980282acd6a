using System.Collections.Generic;

namespace Galmevo.Common.Utilities
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under the key, or the given default where the key is absent.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
