using System;
using System.Collections.Generic;

namespace Galmevo.Services.OIDs
{
	/// <summary>
	/// Implements the IComparer interface to provide a sort order for OIDContainer objects.
	/// </summary>
	public class OIDComparer<T> : Comparer<T> where T : OIDContainer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OIDComparer()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reverseSort">if set to <c>true</c> the sort is reversed from the native sort order.</param>
		public OIDComparer(bool reverseSort)
		{
			ReverseSort = reverseSort;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to reverse sort (descending) from native order.
		/// </summary>
		/// <value>
		///   <c>true</c> if [reverse sort]; otherwise, <c>false</c>.
		/// </value>
		public bool ReverseSort { get; set; }

		/// <summary>
		/// Compares two container objects using a sort order that takes number sequences into account.
		/// This means alpha parts of a name are compared between parts and are sorted only in relation
		/// to other parts instead of the other way around, which is the default setting.
		/// e.g.
		/// A10 &lt; A2 = true natural (character based) order result
		/// A10 &lt; A2 = false by using this comparer.
		/// This is because the number part of a name is considered separately from the alpha part.
		/// </summary>
		/// <param name="t1">The Galmevo.Services.OIDs.OIDContainer object to compare.</param>
		/// <param name="t2">The Galmevo.Services.OIDs.OIDContainer object to compare.</param>
		/// <returns>Returns -1 if the first object is less than the second.
		/// Returns 1if the first object is greater than the second.
		/// Returns 0 if the objects are the same
		/// </returns>
		/// <exception cref="System.ArgumentNullException">
		/// </exception>
		public override int Compare(T t1, T t2)
		{
			// Validate input
			if (t1 == null)
			{
				throw new ArgumentNullException("t1");
			}

			if (t2 == null)
			{
				throw new ArgumentNullException("t2");
			}

			var result = 0; // the return value of the Compare operation

			var s1 = t1.OID.Name;
			var s2 = t2.OID.Name;

			// Names that are equal as strings skip splitting entirely and give 0.
			if( s1 != s2 )
			{
				List<string> parts1, parts2;

				// The following getters use a table to cache previously found
				// split strings to avoid re-evaluating them
				lock (_tableLock)
				{
					// Both lookups and inserts stay inside the lock because Dictionary is not safe
					// for concurrent writes, and the table is static and shared by all instances.
					if( !_table.TryGetValue( s1, out parts1 ))
				    {
					    parts1 = OIDHelper.Split(s1);
						// The cache is never trimmed, so it keeps one entry for every distinct
						// name ever compared.
						_table.Add(s1, parts1);
				    }

					if (!_table.TryGetValue(s2, out parts2))
				    {
					    parts2 = OIDHelper.Split(s2);
						_table.Add(s2, parts2);
				    }
				}
				
				// Compare the strings according to the numerical sequences they contain (or not):
				for( var i = 0; i < parts1.Count && i < parts2.Count; i++ )
				{
					// First compare number to number, then string to string:
					if( parts1[i] != parts2[i] )
					{
						// The strings differ:
						// Uses OIDHelper.PartCompare which handles '(plain vanilla) strings' and '(stringified) number sequences',
						// e.g.
						// A < IDNR (alpha comparison)
						// 10 < 11 (numeric comparison)
						return SortFactor * OIDHelper.PartCompare( parts1[i], parts2[i]);
					}
				}

				// The lists differ in size, the shorter list sorts after the longer one:
				// e.g. A1B < A1
				if( parts2.Count > parts1.Count )
				{
					// When all shared parts match, the name with fewer parts sorts after: A1
					// splits to [A,1] and A1B to [A,1,B], so Compare(A1, A1B) gives 1.
					result = 1;
				}
				else if( parts1.Count > parts2.Count )
				{
					// When all shared parts match but the split lists are the same length, the
					// result stays 0 even though the names differ, for example "A 1" and "A1" once
					// spaces are removed.
					result = -1;
				}
			}

			// The objects are the same, or no difference can be found based upon the OIDing scheme used:
			return SortFactor * result;
		}

		/// <summary>
		/// Convenience method to compare three OIDContainers. Determines if three OIDs are
		/// in correct sequential order, i.e t1 &lt;= t2 &lt;= t3.
		/// The _t1_ and _t3_ items can each be null but not both (throws ArgumentException).
		/// </summary>
		/// <param name="t1">Item 1 to compare. If null, comparison will consist of _t2_ &lt;= _t3_.</param>
		/// <param name="t2">Item to compare. Cannot be null.</param>
		/// <param name="t3">Item to compare. If null, comparison will consist of _t1_ &lt;= _t2_.</param>
		/// <returns>True if would be in order in a natural sort order, false if not</returns>
		/// <exception cref="System.ArgumentException">Thrown if _t1_ and _t3_ are both null.
		/// </exception>
		public bool AreInSequence(T t1, T t2, T t3)
		{
			// Validate input
			if (t2 == null)
			{
				// The order-preserving checks below test for != 1, which depends on Compare
				// returning exactly -1, 0 or 1. PartCompare returns the result of string.Compare,
				// which does not promise exactly 1, or -1, 0 or 1 for two digit runs.
				throw new ArgumentNullException("t2");
			}
			else if (t1 == null && t3 == null)
			{
				// There must be something to compare to:
				throw new ArgumentException();
			}
			else if (t1 == null)
			{
				// comparison = t2 <= t3:
				return Compare(t2, t3) != 1;
			}
			else if (t3 == null)
			{
				// comparison = t1 <= t2:
				return Compare(t1, t2) != 1;
			}

			// General comparison = t1 <= t2 <= t3:
			return ( Compare(t1, t2 ) != 1 &&	// t1 <= t2
				Compare(t2, t3 ) != 1 );		// t2 <= t3
		}

		// Index a table of string containing digit sequences
		// (in the form of "digit strings")
		private static readonly Dictionary<string, List<string>> _table = new Dictionary<string, List<string>>();
		/// <summary>
		/// The lock is static because _table is static and is shared across every closed type
		/// OIDComparer&lt;T&gt;.
		/// </summary>
		private static readonly object _tableLock = new object();

		// To support reverse sorting, we can multiple by -1 to 1 to reverse (or normal)
		// sorting if used, otherwise ignore it:
		private int SortFactor
		{
			get
			{
				// This factor also flips the result of the length tie-break, so a reversed sort
				// puts shorter names first.
				return ReverseSort ? -1
					 : 1;
			}
		}
	}
}
