/*
 * Checks fit inputs before fitting: both sequences must be non-null and equally long, or an
 * argument exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.Fragmentation.Fitting.Common
{
    public class FitValidator
    {
        public static void ValidateFitParams(IEnumerable<Size> binSizes, IEnumerable<Percent> cumulativePercents)
        {
            if (binSizes == null)
                throw new ArgumentNullException(nameof(binSizes), $"bin sizes can not be null");
            if (cumulativePercents == null)
                throw new ArgumentNullException(nameof(cumulativePercents), $"cumulative percents can not be null");
            // Count() walks the whole of each sequence unless it is a collection, so a lazy
            // sequence gets enumerated here. Two empty sequences pass.
            if (binSizes.Count() != cumulativePercents.Count())
                throw new ArgumentException("binSizes and cumulativePercents must have the same length");
        }
    }
}
