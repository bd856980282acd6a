/*
 * Merges several bin lists into one by summing the quantities of bins with exactly equal sizes,
 * sorts the result by size, and gives each bin the running fraction of the total quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.Fragmentation.BinAggregation
{
    public static class BinAggregrator
    {
        public static IEnumerable<Bin> Aggregrate(IEnumerable<IEnumerable<Bin>> inputBins)
        {
            if (inputBins == null) {
                throw new ArgumentNullException(nameof(inputBins));
            }

            var nextbins = inputBins
                .SelectMany(b => b)
                .GroupBy(b => b.Size)
                .Select(g => new Bin(g.Key, g.Sum(b => b.Quantity)))
                .OrderBy(b => b.Size);

            var totalQuantity = nextbins.Sum(b => b.Quantity);
            double cumulativePercentage = 0;
            return nextbins
                .Select(b => { cumulativePercentage += b.Quantity / totalQuantity;
                    // Keeps rounding drift from pushing the last value above 1.
                    cumulativePercentage = Math.Min(cumulativePercentage, 1);
                    // ToList runs this stateful lambda only once, so enumerating the result again
                    // does not keep adding to cumulativePercentage.
                    return new Bin(b.Size, b.Quantity, cumulativePercentage); }).ToList();
        }
    }
}
