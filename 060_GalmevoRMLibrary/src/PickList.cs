/*
 * PickListItem pairs a display name with a resource ID, a data string and a subtype, and items
 * order by name, so sorting any list of them is alphabetical. PickList owns a List of these items
 * and fills it through AddItem or AddItemAtStart. FillList copies the items into any IList, and
 * lookups find entries by ID. Other methods reorder or remove entries whose name contains STEMMING
 * in any letter case.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
	// Used for lists of explosives and initiation systems.

	public class PickListItem : IComparable, IComparable<PickListItem>
	{
		private string _Name;

		public string Name { get { return _Name; } set { _Name = value; } }

		private string _Data;
		public string Data { get { return _Data; } set { _Data = value; } }
		private string _Rid;
		public string XRID { get { return _Rid; } set { _Rid = value; } }
		/// <summary>
		/// Read-only alias of XRID, so both properties return the same ID.
		/// </summary>
		public string EditValue { get { return _Rid; } }
		private string _SubType;
		public string SubType { get { return _SubType; } }

		public override string ToString()
		{
			return _Name;
		}

		public PickListItem(string name, string xrid, string data, string subType)
		{
			_Name = name;
			_Rid = xrid;
			_Data = data;
			_SubType = subType;
		}

		/// <summary>
		/// Orders by name with string.CompareTo, which is culture-sensitive; the argument is cast
		/// with as, so it is expected to be a PickListItem.
		/// </summary>
		public int CompareTo(object obj)
		{
			return _Name.CompareTo((obj as PickListItem)._Name);
		}

		public int CompareTo(PickListItem other)
		{
			return _Name.CompareTo(other._Name);
		}


		/// <summary>
		/// Returns the zero-based position of the first item whose XRID equals rid, or -1; the
		/// position is counted by hand as foreach walks the list, and the loop's cast requires
		/// every element to be a PickListItem.
		/// </summary>
		public static int SearchPickList(IList list, string rid)
		{
			int idx = 0;
			foreach (PickListItem pli in list)
			{
				if (pli.XRID == rid)
				{
					return idx;
				}
				idx++;
			}
			return -1;
		}
	}

	public class PickList
	{
		private List<PickListItem> _Items;

		private int _Qualifiers;

		public int Qualifiers { get { return _Qualifiers; } set { _Qualifiers = value; } }

		public int Count { get { return _Items.Count; } }
		public List<PickListItem> Items { get { return _Items; } }

		/// <summary>
		/// Yields the ID of the item at i, not its name.
		/// </summary>
		public string this[int i] { get { return _Items[i].XRID; } }

		public PickList()
		{
			_Items = new List<PickListItem>();
		}

		public void AddItem(string name, string rid, string data, string subtype)
		{
			_Items.Add(new PickListItem(name, rid, data, subtype));
		}

		public void AddItemAtStart(string name, string rid, string data, string subtype)
		{
			_Items.Insert(0, new PickListItem(name, rid, data, subtype));
		}

		/// <summary>
		/// The target is cleared first, so its old contents are replaced by these same item objects
		/// in the current order.
		/// </summary>
		public void FillList(IList list)
		{
			list.Clear();

			foreach (PickListItem pli in _Items)
			{
				list.Add(pli);
			}
		}

		public bool ContainsRID(string RID)
		{
			foreach (PickListItem pli in _Items)
			{
				if (pli.XRID == RID)
					return true;
			}
			return false;
		}

		public void Sort()
		{
			_Items.Sort();
		}

		/// <summary>
		/// Gives the same result as SearchPickList but takes the position from IndexOf;
		/// PickListItem has no Equals override, so IndexOf finds that same instance.
		/// </summary>
		public static int FindRIDinList(IList list, string rid)
		{
			foreach (PickListItem pli in list)
			{
				if (pli.XRID == rid)
				{
					return list.IndexOf(pli);
				}
			}
			return -1;
		}

		public void MoveStemmingToTop()
		{
			// Moves any Stemming item to position 1 (2nd pos in list)
			int i = 0;
			int j = Items.Count - 1;
			// j stays put after a move because inserting at 1 and removing at j+1 shifts the item
			// from j-1 into j; i counts moves and raises the bound that ends the loop. Example
			// [A,S,B]: B is skipped, S moves to index 1, i becomes 1, S is seen again at j=1 and
			// moves onto itself, i becomes 2, and the loop stops. Index 0 keeps its place.
			while (j >= i)
			{
				if (Items[j].Name.ToUpper().Contains("STEMMING"))
				{
					Items.Insert(1, Items[j]);
					Items.RemoveAt(j+1);
					i++;
				}
				else
				{
					j--;
				}
			}
		}

		public void RemoveStemming()
		{
			int j = Items.Count - 1;
			// Scanning from the end means a removal never shifts indexes that are still to be
			// visited.
			while (j >= 0)
			{
				if (Items[j].Name.ToUpper().Contains("STEMMING"))
				{
					Items.RemoveAt(j);
					j--;
				}
				else
				{
					j--;
				}
			}
		}
	}
}
