/*
 * Holds a fitted Swebrec curve, percent passing = 1 / (1 + (ln(xmax/x) / ln(xmax/x50))^b), with
 * the maximum size, median size and exponent b found by SwebrecMethod. CalculatePassingSize
 * inverts it as x = x50^z * xmax^(1-z), where z = (1/P - 1)^(1/b). Status is set to Success
 * whenever SwebrecMethod returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.Fitting.Common;

namespace Galmevo.Fragmentation.Fitting.Swebrec
{
    public class SwebrecFit : IFit
    {
        public SwebrecFit(double maximumFragmentSize, double medianFragmentSize, double undulationParameter, FitStatus status)
        {
            MaximumFragmentSize = maximumFragmentSize;
            MedianFragmentSize = medianFragmentSize;
            UndulationParameter = undulationParameter;
            Status = status;
        }

        public FitStatus Status { get; }

        public double MaximumFragmentSize { get; }

        public double MedianFragmentSize { get; }

        public double UndulationParameter { get; }

        public static SwebrecFit CalculateFit(IEnumerable<Bin> bins)
        {
            if (bins == null) throw new ArgumentNullException("bins", "Bins can not be null.");
            // Three bins are required here, matching the three fitted parameters; the sequence
            // overload does not count them.
            if (bins.Count() < 3) throw new ArgumentException("At least 3 bins are required for a valid calculation.", "bins");
            return CalculateFit(bins.Select(b => new Size(b.Size)), bins.Select(b => new Percent(b.PercentageInBin)));
        }

        public static SwebrecFit CalculateFit(IEnumerable<Size> binSizes, IEnumerable<Percent> cumulativePercents)
        {
            if (binSizes == null) throw new ArgumentNullException("binSizes", "Parameter can not be null.");
            if (cumulativePercents == null) throw new ArgumentNullException("cumulativePercents", "Parameter can not be null.");
            if (binSizes.Count() != cumulativePercents.Count()) throw new ArgumentException("Parameters binSizes and cumulativePercents must have the same length.");

            FitValidator.ValidateFitParams(binSizes, cumulativePercents);
            
            var (maximumFragmentSize, medianFragmentSize, undulationParameter) = SwebrecMethod.Solve(binSizes.ToDoubleArray(), cumulativePercents.ToDoubleArray());

            return new SwebrecFit(maximumFragmentSize, medianFragmentSize, undulationParameter, FitStatus.Success);
        }

        public Percent CalculatePercentPassing(Size size)
        {
            if (size.Value == 0)
                return new Percent(0);

            // Sizes above the maximum are capped at 100%, where the log ratio would turn negative.
            if (size.Value > MaximumFragmentSize)
                return new Percent(1);

            // Example: xmax 100, x50 10, b 2 and size 10 give ln 10 / ln 10 = 1, so the result is
            // 1 / (1 + 1) = 0.5.
            return new Percent(1 / (1 + Math.Pow(Math.Log(MaximumFragmentSize / size.Value) / Math.Log(MaximumFragmentSize / MedianFragmentSize), UndulationParameter)));
        }

        public Size CalculatePassingSize(Percent percent)
        {
            if(percent.Value == 0)
                return new Size(0);

            if(percent.Value == 1)
                return new Size(MaximumFragmentSize);

            // Example: P = 0.5 gives z = 1, so the result is x50. As P approaches 1, z approaches
            // 0 and the size approaches xmax.
            return new Size(Math.Pow(MedianFragmentSize, Math.Pow((1 / percent.Value) - 1, 1 / UndulationParameter)) *
                            Math.Pow(MaximumFragmentSize, 1 - Math.Pow((1 / percent.Value) - 1, 1 / UndulationParameter)));
        }
    }
}
