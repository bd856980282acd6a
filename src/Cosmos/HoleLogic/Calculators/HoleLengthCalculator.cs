/*
 * Works out hole lengths from design, measured and drill-reported values: the best length, the
 * best design length, over- and underdrill against it, and a design length adjusted to an actual
 * collar and angle. Actual values rank measured before drill actual, and design values prefer the
 * drill-adjusted one.
 */
#pragma warning disable CS0618

using System;

namespace Cosmos.HoleLogic.Calculators
{
    public class HoleLengthCalculator
    {
        private const double ToRadians = 0.017453292519943295; // (Math.PI/180);

        public virtual decimal? BestLength(decimal? designLength, decimal? measuredLength, decimal? drillActualLength)
        {
            var length = BestActualLength(measuredLength, drillActualLength) ?? designLength;
            // Negative lengths are clamped to zero; a null length fails the comparison and stays
            // null.
            if (length < 0)
                length = 0;

            return length;
        }

        public virtual decimal? BestActualLength(decimal? measuredLength, decimal? drillActualLength)
        {
            return measuredLength ?? drillActualLength;
        }

        public virtual decimal? BestDesignLength(decimal? designLength, decimal? drillAdjustedDesignLength)
        {
            return drillAdjustedDesignLength ?? designLength;
        }

        public virtual decimal? OverdrillLength(decimal? designLength, decimal? measuredLength, decimal? drillAdjustedDesignLength, decimal? drillActualLength)
        {
            var actualLength = BestActualLength(measuredLength, drillActualLength);
            var bestDesignLength = BestDesignLength(designLength, drillAdjustedDesignLength);

            if (actualLength == null || bestDesignLength == null)
                return null;

            // Actual 12 against design 10 gives overdrill 2; a shorter hole gives zero here and
            // shows up as underdrill instead.
            var overdrill = actualLength.Value - bestDesignLength.Value;
            if (overdrill < 0)
                overdrill = 0;
            return overdrill;
        }

        public virtual decimal? UnderdrillLength(decimal? designLength, decimal? measuredLength, decimal? drillAdjustedDesignLength, decimal? drillActualLength)
        {
            var actualLength = BestActualLength(measuredLength, drillActualLength);
            var bestDesignLength = BestDesignLength(designLength, drillAdjustedDesignLength);

            if (actualLength == null || bestDesignLength == null)
                return null;

            // Mirror of overdrill: design 10 against actual 8 gives 2, and any hole longer than
            // design gives zero.
            var underdrill = bestDesignLength.Value - actualLength.Value;
            if (underdrill < 0)
                underdrill = 0;
            return underdrill;
        }

        public virtual decimal? AdjustedDesignLength(decimal? designCollarZ, decimal? designAngle, decimal? designLength, decimal? actualCollarZ, decimal? actualAngle)
        {
            if (designCollarZ == null || designAngle == null || designLength == null || actualCollarZ == null || actualAngle == null)
                return null;

            // At or beyond 90° the cosine is zero or negative, which would break the division
            // below.
            if (designAngle >= 90 || actualAngle >= 90)
                return null;

            // Design bottom elevation; for example collar Z 100, 0° and length 10 put it at 90.
            var checkBottomZ = (double) designCollarZ.Value - ((double) designLength.Value * Math.Cos((double) designAngle.Value * ToRadians));
            var verticalLength = (double) actualCollarZ.Value - checkBottomZ;
            // An actual collar at or below the design bottom leaves no length to drill, so null is
            // returned.
            if (verticalLength <= 0)
                return null;

            // Converts the vertical drop back to a length along the actual angle; collar Z 101
            // over bottom 90 at 60° gives 11 / 0.5 = 22.000, rounded to 3 decimals.
            return (decimal) Math.Round(verticalLength / Math.Cos((double) actualAngle.Value * ToRadians), 3);
        }
    }
}
