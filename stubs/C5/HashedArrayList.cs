// Stand-in for C5.HashedArrayList<T> (the C5 package is not served): a list in insertion order
// that holds each item once, with hashed look-up; built over System.Collections.ObjectModel.Collection<T>.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace C5
{
    public class HashedArrayList<T> : Collection<T>
    {
        private readonly System.Collections.Generic.HashSet<T> _Index = new System.Collections.Generic.HashSet<T>();

        public HashedArrayList() : base(new List<T>())
        {
        }

        /// <summary>Appends the item; false (and no change) when it is already in the list.</summary>
        public new bool Add(T item)
        {
            if (_Index.Contains(item)) return false;
            base.Add(item);
            return true;
        }

        public new bool Contains(T item)
        {
            return _Index.Contains(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items) Add(item);
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                if (_Index.Contains(item)) continue;
                Insert(index++, item);
            }
        }

        public void Reverse()
        {
            ((List<T>)Items).Reverse();
        }

        protected override void InsertItem(int index, T item)
        {
            if (!_Index.Add(item)) throw new DuplicateNotAllowedException();
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            if (!EqualityComparer<T>.Default.Equals(old, item))
            {
                if (_Index.Contains(item)) throw new DuplicateNotAllowedException();
                _Index.Remove(old);
                _Index.Add(item);
            }
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            _Index.Remove(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _Index.Clear();
            base.ClearItems();
        }
    }
}
