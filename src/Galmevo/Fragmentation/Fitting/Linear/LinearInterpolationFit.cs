/*
 * Models a passing curve as straight-line segments between the measured points, with an implicit
 * starting point at size zero and zero percent. CalculatePercentPassing walks the bin sizes to the
 * first one at or above the requested size and interpolates from the previous point.
 * CalculatePassingSize does the same walk over the cumulative percents to go the other way. The
 * two sequences are paired by index, and the search assumes both rise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.Fitting.Common;

namespace Galmevo.Fragmentation.Fitting.Linear
{
    public class LinearInterpolationFit : IFit
    {
        /// <summary>
        /// These are stored as given and re-enumerated by Count and ElementAt on every call, so a
        /// Select query from CalculateFit(bins) is re-evaluated each time.
        /// </summary>
        private readonly IEnumerable<Size> _binSizes;
        private readonly IEnumerable<Percent> _cumulativePercents;

        public LinearInterpolationFit(IEnumerable<Size> binSizes, IEnumerable<Percent> cumulativePercents)
        {
            _binSizes = binSizes;
            _cumulativePercents = cumulativePercents;
        }

        public Percent CalculatePercentPassing(Size size)
        {
            // if size is zero then percentage is zero.
            if (size.Value == 0)
            {
                return new Percent(0);
            }

            // if the size is larger than the largest bin size will return 100% by default.
            if (_binSizes.Any() && size.Value >= _binSizes.Last().Value)
            {
                return new Percent(1);
            }

            // The implicit first point is (0, 0), so a size below the first bin is interpolated
            // from the origin.
            double previousBinSize = 0, previousCumulativePercent = 0;
            for (var index = 0; index < _binSizes.Count(); index++)
            {
                var binSize = _binSizes.ElementAt(index).Value;
                var cumulativePercent = _cumulativePercents.ElementAt(index).Value;
                if (binSize >= size.Value)
                {
                    // Example: previous point (10, 0.2), current point (20, 0.6) and size 15 give
                    // 0.2 + 0.4 * 5 / 10 = 0.4.
                    return (previousCumulativePercent + (cumulativePercent - previousCumulativePercent) * (size.Value - previousBinSize) /
                            (binSize - previousBinSize))
                            .ToPercent();
                }

                previousBinSize = binSize;
                previousCumulativePercent = cumulativePercent;
            }

            // Reached when the bin list is empty, so an empty fit reports zero percent.
            return new Percent(0);
        }

        public Size CalculatePassingSize(Percent percent)
        {
            // if percentage is zero then size is zero.
            if (percent.Value == 0)
            {
                return new Size(0);
            }

            // if percentage is 100% then returns the max bin size.
            if (percent.Value == 1 && _binSizes.Any())
            {
                return _binSizes.Last();
            }

            double previousBinSize = 0, previousCumulativePercent = 0;
            for (var index = 0; index < _binSizes.Count(); index++)
            {
                var binSize = _binSizes.ElementAt(index).Value;
                var cumulativePercent = _cumulativePercents.ElementAt(index).Value;
                // A percent of exactly 1 with bins is handled above. A percent above every
                // cumulative value finds no match and falls through to size zero.
                if (cumulativePercent >= percent.Value)
                {
                    return (previousBinSize + (binSize - previousBinSize) * (percent.Value - previousCumulativePercent)
                            / (cumulativePercent - previousCumulativePercent))
                            .ToSize();
                }

                previousBinSize = binSize;
                previousCumulativePercent = cumulativePercent;
            }

            return new Size(0);
        }

        public static LinearInterpolationFit CalculateFit(IEnumerable<Bin> bins)
        {
            return new LinearInterpolationFit(bins.Select(b => new Size(b.Size)), bins.Select(b => new Percent(b.PercentageInBin)));
        }

        public static LinearInterpolationFit CalculateFit(Size[] binSizes, Percent[] cumulativePercents)
        {
            FitValidator.ValidateFitParams(binSizes, cumulativePercents);
            // An empty input yields a fit over empty arrays, which answers zero to both queries.
            if (binSizes.Length < 1)
            {
                return new LinearInterpolationFit(Array.Empty<Size>(), Array.Empty<Percent>());
            }

            return new LinearInterpolationFit(binSizes, cumulativePercents);
        }
    }
}
