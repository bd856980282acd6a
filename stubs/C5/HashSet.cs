// Stand-in for C5.HashSet<T> (the C5 package is not served): an unordered set over
// System.Collections.Generic.HashSet<T>, with the C5 members the program calls.
using System.Collections;
using System.Collections.Generic;

namespace C5
{
    public class HashSet<T> : IEnumerable<T>
    {
        private readonly System.Collections.Generic.HashSet<T> _Items = new System.Collections.Generic.HashSet<T>();

        public int Count { get { return _Items.Count; } }

        /// <summary>Adds the item; false when it was already in the set.</summary>
        public bool Add(T item)
        {
            return _Items.Add(item);
        }

        public void AddAll(IEnumerable<T> items)
        {
            foreach (T item in items) _Items.Add(item);
        }

        public bool Remove(T item)
        {
            return _Items.Remove(item);
        }

        public void RemoveAll(IEnumerable<T> items)
        {
            foreach (T item in items) _Items.Remove(item);
        }

        public bool Contains(T item)
        {
            return _Items.Contains(item);
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public T[] ToArray()
        {
            T[] result = new T[_Items.Count];
            _Items.CopyTo(result);
            return result;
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
