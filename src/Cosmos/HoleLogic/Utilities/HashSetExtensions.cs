/*
 * Adds every item of a sequence to a hash set and reports whether the set gained any new element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Utilities
{
	/// <summary>
	/// Provides extension methods for the <see cref="HashSet{T}"/> class.
	/// </summary>
	public static class HashSetExtensions
	{
		public static bool AddRange<TSource>(this HashSet<TSource> source, IEnumerable<TSource> collection)
		{
			if (source == null)
			{
				throw new ArgumentNullException(nameof(source));
			}

			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}
			
			// The non-short-circuiting | calls Add for every item: with set {1} and items [1,2],
			// the result goes false then true, giving true. An empty collection returns false.
			return collection.Aggregate(false, (current, item) => current | source.Add(item));
		}
	}
}
