/*
 * Keeps entities in a list, for order and indexing, and in a hash set, for fast membership. Both
 * change together, so each entity is held only once. Null and duplicate entries are refused. The
 * IList members map onto the typed ones, so code that sees only an untyped list gets the same
 * rules. IList.Add returns the new index, Count - 1, or -1 when the entity is refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The entities of an owner: each at most once, kept in the order added, with a quick
    /// Contains. It is an IList so the XML reader can fill it.
    /// </summary>
    public class HashSetCollection : IList, IEnumerable<BaseEntity>
    {
        private readonly List<BaseEntity> _Items = new List<BaseEntity>();
        private readonly HashSet<BaseEntity> _Set = new HashSet<BaseEntity>();

        public int Count => _Items.Count;

        public bool Add(BaseEntity entity)
        {
            // HashSet.Add fails on a duplicate, so the list is changed only for a new entity.
            if (entity == null || !_Set.Add(entity)) return false;
            _Items.Add(entity);
            return true;
        }

        public bool Remove(BaseEntity entity)
        {
            if (entity == null || !_Set.Remove(entity)) return false;
            // List.Remove scans the list, so removal time grows with the count.
            _Items.Remove(entity);
            return true;
        }

        public bool Contains(BaseEntity entity) => entity != null && _Set.Contains(entity);

        public void Clear()
        {
            _Items.Clear();
            _Set.Clear();
        }

        public IEnumerator<BaseEntity> GetEnumerator() => _Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _Items.GetEnumerator();

        // IList, for readers that fill any list
        int IList.Add(object value) => Add(value as BaseEntity) ? _Items.Count - 1 : -1;
        bool IList.Contains(object value) => Contains(value as BaseEntity);
        int IList.IndexOf(object value) => _Items.IndexOf(value as BaseEntity);
        void IList.Insert(int index, object value)
        {
            // A duplicate or a value that is not an entity is ignored without error. A new entity
            // goes into the list at the given index.
            if (value is BaseEntity e && _Set.Add(e)) _Items.Insert(index, e);
        }
        void IList.Remove(object value) => Remove(value as BaseEntity);
        /// <summary>
        /// An index outside the list throws from the list indexer before anything is removed.
        /// </summary>
        void IList.RemoveAt(int index) => Remove(_Items[index]);
        object IList.this[int index]
        {
            get { return _Items[index]; }
            // Replacing an item by index is refused, so readers can only add.
            set { throw new NotSupportedException(); }
        }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_Items).CopyTo(array, index);
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;
    }
}
