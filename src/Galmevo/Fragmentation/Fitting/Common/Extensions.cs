/*
 * Converts between the Size and Percent types and plain double arrays, so the fitting code can
 * pass raw numbers to numeric solvers and wrap the results back up. Each array method maps element
 * by element and keeps the input order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.Fragmentation.Fitting.Common
{
    public static class Extensions
    {
        /// <summary>
        /// Materialises the sequence into a new array, so a lazily evaluated input is enumerated
        /// once here.
        /// </summary>
        public static double[] ToDoubleArray(this IEnumerable<Size> sizes)
        {
            return sizes.Select(s => s.Value).ToArray();
        }

        public static double[] ToDoubleArray(this IEnumerable<Percent> percents)
        {
            return percents.Select(p => p.Value).ToArray();
        }

        public static Size[] ToSizeArray(this double[] values)
        {
            return values.Select(v => v.ToSize()).ToArray();
        }

        public static Percent[] ToPercentArray(this double[] values)
        {
            return values.Select(v => v.ToPercent()).ToArray();
        }

        public static Size ToSize(this double value)
        {
            return new Size(value);
        }

        public static Percent ToPercent(this double value)
        {
            return new Percent(value);
        }
    }
}
