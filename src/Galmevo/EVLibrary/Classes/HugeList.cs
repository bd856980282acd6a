/*
 * Stores items in a list of inner lists of 16·1024·1024 items each, so one flat index maps to a
 * page and a position. Add fills the last page and opens a new one only when it is exactly full,
 * which keeps every page but the last full. That layout is what the index arithmetic relies on.
 * The indexer validates each index against the existing items before reading or writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    public class HugeList<T>
    {
        List<List<T>> _Pages = new List<List<T>>();
        const int capacity = 1024*1024*16;

        public HugeList()
        {
        }

        public T this[int index]
        {
            get
            {
                CheckValidIndex(index);

                // Example: index 20,000,000 maps to page 1, position 3,222,784.
                int pageNum = index / capacity;
                int pageIndex = index % capacity;
                if (pageNum > _Pages.Count - 1)
                    return default(T);

                List<T> page = _Pages[pageNum];

                if (pageIndex > page.Count - 1)
                    return default(T);

                return page[pageIndex];
            }
            set
            {
                CheckValidIndex(index);

                int pageNum = index / capacity;
                int pageIndex = index % capacity;
                
                // Need to auto extend to match c# list class
                if (pageNum > _Pages.Count - 1)
                {
                    List<T> lastPage = _Pages[_Pages.Count - 1];
                    while (lastPage.Count < capacity)
                    {
                        lastPage.Add(default(T));
                    }
                }

                while (pageNum > _Pages.Count - 1)
                    _Pages.Add(new List<T>());

                // Now page has enough space
                List<T> page = _Pages[pageNum];

                while (pageIndex > page.Count - 1)
                    page.Add(default(T));

                page[pageIndex] = value;
            }
        }

        /// <summary>Get the count
        /// </summary>
        public int Count
        {
            get
            {
                return _Pages.Sum(x => x.Count);
            }
        }

        /// <summary>Clear
        /// </summary>
        public void Clear()
        {
            _Pages = new List<List<T>>();
        }

        public void Add(T data)
        {
            if (_Pages.Count == 0)
                _Pages.Add(new List<T>());

            List<T> page = _Pages[_Pages.Count - 1];
            // A new page is opened only at exactly capacity, keeping earlier pages full.
            if (page.Count == capacity)
            {
                _Pages.Add(new List<T>());
                page = _Pages[_Pages.Count - 1];
            }

            page.Add(data);
        }

        public T[] ToArray()
        {
            T[] items = new T[this.Count];
            // Count is re-summed over the pages on each pass, and each read goes through the
            // validating indexer.
            for (int i = 0; i < Count; i++)
            {
                items[i] = this[i];
            }
            return items;
        }

        private void CheckValidIndex(int index)
        {
            if (index < 0)
                throw new IndexOutOfRangeException();
            
            int pageNum = index / capacity;
            // For pageNum 0 or 1 this loop runs no times. For pageNum 2 it checks only page 0. The
            // following access to _Pages[pageNum] throws ArgumentOutOfRangeException when that
            // page does not exist, including on an empty list.
            for (int i = 0; i < pageNum - 1; i++)
            {
                if (_Pages[i].Count != capacity)
                    throw new IndexOutOfRangeException();
            }

            int pageIndex = index % capacity;
            if (pageIndex > _Pages[pageNum].Count - 1)
                throw new IndexOutOfRangeException();
        }
    }
}
