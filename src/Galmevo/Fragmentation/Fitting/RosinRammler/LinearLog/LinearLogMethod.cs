/*
 * Estimates Rosin-Rammler parameters by linearising the curve as ln(ln(1/(1-P))) = n ln x - n ln
 * xc. A least-squares line through the transformed points gives the index n as its slope and the
 * characteristic size xc from its intercept. Fewer than three bins, or fewer than two usable
 * points, return the pair (-1, 0).
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics;

namespace Galmevo.Fragmentation.Fitting.RosinRammler.LinearLog
{
    internal static class LinearLogMethod
    {
        public static (double CharacteristicSize, double UniformityIndex) Solve(double[] binSizes, double[] cumulativePercents)
        {
            var characteristicSize = -1.0;
            var uniformityIndex = 0.0;

            if (binSizes.Length < 3)
            {
                return (characteristicSize, uniformityIndex);
            }

            var x = new List<double>();
            var y = new List<double>();

            // The last bin is left out, which keeps a final percent of 1 from producing an
            // infinite double log. Bins whose percent does not rise over the previous bin are
            // dropped.
            for (var i = 0; i < binSizes.Length - 1; i++)
            {
                var curPercPass = cumulativePercents[i];

                if (i != 0)
                {
                    curPercPass -= cumulativePercents[i - 1];
                }

                if (curPercPass > 0.0)
                {
                    x.Add(Math.Log(binSizes[i]));
                    y.Add(Math.Log(Math.Log(1 / (1 - cumulativePercents[i]))));
                }
            }

            if (x.Count < 2)
            {
                return (characteristicSize, uniformityIndex);
            }

            var xArray = x.ToArray();
            var yArray = y.ToArray();
            double linearCoefficient;
            (linearCoefficient, uniformityIndex) = Fit.Line(xArray, yArray);

            // The intercept a equals -n ln xc, so xc = exp(-a / n).
            if (uniformityIndex != 0)
                characteristicSize = Math.Exp(-linearCoefficient / uniformityIndex);

            return (characteristicSize, uniformityIndex);
        }
    }
}
