/*
 * Spreads key/value pairs over several ordinary dictionaries ("pages"), picking a page from the
 * key's hash code. The hash is read as unsigned and divided by 32·1024·1024, so at most 128 pages
 * are possible. Add and the setter create every page up to the needed one, which can leave empty
 * pages in between. Lookups that reach a missing page report absence instead of creating it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// To break the 2Gb limit on a .Net dictionary
    /// </summary>
    public class HugeDictionary<TKey, TObject>
    {
        List<Dictionary<TKey, TObject>> _Pages = new List<Dictionary<TKey, TObject>>();
        const int capacity = 1024*1024*32;

        public HugeDictionary()
        {
        }

        public bool ContainsKey(TKey key)
        {
            // Example: a hash of 100,000,000 maps to page 2. A hash of −1 reads as 4,294,967,295
            // and maps to page 127.
            uint hashCode = (uint)key.GetHashCode();
            uint pageIndex = hashCode / capacity;
            // The int on the right widens to long, so with no pages the test becomes pageIndex >
            // −1 and returns false.
            if (pageIndex > _Pages.Count-1)
                return false;

            Dictionary<TKey, TObject> page = _Pages[(int)pageIndex];
            return page.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TObject data)
        {
            if (ContainsKey(key))
            {
                data = this[key];
                return true;
            }
            data = default(TObject);
            return false;
        }

        /// <summary>Just like a normal dictionary
        /// </summary>
        public void Add(TKey key, TObject data)
        {
            uint hashCode = (uint)key.GetHashCode();
            uint pageIndex = hashCode / capacity;

            // Page does not exist
            while (pageIndex > _Pages.Count - 1)
                _Pages.Add(new Dictionary<TKey, TObject>());

            Dictionary<TKey, TObject> page = _Pages[(int)pageIndex];
            page.Add(key, data);
        }

        /// <summary>Indexer
        /// </summary>
        public TObject this[TKey key]
        {
            get
            {
                uint hashCode = (uint)key.GetHashCode();
                uint pageIndex = hashCode / capacity;

                // A missing page returns the default value. When the page exists, a missing key
                // makes the page's indexer throw KeyNotFoundException.
                if (pageIndex > _Pages.Count-1)
                    return default(TObject);

                Dictionary<TKey, TObject> page = _Pages[(int)pageIndex];
                return page[key];
            }
            set
            {
                uint hashCode = (uint)key.GetHashCode();
                uint pageIndex = hashCode / capacity;

                while (pageIndex > _Pages.Count - 1)
                    _Pages.Add(new Dictionary<TKey, TObject>());

                // Page now exists for sure
                Dictionary<TKey, TObject> page = _Pages[(int)pageIndex];

                // Assigning through the page indexer adds the key or overwrites an existing value.
                page[key] = value;
            }
        }

        /// <summary>Return the count
        /// </summary>
        public int Count
        {
            get
            {
                // Sums the page counts on every call, empty pages adding zero.
                return _Pages.Sum(x => x.Count);
            }
        }

        /// <summary>Clear
        /// </summary>
        public void Clear()
        {
            // Drops every page, so later Adds rebuild pages from scratch.
            _Pages = new List<Dictionary<TKey, TObject>>();
        }
    }
}
