/*
 * Fits Swebrec parameters to a measured curve. Solve rejects fewer than two pairs, fits the bins
 * made by MakeBins, and returns false, with all outputs left at 0, when the fit fails or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.Fitting.Common;
using Galmevo.Fragmentation.Fitting.Swebrec;

namespace Galmevo.RMLibrary.Classes
{
    public class FragmentationGalmevoOLS
    {
        /// <summary>
        /// For internal use only
        /// </summary>
        public static bool Solve(List<FragmentationPair> data, out double x50, out double beta, out double xMax)
        {
            x50 = 0;
            beta = 0;
            xMax = 0;
 
            if (data.Count < 2)
                return false;

            try
            {
                SwebrecFit fit = SwebrecFit.CalculateFit(MakeBins(data));
                if (fit.Status != FitStatus.Success)
                {
                    return false;
                }
                // Multiplying by 1000 undoes the division in MakeBins.
                x50 = fit.MedianFragmentSize * 1000;
                beta = fit.UndulationParameter;
                xMax = fit.MaximumFragmentSize * 1000;
                return true;
            }
            catch
            {

            }

            return false;
        }

        private static IEnumerable<Bin> MakeBins(List<FragmentationPair> data)
        {
            // Points at 100% passing are dropped; (250, 40) becomes Bin(0.25, 0, 0.4).
            return data.Where(x => x.PercentPassing < 100).Select(x => new Bin(x.MeshSize / 1000, 0, x.PercentPassing / 100));
        }
    }
}
