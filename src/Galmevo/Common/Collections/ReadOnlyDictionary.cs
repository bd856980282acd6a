using System.Collections.Generic;

namespace Galmevo.Common.Collections
{
    /// <summary>
    /// A read-only view of a dictionary.
    /// </summary>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }
    }
}
