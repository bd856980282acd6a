using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Galmevo.Services.OIDs
{
	/// <summary>
	///     Provides an interface for an ordered collection of OID objects. New OIDs can be added, but existing OIDs
	///     will not be modified. Note that the number of OIDs could approach 500,000 so a Dictionary is not suitable
	///     in this case.
	/// </summary>
	public class OIDCollection : Collection<OID>
	{
		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public OIDCollection()
		{
		}

		/// <summary>
		///     Constructor. Uses the given enumeration to initialize the collection.
		/// </summary>
		/// <param name="oids">Populates the collection with an enumeration of OID objects.</param>
		public OIDCollection(IEnumerable<OID> oids)
		{
			// Goes through Add, so null items throw and duplicates are dropped while the
			// collection is being built.
			Add(oids);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds an enumeration of OIDs to this collection.
		/// Duplicate OIDs will be ignored automatically.
		/// </summary>
		/// <param name="oids"></param>
		public void Add(IEnumerable<OID> oids)
		{
			foreach (var oid in oids)
			{
				Add(oid);
			}
		}

		/// <summary>
		///     Sorts this collection by name.
		/// </summary>
		public void SortByName()
		{
			var sortedList = new List<OID>(Items);

			// Sort uses the default comparison of OID, not OIDComparer.
			sortedList.Sort();

			// Clear empties the collection in place, so the sorted items are put back through
			// InsertItem and its duplicate check.
			Clear();

			foreach (var oid in sortedList)
			{
				Add(oid);
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Inserts the given item at the given index.
		/// Duplicates will not be inserted.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		protected override void InsertItem(int index, OID item)
		{
			if (item == null)
			{
				throw new System.ArgumentNullException();
			}

			// Contains is a linear scan, so each insert costs O(n) and adding n items costs O(n²).
			if (!Contains(item))
			{
				base.InsertItem(index, item);
			}
		}

		#endregion
	}
}
