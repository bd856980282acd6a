using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// A list of items for display in a drop down
    /// </summary>
    public class PickList
    {
        #region Fields

        /// <summary>
        /// The list is exposed directly through Items, so callers can reorder or modify it without
        /// going through these methods.
        /// </summary>
        private readonly List<PickListItem> _Items;
        private int _Qualifiers;

        #endregion
        public int Qualifiers
        {
            get { return _Qualifiers; }
            set { _Qualifiers = value; }
        }
        #region Constructors
        public int Count { get { return _Items.Count; } }
        public List<PickListItem> Items { get { return _Items; } }
        /// <summary>
        /// The indexer returns the item's XRID, not its display name.
        /// </summary>
        public string this[int i]
        {
            get { return _Items[i].XRID; }
        }

        public PickList()
        {
            _Items = new List<PickListItem>();
        }

        #endregion

        #region Operations

        public void AddItem(string name, string rid, string data, string subtype, bool fromCosmos, bool isEBS)
        {
            _Items.Add(new PickListItem(name, rid, data, subtype, fromCosmos, isEBS));
        }

        public void AddItemAtStart(string name, string rid, string data, string subtype, bool fromCosmos, bool isEBS)
        {
            _Items.Insert(0, new PickListItem(name, rid, data, subtype, fromCosmos, isEBS));
        }

        /// <summary>
        /// Fill a supplied list with this list's contents
        /// </summary>
        /// <param name="list"></param>
        public void FillList(System.Collections.IList list)
        {
            // Any existing contents of the target list are discarded before copying.
            list.Clear();
            foreach (PickListItem item in _Items)
                list.Add(item);
        }

        /// <summary>
        /// Determine if the specified resource display item is already in this list.
        /// </summary>
        /// <param name="RID"></param>
        /// <returns></returns>
        public bool ContainsRID(string RID)
        {
            foreach (PickListItem item in _Items)
                if (item.XRID == RID)
                    return true;
            return false;
        }

        public void Sort()
        {
            // Ordering uses PickListItem.CompareTo, which compares by Name and throws if any Name
            // is null.
            _Items.Sort();
        }

        #endregion
        /// <summary>
        /// Implemented to find the index in a list of the specified item
        /// </summary>
        /// <param name="list">IList to check</param>
        /// <param name="rid">RID of resource to check</param>
        /// <returns>int- the index in the list of the resource</returns>
        public static int FindRIDinList(System.Collections.IList list, string rid)
        {
            // The foreach cast throws InvalidCastException if the list holds anything other than
            // PickListItem.
            foreach (PickListItem item in list)
            {
                if (item.XRID == rid)
                    return list.IndexOf(item);
            }
            return -1;
        }

        /// <summary>
        /// Implemented to move GRID Item to the top of the combo box
        /// </summary>
        /// <param name="topPos">int - it is the position where item might come</param>
        /// <param name="GRID">string to check for the GRID item</param>
        public void MoveGRIDToTop( int topPos, string GRID )
        {
            int _From = 0;
            int _To = Items.Count - 1;
            // Scans from the end toward topPos. Each match is moved to index topPos and _From
            // grows, so the scan stops before reaching items already moved. With topPos 0 and
            // matches at 3 and 5, the match at 5 moves first, then the one at 3 moves ahead of it,
            // so original order is reversed at the top.
            while (_To >= (_From + (topPos)))
            {
                if (Items[_To].XRID == GRID)
                {
                    Items.Insert(topPos, Items[_To]);
                    // After the insert the matched item has shifted up one place, hence _To + 1.
                    // _To is not decremented because a new item now sits at _To.
                    Items.RemoveAt(_To + 1);
                    _From++;
                }
                else
                {
                    _To--;
                }
            }

        }

        /// <summary>
        /// Implemented to move Stemming items to the second position of the combo box
        /// </summary>
        public void MoveStemmingToTop()
        {
            int _From = 0;
            int _To = Items.Count - 1;
            while (_To >= _From )
            {
                // Matching is case-insensitive on any Name containing "STEMMING"; a null Name
                // throws.
                if (Items[_To].Name.ToUpper().Contains("STEMMING"))
                {
                    // Index 1 keeps the first entry in place. On an empty list the loop never
                    // runs; with exactly one item that matches, Insert(1) appends and RemoveAt(1)
                    // removes that copy.
                    Items.Insert(1, Items[_To]);
                    Items.RemoveAt(_To + 1);
                    _From++;
                }
                else
                {
                    _To--;
                }
            }

        }

         /// <summary>
        /// Implemented to remove Stemming from the PickList
        /// </summary>
        public void RemoveStemming()
        {
            int _To = Items.Count - 1;
            while (_To >= 0 )
            {
                if (Items[_To].Name.ToUpper().Contains("STEMMING"))
                {
                    // _To moves back after a removal so the next check refers to a valid index.
                    Items.RemoveAt(_To);
                    _To--;
                }
                else
                {
                    // Walking backward keeps indexes of unvisited items stable while removing.
                    _To--;
                }
            }

        }
    }
}
