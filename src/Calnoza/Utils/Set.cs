using System.Collections;
using System.Collections.Generic;

namespace Calnoza.Utils
{
    /// <summary>
    /// A set of flags or values, made from the members it is given.
    /// </summary>
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> _Items;

        public Set()
        {
            _Items = new HashSet<T>();
        }

        public Set(params T[] items)
        {
            _Items = new HashSet<T>(items);
        }

        public Set(IEnumerable<T> items)
        {
            _Items = new HashSet<T>(items);
        }

        public bool IsEmpty { get { return _Items.Count == 0; } }

        /// <summary>
        /// Adds item and returns this set, so that `set = set.Add(x)` also reads as a set union.
        /// </summary>
        public Set<T> Add(T item)
        {
            _Items.Add(item);
            return this;
        }

        /// <summary>
        /// Adds every member of items.
        /// </summary>
        public void Add(Set<T> items)
        {
            _Items.UnionWith(items);
        }

        /// <summary>
        /// A new set of the members that are also in other; this set is left as it is.
        /// </summary>
        public Set<T> Intersect(IEnumerable<T> other)
        {
            var result = new Set<T>(_Items);
            result._Items.IntersectWith(other);
            return result;
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public void Remove(T item)
        {
            _Items.Remove(item);
        }

        public bool Contains(T item)
        {
            return _Items.Contains(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }
}
