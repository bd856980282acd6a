using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Utilities
{
	/// <summary>
	/// Provides extension methods for the <see cref="IEnumerable{T}"/> interface.
	/// </summary>
	public static class IEnumerableExtensions
	{
		/// <summary>
		/// Groups adjacent elements of a sequence according to a specified condition. Sequential elements that satisfy the
		/// condition function are grouped together while elements that do not satisfy the condition function form their own
		/// group.
		/// </summary>
		/// <typeparam name="T">The type of the elements of items.</typeparam>
		/// <param name="items">A sequence whose elements to group.</param>
		/// <param name="condition">A function to determine whether two adjacent values should be grouped together.</param>
		/// <returns>
		/// An IEnumerable(Of T) whose elements are sequences of grouped and sorted elements from the input sequence.
		/// </returns>
		public static IEnumerable<IEnumerable<T>> GroupWhile<T>(this IEnumerable<T> items, Func<T, T, bool> condition)
		{
			if (items == null)
			{
				throw new ArgumentNullException(nameof(items));
			}

			// Any, First and Skip each start a fresh enumeration, so a one-shot sequence is read
			// more than once.
			if (!items.Any())
			{
				yield break;
			}

			T prevItem = items.First();
			var itemsGroup = new List<T> {prevItem};
			foreach (T item in items.Skip(1))
			{
				// Compares each item only with its immediate predecessor, so with condition (a, b)
				// => b == a + 1, input 1,2,3,5,6 yields [1,2,3] and [5,6].
				if (!condition(prevItem, item))
				{
					yield return itemsGroup;
					// A new list is started after yielding, so groups already returned are never
					// modified later.
					itemsGroup = new List<T>();
				}

				itemsGroup.Add(item);
				prevItem = item;
			}

			// The final group is always non-empty because it holds at least the last item.
			yield return itemsGroup;
		}
	}
}
