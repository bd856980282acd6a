using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Galmevo.Common.Utilities;

namespace Galmevo.Services.OIDs
{
	/// <summary>
	/// This provides a dictionary interface for OIDContainer objects based upon a List.
	/// The dictionary keys are the container OIDs.
	/// 
	/// The Changed event is fired any time the contents are modified.
	/// 
	/// It may also be used as a quasi-dictionary by using the array notation with
	/// the associated OID as the key
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class OIDContainerDictionary<T> : Collection<T>
		where T : OIDContainer
	{
		/// <summary>
		/// Gets the first item in the collection. Null if collection is empty.
		/// </summary>
		public T First
		{
			get { return Count > 0 ? Items[0] : default(T); }
		}

		/// <summary>
		/// Gets the last item in the collection. Null is collection is empty.
		/// </summary>
		public T Last
		{
			get { return Count > 0 ? Items[Count - 1] : default(T); }
		}

		/// <summary>
		///     Gets a read-only wrapper around the underlying list for this collection.
		/// </summary>
		public ReadOnlyCollection<T> ReadOnlyCollection
		{
			get { return new ReadOnlyCollection<T>(Items); }
		}

		/// <summary>
		/// Indicates whether the collection is sorted or not. The collection can become
		/// out of sort sequence for different reasons (modification to container descriptors,
		/// change of equality, etc.)
		/// </summary>
		public bool Sorted
		{
			get { return _sorted; }
		}

		#region Overrides

		/// <summary>
		/// Indexer that uses the OID as the key for the lookup. This contruct allows us to
		/// know the Container of a specific OID quickly.
		/// </summary>
		/// <param name="oid"></param>
		/// <returns>Returns null if an item is not found for the given OID</returns>
		public T this[OID oid]
		{
			get
			{
				// Attempt to retrieve the index into the list based upon the given OID.
				// If the return value is -1 that means that the given container index is
				// not known to the collection, otherwise use the index to find and return
				// the item:
				var index = _indices.GetValueOrDefault(oid, -1);

				// This lookup trusts _indices to match Items. When items were removed while
				// Changed was disabled, the indices are only rebuilt in OnChanged, so they can be
				// stale until then.
				return (index == -1) ? null : Items[index];
			}
		}

		/// <summary>
		/// Indexer that uses the OID GUID value (Guid type) as the key for the lookup. This overload
		/// means that objects could be looked up given the ID of the OID, which is unique, without
		/// having a full OID known.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns>Returns null if an item is not found for the given OID</returns>
		public T this[Guid guid]
		{
			get
			{
				// This is a linear scan over all items and does not use _indices.
				return Items.FirstOrDefault(item => item.OID.Guid == guid);
			}
		}

		/// <summary>
		/// Indexer that uses the OID GUID value (string) as the key for the lookup. Attampts to construct 
		/// a valid GUID from the string, which is converted to a fully qualified OID look up. If the 
		/// string cannot be converted to a GUID null is automatically returned.
		/// 
		/// This overload means that objects could be looked up given the ID of the OID, which is unique,
		/// without having a full OID known.
		/// </summary>
		/// <param name="guidStr"></param>
		/// <returns>Returns null if an item is not found for the given OID</returns>
		public T this[string guidStr]
		{
			get
			{
				try
				{
					// Any string that cannot be parsed as a Guid, and also null, ends in the catch
					// block and yields null.
					var guid = new Guid(guidStr);

					return this[guid];
				}
				catch
				{
					return null;
				}
			}
		}

		#endregion
		#region Events

		/// <summary>
		/// This event is fired any time the collection changes. This occurs when an item
		/// is added, replaced or removed.
		/// </summary>
		public event EventHandler Changed = (s, e) => { }; // a no-op handler is registered so the event is never null

		#endregion

		/// <summary>
		///     Raises the Changed event if enabled, and also if enabled, it reindexes after items are added or removed.
		/// </summary>
		protected virtual void OnChanged()
		{
			// While raising is disabled, the pending rebuild after removals is also put off,
			// because _itemsRemoved stays set until the next enabled call.
			if( !_changedEventEnabled)
			{
				return;
			}

			// Re-indexing the collection can be an expensive operation, so we should optimize only as nessesary.
			// Reindexing is only required if the collection was modified by removing items from it:
			if( _itemsRemoved )
			{
				// Removals leave the later positions shifted by one, so every stored index after
				// the removed item has to be recomputed.
				RebuildIndices();
				_itemsRemoved = false; // reset for next cycle
			}

			Changed(this, EventArgs.Empty);
		}

		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public OIDContainerDictionary()
		{
		}

		/// <summary>
		///     Constructor. Initializes the collection with the given items.
		/// </summary>
		/// <param name="items">The items.</param>
		public OIDContainerDictionary(IEnumerable<T> items)
		{
			Add(items);
		}

		#endregion

		#region Public Methods

		/// <summary>
		///     Adds an enumeration of items to this collection.
		/// </summary>
		/// <param name="items">The items to add.</param>
		public void Add(IEnumerable<T> items)
		{
			Add(items, true);
		}

		/// <summary>
		///     Removes an enumeration of items from this collection.
		/// </summary>
		/// <param name="items">The items to remove.</param>
		public void Remove(IEnumerable<T> items)
		{
			// Raising is disabled so the batch raises Changed once, and the index rebuild after
			// removals runs once rather than once per item.
			_changedEventEnabled = false;

			foreach (var item in items)
			{
				Remove(item);
			}

			_changedEventEnabled = true;
			OnChanged();
		}

		/// <summary>
		/// Replaces the entire collection contents with the given items.
		/// The _Changed_ event is raised.
		/// </summary>
		/// <param name="items"></param>
		public void ReplaceAll(IEnumerable<T> items)
		{
			ReplaceAll(items, true);
		}

		/// <summary>
		/// Replaces the entire collection contents with the given items.
		/// The _Changed_ event is raised based upon the given _raiseChangedEvent_ parameter.
		/// </summary>
		/// <param name="items"></param>
		/// <param name="raiseChangedEvent">if set to <c>true</c> [raise changed event].</param>
		public void ReplaceAll(IEnumerable<T> items, bool raiseChangedEvent)
		{
			// Raising is disabled before ClearItems so the clear itself raises nothing. Add then
			// decides whether a single Changed is raised.
			_changedEventEnabled = false;
			ClearItems();
			var list = items.ToList();
			// Null items are dropped here because InsertItem would throw on them.
			list.RemoveAll(t => t == null);

			Add(list, raiseChangedEvent);
		}

		/// <summary>
		///     Sorts the container by their name.
		/// </summary>
		public void Sort()
		{
			// The default Collection storage is a List, so the sort happens in place. For any
			// other storage, _sorted is still set to true without sorting.
			if (Items is List<T>)
			{
				var list = Items as List<T>;
				list.Sort(_oidComparer);

				// Re-index the collection after the sort:
				_indices.Clear();

				for (var i = 0; i < list.Count; i++)
				{
					// This Add throws if two items share an OID, but InsertItem blocks duplicates,
					// so that cannot happen.
					_indices.Add(list[i].OID, i);
				}
			}

			_sorted = true;
		}

		/// <summary>
		///     Gets a list of all OIDContainers in this collection.
		/// </summary>
		/// <returns>List of OIDContainer objects</returns>
		public List<T> GetAll()
		{
			return new List<T>(Items);
		}

		/// <summary>
		///     Gets a list of OIDContainers that meet the condified type in this collection.
		///     If the underlying storage is not a List, this operation returns a null list.
		/// </summary>
		/// <param name="condition">The condition rule.</param>
		/// <returns>List of OIDContainer objects that meet the conditional type</returns>
		public List<T> GetAll(Predicate<T> condition)
		{
			if (!(Items is List<T>))
			{
				return null;
			}

			var list = Items as List<T>;
			return list.FindAll(condition);
		}

		/// <summary>
		///     Tests whether the collection contains the given item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>True if the collection is known to contain the given item</returns>
		public bool Contains( T item )
		{
			// An item is found by its OID alone, so a different object with an equal OID counts as
			// contained. A null item throws when its OID is read.
			return _indices.ContainsKey( item.OID );
		}

		#endregion

		#region Protected Methods

		/// <summary>
		///     Inserts the item to the collection if it doesn't already exist.
		/// </summary>
		/// <param name="index">The index to insert the item at.</param>
		/// <param name="item">The item to insert.</param>
		/// <exception cref="System.ArgumentNullException">If item is null</exception>
		protected override void InsertItem(int index, T item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// A duplicate OID is ignored silently and no Changed is raised.
			if (_indices.ContainsKey(item.OID))
			{
				return;
			}

			base.InsertItem(index, item);

			// Appending at the end moves no existing item, so one index entry is enough. Inserting
			// anywhere else shifts the items that follow.
			if (index == Count - 1)
			{
				_indices.Add(item.OID, index);
			}
			else
			{
				// Inserting before the end shifts the following items, so their indices must be rebuilt:
				RebuildIndices();
			}

			// Only the neighbours of the new item are checked, so _sorted can move from true to
			// false but never back. Only Sort, ClearItems, or dropping below two items sets it
			// true again.
			CheckSortOrder(index);

			OnChanged();
		}

		/// <summary>
		/// Clears out all items and raises the _Changed_ event if enabled.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
			_indices.Clear();

			// An empty collection counts as sorted.
			_sorted = true;

			OnChanged();
		}

		/// <summary>
		///     Removes the item from this collection at the given index.
		/// </summary>
		/// <param name="index">The index to remove.</param>
		protected override void RemoveItem(int index)
		{
			// Validate the index within bounds:
			if (index < 0 || index >= Count)
			{
				// An out-of-range index is ignored rather than throwing, unlike the base
				// Collection behaviour.
				return;
			}

			var item = Items[index];
			base.RemoveItem(index);
			// The stored indices of later items are now off by one until OnChanged rebuilds them.
			_indices.Remove(item.OID);
			_itemsRemoved = true;

			// If zero or 1 items remain, this is by definition sorted, otherwise, sorted value remains unchanged:
			if (Count < 2)
			{
				_sorted = true;
			}

			OnChanged();
		}

		/// <summary>
		///     Replaces the item at the given index with a new item.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="newItem">The item to replace at the given index.</param>
		protected override void SetItem(int index, T newItem)
		{
			// Validate the index within bounds:
			if (index < 0 || index >= Count)
			{
				return;
			}

			var item = Items[index];
			if (newItem == null)
			{
				throw new ArgumentNullException("newItem");
			}

			_indices.Remove(item.OID);
			// The list is left untouched if newItem's OID already belongs to another item in the collection.
			if (_indices.ContainsKey(newItem.OID))
			{
				_indices.Add(item.OID, index);
				throw new ArgumentException("An item with the same OID already exists.", "newItem");
			}

			base.SetItem(index, newItem);
			_indices.Add(newItem.OID, index);
			CheckSortOrder(index);

			OnChanged();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Adds the specified items. The _Changed_ event is raised based upon the given _raiseChangedEvent_ parameter.
		/// </summary>
		/// <param name="items">The items.</param>
		/// <param name="raiseChangedEvent">if set to <c>true</c> [raise changed event].</param>
		private void Add(IEnumerable<T> items, bool raiseChangedEvent)
		{
			// Raising stays disabled here when raiseChangedEvent is false, so the OnChanged below
			// does nothing. Raising is switched back on after that call in every case.
			_changedEventEnabled = false;

			foreach (var item in items)
			{
				Add(item);
			}

			if (raiseChangedEvent)
			{
				_changedEventEnabled = true;
			}

			OnChanged();
			_changedEventEnabled = true;
		}

		/// <summary>
		///     Rebuilds the index values when (for example) items are removed from the collection.
		/// </summary>
		private void RebuildIndices()
		{
			// Gather the new index values for the item collection:
			_indices.Clear();
			for (var i = 0; i < Items.Count; i++)
			{
				_indices.Add(Items[i].OID, i);
			}
		}

		/// <summary>
		/// Checks the sort order for the items at the given index and its predecessor and successor.
		/// This method can change the _Sorted_ status from true to false if necessary.
		/// </summary>
		/// <param name="i">The index</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// </exception>
		private void CheckSortOrder(int i)
		{
			if (i < 0 || i >= Count)
			{
				throw new ArgumentOutOfRangeException("i");
			}

			// With one item, no predecessor or successor exists, and AreInSequence would throw on
			// two nulls.
			if (Count < 2) // there's no way to know both predecessor and successor can't be defined with only 1 item
			{
				_sorted = true;
				return;
			}

			// Get the predecessor and successor of the current index:
			T predecessor = null,
			  successor = null;

			var current = Items[i];

			if (i > 0)
			{
				predecessor = Items[i - 1];
			}

			if (i < Count - 1)
			{
				successor = Items[i + 1];
			}

			// At this point either the predecessor or the successor may be null:
			if (!_oidComparer.AreInSequence(predecessor, current, successor))
			{
				_sorted = false;
			}
		}

		#endregion

		#region Members

		// These fixtures are to support the changed event and to enable/disable it across batch functions
		// such as Add(items):
		private readonly Dictionary<OID, int> _indices = new Dictionary<OID, int>();
		/// <summary>
		/// This is a protected field, so subclasses can switch raising off and on as well.
		/// </summary>
		protected bool _changedEventEnabled = true;
		/// <summary>
		/// The comparer is a static shared instance. Setting ReverseSort on it would affect every
		/// dictionary of this T.
		/// </summary>
		private static OIDComparer<T> _oidComparer = new OIDComparer<T>(); // this comparer can be shared since it is not changed by anything
		private bool _itemsRemoved; // this tells us when we've removed items from the collection so we know to rebuild the indices
		private bool _sorted = true; // Initially the collection is deemed sorted

		#endregion
	}
}
