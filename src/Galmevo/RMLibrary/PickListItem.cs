/*
 * Holds one pick-list entry: a display name, an id exposed as both XRID and EditValue, a data
 * string, a fixed subtype and two flags. ToString returns the name for list controls to display,
 * and both CompareTo overloads order items by name, which PickList.Sort depends on.
 */
using System;
using System.Collections.Generic;


namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Required info for a single display item in a pick list
    /// </summary>
    public class PickListItem: IComparable<PickListItem>, IComparable
    {
        #region Fields

        private string _Name;
        private string _Rid;
        private string _Data;
        /// <summary>
        /// Set only by the constructor; unlike the other fields, it has no setter.
        /// </summary>
        private readonly string _SubType;
        private bool _FromCosmos;
        private bool _IsEBS;

        #endregion

        #region Constructors

        public string Name { get { return _Name; } set { _Name = value; } }
        public string Data { get { return _Data; } set { _Data = value; } }
        public string XRID
        {
            get { return _Rid; }
            set { _Rid = value; }
        }

        /// <summary>
        /// Returns the same field as XRID, so setting XRID also changes EditValue.
        /// </summary>
        public string EditValue { get { return _Rid; } }
        public string SubType { get { return _SubType; } }
        public bool FromCosmos
        {
            get { return _FromCosmos; }
            set { _FromCosmos = value; }
        }
        public bool IsEBS { get { return _IsEBS; } }

        public PickListItem(string name, string xrid, string data, string subType, bool fromCosmos, bool isEBS)
        {
            _Name = name;
            _Rid = xrid;
            _Data = data;
            _SubType = subType;
            _FromCosmos = fromCosmos;
            _IsEBS = isEBS;
        }

        
        #endregion

        #region Overrides

        public override string ToString()
        {
            return _Name;
        }
        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // The cast gives null for a null or non-PickListItem argument, which then throws
            // NullReferenceException. A null _Name throws as well. String.CompareTo compares by
            // the current culture.
            return _Name.CompareTo((obj as PickListItem)._Name);
        }


        #endregion
        #region IComparable<PickListItem> Members

        public int CompareTo(PickListItem other)
        {
            return _Name.CompareTo(other._Name);
        }

        #endregion
        /// <summary>
        /// Similar to PickList.FindRIDinList. This function doesn't move through the _Items list,
        /// however - it steps strictly through the IList.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rid"></param>
        /// <returns></returns>
        public static int SearchPickList(System.Collections.IList list, string rid)
        {
            // The position is counted during enumeration, so the first match returns its
            // enumeration index and no match returns -1. An element that is not a PickListItem
            // throws InvalidCastException.
            int i = 0;
            foreach (PickListItem item in list)
            {
                if (item.XRID == rid)
                    return i;
                i++;
            }
            return -1;
        }

    }
}
