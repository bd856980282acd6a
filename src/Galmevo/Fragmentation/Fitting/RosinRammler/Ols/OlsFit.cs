/*
 * Fits a Rosin-Rammler curve in two stages. LinearLogMethod's log-space line gives the starting
 * parameters, and GaussNewtonMethod refines them against the raw percents. The solver's status is
 * carried into the fit, so a failed refinement yields parameters (0, 0) with
 * FitStatus.FailedToConverge, for which both queries return zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.Fitting.Common;
using Galmevo.Fragmentation.Fitting.RosinRammler.LinearLog;

namespace Galmevo.Fragmentation.Fitting.RosinRammler.Ols
{
    public class OlsFit : IFit
    {
        public OlsFit(double characteristicSize, double uniformityIndex, FitStatus status)
        {
            CharacteristicSize = characteristicSize;
            UniformityIndex = uniformityIndex;
            Status = status;
        }

        public FitStatus Status { get; }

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
            // A percent of 1 makes -ln(0) infinite, so the size is infinite for a positive index
            // and characteristic size.
            return new Size(CharacteristicSize * Math.Pow(-Math.Log(1 - percent.Value), 1 / UniformityIndex));
        }

        public static OlsFit CalculateFit(IEnumerable<Bin> bins)
        {
            if (bins == null) throw new ArgumentNullException("bins", "Bins can not be null.");
            // This count check is made only in the bins overload; the sequence overload checks
            // nulls and equal lengths.
            if (bins.Count() < 2) throw new ArgumentException("At least 2 bins are required for a valid calculation.", "bins");

            return CalculateFit(bins.Select(b => new Size(b.Size)), bins.Select(b => new Percent(b.PercentageInBin)));
        }

        public static OlsFit CalculateFit(IEnumerable<Size> binSizes, IEnumerable<Percent> cumulativePercents)
        {
            if (binSizes == null) throw new ArgumentNullException("binSizes", "Parameter can not be null.");
            if (cumulativePercents == null) throw new ArgumentNullException("cumulativePercents", "Parameter can not be null.");
            if (binSizes.Count() != cumulativePercents.Count()) throw new ArgumentException("Parameters binSizes and cumulativePercents must have the same length.");

            // If LinearLogMethod cannot fit, it returns (-1, 0), and the Gauss-Newton iteration
            // starts from those values.
            var (initialCharacteristicSize, initialUniformityIndex) = LinearLogMethod.Solve(binSizes.ToDoubleArray(), cumulativePercents.ToDoubleArray());
            var solveResult = GaussNewtonMethod.Solve(binSizes.ToDoubleArray(), cumulativePercents.ToDoubleArray(), initialCharacteristicSize, initialUniformityIndex);
            
            return new OlsFit(solveResult.CharacteristicSize, solveResult.UniformityIndex, solveResult.Status);
        }
    }
}
