/*
 * Picks hole lengths from measured, drill-actual and design values, and derives over- and
 * underdrill from them. Actual length prefers measured over drill actual. Design length prefers
 * the drill-adjusted design over the plain design. AdjustedDesignLength works out how long a hole
 * from the actual collar and angle must be to end at the design end's elevation.
 */
using System;

namespace Cosmos.HoleLogic.Calculators
{
    public class HoleLengthCalculator
    {
        private const double ToRadians = 0.017453292519943295; // Pi/180

        public virtual decimal? BestLength(decimal? designLength, decimal? measuredLength, decimal? drillActualLength)
        {
            decimal? bestLength = BestActualLength(measuredLength, drillActualLength) ?? designLength;
            // Negative lengths clamp to zero; a null length stays null, because the lifted
            // comparison is false.
            if (bestLength < 0)
                bestLength = decimal.Zero;
            return bestLength;
        }

        public virtual decimal? BestActualLength(decimal? measuredLength, decimal? drillActualLength)
        {
            return measuredLength ?? drillActualLength;
        }

        public virtual decimal? BestDesignLength(decimal? designLength, decimal? drillAdjustedDesignLength)
        {
            return drillAdjustedDesignLength ?? designLength;
        }

        /// <summary>
        /// Overdrill is the actual length beyond the design length, floored at zero; it is null
        /// when either side is missing. UnderdrillLength is the mirror of this.
        /// </summary>
        public virtual decimal? OverdrillLength(decimal? designLength, decimal? measuredLength, decimal? drillAdjustedDesignLength,
            decimal? drillActualLength)
        {
            var actualLength = BestActualLength(measuredLength, drillActualLength);
            var bestDesignLength = BestDesignLength(designLength, drillAdjustedDesignLength);
            if (!actualLength.HasValue || !bestDesignLength.HasValue)
            {
                return default;
            }
            
            decimal overdrill = actualLength.Value - bestDesignLength.Value;
            if (overdrill < decimal.Zero)
            {
                overdrill = decimal.Zero;
            }

            return overdrill;
        }

        public virtual decimal? UnderdrillLength(decimal? designLength, decimal? measuredLength, decimal? drillAdjustedDesignLength,
            decimal? drillActualLength)
        {
            var actualLength = BestActualLength(measuredLength, drillActualLength);
            var bestDesignLength = BestDesignLength(designLength, drillAdjustedDesignLength);
            if (!actualLength.HasValue || !bestDesignLength.HasValue)
            {
                return default;
            }
            
            decimal underdrill = bestDesignLength.Value - actualLength.Value;
            if (underdrill < decimal.Zero)
            {
                underdrill = decimal.Zero;
            }

            return underdrill;
        }

        public virtual decimal? AdjustedDesignLength(decimal? designCollarZ, decimal? designAngle, decimal? designLength,
            decimal? actualCollarZ, decimal? actualAngle)
        {
            const int thresholdDegree = 90;
            if (designCollarZ == null || designAngle == null || designLength == null || actualCollarZ == null ||
                actualAngle == null)
            {
                return default;
            }

            // At 90 degrees or more, cos is zero or negative, so there is no downward depth to
            // match.
            if (designAngle >= thresholdDegree || actualAngle >= thresholdDegree)
            {
                return default;
            }

            // Angles are measured from vertical, since cos gives the vertical part of the length.
            double designProjectedEndZ = decimal.ToDouble(designCollarZ.Value)
                                         - decimal.ToDouble(designLength.Value)*Math.Cos(
                                             decimal.ToDouble(designAngle.Value)*ToRadians);
            double requiredLength = decimal.ToDouble(actualCollarZ.Value) - designProjectedEndZ;

            if (requiredLength <= 0)
            {
                return default; // hole reversal or hole in wrong direction (inclined upward)
            }

            // For example, a design collar Z of 100 with angle 0 and length 10 ends at 90. An
            // actual collar at 101 and 60 degrees needs 11 vertical, so 11 / 0.5 = 22.000. The
            // result is rounded to 3 decimals.
            return (decimal)Math.Round(requiredLength / Math.Cos(decimal.ToDouble(actualAngle.Value)*ToRadians), 3);
        }
    }
}
