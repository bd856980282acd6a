/*
 * Holds a Rosin-Rammler curve, percent passing = 1 - exp(-(size / characteristic size) ^
 * uniformity index), whose two parameters come from LinearLogMethod's straight-line fit in log
 * space. CalculatePassingSize inverts the same formula. A uniformity index at or below zero, which
 * LinearLogMethod returns when it cannot fit, makes both queries return zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.Fitting.Common;
using Galmevo.Fragmentation.Fitting.Linear;

namespace Galmevo.Fragmentation.Fitting.RosinRammler.LinearLog
{
    public class LinearLogInterpolationFit : IFit
    {
        public LinearLogInterpolationFit(double characteristicSize, double uniformityIndex)
        {
            CharacteristicSize = characteristicSize;
            UniformityIndex = uniformityIndex;
        }

        public double CharacteristicSize { get; }

        public double UniformityIndex { get; }

        public Percent CalculatePercentPassing(Size size)
        {
            if (UniformityIndex <= 0 || CharacteristicSize < 0) return new Percent(0);
            return new Percent(1 - Math.Exp(-Math.Pow(size.Value / CharacteristicSize, UniformityIndex)));
        }

        public Size CalculatePassingSize(Percent percent)
        {
            if (UniformityIndex <= 0 || CharacteristicSize < 0) return new Size(0);
            // Example: characteristic size 100, index 2 and percent 0.5 give 100 * (ln 2)^0.5,
            // about 83.3.
            return new Size(CharacteristicSize * Math.Pow(-Math.Log(1 - percent.Value), 1 / UniformityIndex));
        }

        public static LinearLogInterpolationFit CalculateFit(IEnumerable<Bin> bins)
        {
            // Each bin's PercentageInBin is passed on as the cumulative percent.
            return CalculateFit(bins.Select(b => new Size(b.Size)), bins.Select(b => new Percent(b.PercentageInBin)));
        }

        public static LinearLogInterpolationFit CalculateFit(IEnumerable<Size> binSizes, IEnumerable<Percent> cumulativePercents)
        {
            FitValidator.ValidateFitParams(binSizes, cumulativePercents);
            
            var (characteristicSize, uniformityIndex) = LinearLogMethod.Solve(binSizes.ToDoubleArray(), cumulativePercents.ToDoubleArray());

            return new LinearLogInterpolationFit(characteristicSize, uniformityIndex);
        }
    }
}
