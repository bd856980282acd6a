/*
 * Small helpers: SetElevation overwrites Z on each point in place and returns the same sequence,
 * and the Median overloads sort the values and pick the middle one or average the two middle ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
	public static class EV_ExtensionMethods
	{
		public static IEnumerable<T3DVector> SetElevation(this IEnumerable<T3DVector> points, double elevation)
		{
			foreach (var point in points)
			{
				point.Z = elevation;
			}
			return points;
		}

		public static double Median(this IEnumerable<double> source)
		{
			var sorted = source.OrderBy(n => n).ToArray();
			if (sorted.Length == 0)
			{
				throw new System.InvalidOperationException();
			}

			// For {1, 3, 5, 7}, the even count averages 3 and 5 to give 4.
			return sorted.Length % 2 != 0
				? sorted[(sorted.Length / 2)]
				: (sorted[(sorted.Length / 2) - 1] + sorted[(sorted.Length / 2)]) / 2.0;
		}

		public static double Median<T>(this IEnumerable<T> sequence, System.Func<T, double> getValue)
		{
			var list = sequence.Select(getValue).OrderBy(n => n).ToArray();
			return list.Length % 2 != 0
				? list[(list.Length / 2)]
				: (list[(list.Length / 2) - 1] + list[(list.Length / 2)]) / 2.0;
		}
	}
}
