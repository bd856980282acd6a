/*
 * Holds optional tolerance values for one hole type and checks them against fixed ranges and the
 * product set. Every tolerance is nullable, and a null value skips all of its checks, so an object
 * with only HoleType set passes. Validate runs the checks in a fixed order and stops at the first
 * failure, returning false with a single message that names the hole type. On success it returns
 * true with a null message. Only the Backfill checks read the product set, looking up
 * BackfillProductId to confirm the product exists and is not explosive.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions.Rules
{
    /// <summary>
    /// A plain settings holder whose properties can be set in any order; nothing is checked until
    /// Validate is called.
    /// </summary>
    public class HoleTypeTolerances
    {
        public string HoleType { get; set; }

        public decimal? Backfill { get; set; }

        /// <summary>
        /// Validate examines this only when Backfill has a value, so an id set without Backfill is
        /// never looked up.
        /// </summary>
        public Guid? BackfillProductId { get; set; }

        public decimal? Redrill { get; set; }

        public decimal? Wet { get; set; }

        /// <summary>
        /// This is in meters.
        /// </summary>
        public decimal? Overdrill { get; set; }

        public decimal? Underdrill { get; set; }

        public decimal? CollarXY { get; set; }

        public decimal? Overweight { get; set; }

        public decimal? Underweight { get; set; }

        public decimal? OverweightPercentage { get; set; }

        public decimal? UnderweightPercentage { get; set; }

        public decimal? Overstemmed { get; set; }

        public decimal? Understemmed { get; set; }

        /// <summary>
        /// Virtual, so a derived type may replace these checks. A null product set throws
        /// ArgumentNullException at once, even when Backfill is unset and the set would never be
        /// read.
        /// </summary>
        public virtual bool Validate(LogicProductSet logicProductSet, out string errorMessage)
        {
            if (logicProductSet == null)
            {
                throw new ArgumentNullException(nameof(logicProductSet));
            }

            // A null HoleType stays null through ?.Trim(), and whitespace-only text trims to
            // empty, so both fail here. This check comes first because every later message embeds
            // HoleType.
            if (string.IsNullOrWhiteSpace(this.HoleType?.Trim()))
            {
                errorMessage = "HoleType must not be null, the empty string (\"\"), or consist solely of whitespace.";
                return false;
            }

            if (this.Backfill != null)
            {
                // Backfill accepts 0 to 100 inclusive; for example, 0 and 100 pass, while 100.01
                // fails the upper check.
                if (this.Backfill.Value < 0)
                {
                    errorMessage = $"Backfill must be greater than or equal to zero (0) meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Backfill.Value > 100)
                {
                    errorMessage = $"Backfill must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }

                // The lookup below reads BackfillProductId.Value, so a missing id is reported here
                // rather than letting that read throw InvalidOperationException.
                if (!this.BackfillProductId.HasValue)
                {
                    errorMessage = $"BackfillProductId must be specified if Backfill is specified for hole type '{this.HoleType}'.";
                    return false;
                }

                // A null result and a product whose ProductId equals Guid.Empty fail the same way,
                // and the message includes the requested id.
                var product = logicProductSet.GetDeckProduct(this.BackfillProductId.Value);
                if (product == null || product.ProductId == Guid.Empty)
                {
                    errorMessage = $"Invalid or empty GUID specified for {nameof(this.BackfillProductId)} of hole type '{this.HoleType}'. ({this.BackfillProductId})";
                    return false;
                }

                // Explosive products are refused, so only a non-explosive product can satisfy a
                // Backfill tolerance.
                if (product.IsExplosive)
                {
                    errorMessage = $"BackfillProductId must specify an inert backfill product for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            // Redrill and Wet use the same inclusive 0 to 100 range as Backfill but need no
            // product.
            if (this.Redrill != null)
            {
                if (this.Redrill.Value < 0)
                {
                    errorMessage = $"Redrill must be greater than or equal to zero (0) meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Redrill.Value > 100)
                {
                    errorMessage = $"Redrill must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Wet != null)
            {
                if (this.Wet.Value < 0)
                {
                    errorMessage = $"Wet must be greater than or equal to zero (0) meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Wet.Value > 100)
                {
                    errorMessage = $"Wet must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Overdrill != null)
            {
                // Overdrill, Underdrill and CollarXY must be at least 0.1, so a set value of 0 is
                // rejected; for example, 0.05 fails, while 0.1 and 100 pass.
                if (this.Overdrill.Value < 0.1m)
                {
                    errorMessage = $"Overdrill must be greater than or equal to 0.1 meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Overdrill.Value > 100)
                {
                    errorMessage = $"Overdrill must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Underdrill != null)
            {
                if (this.Underdrill.Value < 0.1m)
                {
                    errorMessage = $"Underdrill must be greater than or equal to 0.1 meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Underdrill.Value > 100)
                {
                    errorMessage = $"Underdrill must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.CollarXY != null)
            {
                if (this.CollarXY.Value < 0.1m)
                {
                    errorMessage = $"CollarXY must be greater than or equal to 0.1 meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.CollarXY.Value > 100)
                {
                    errorMessage = $"CollarXY must be less than or equal to one hundred (100) meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Overweight != null)
            {
                // Overweight and Underweight use an inclusive range of 1 to 100, which the
                // messages give in kilograms.
                if (this.Overweight.Value < 1)
                {
                    errorMessage = $"Overweight must be greater than or equal to 1 kilogram for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Overweight.Value > 100)
                {
                    errorMessage = $"Overweight must be less than or equal to 100 kilograms for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Underweight != null)
            {
                if (this.Underweight.Value < 1)
                {
                    errorMessage = $"Underweight must be greater than or equal to 1 kilogram for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Underweight.Value > 100)
                {
                    errorMessage = $"Underweight must be less than or equal to 100 kilograms for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.OverweightPercentage != null)
            {
                // Both percentage tolerances are bounded 0.01 to 1 inclusive, so 0.5 passes while
                // 50 fails the upper check.
                if (this.OverweightPercentage.Value < 0.01m)
                {
                    errorMessage = $"OverweightPercentage must be greater than or equal to 0.01 for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.OverweightPercentage.Value > 1)
                {
                    errorMessage = $"OverweightPercentage must be less than or equal to 1 for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.UnderweightPercentage != null)
            {
                if (this.UnderweightPercentage.Value < 0.01m)
                {
                    errorMessage = $"UnderweightPercentage must be greater than 0.01 for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.UnderweightPercentage.Value > 1)
                {
                    errorMessage = $"UnderweightPercentage must be less than or equal to 1 for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Overstemmed != null)
            {
                // Both stemming tolerances use the inclusive range 0.1 to 100; exactly 0.1 passes
                // because only values below it fail.
                if (this.Overstemmed.Value < 0.1m)
                {
                    errorMessage = $"Overstemmed must be greater than 0.1 meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Overstemmed.Value > 100)
                {
                    errorMessage = $"Overstemmed must be less than or equal to 100 meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            if (this.Understemmed != null)
            {
                if (this.Understemmed.Value < 0.1m)
                {
                    errorMessage = $"Understemmed must be greater than 0.1 meters for hole type '{this.HoleType}'.";
                    return false;
                }

                if (this.Understemmed.Value > 100)
                {
                    errorMessage = $"Understemmed must be less than or equal to 100 meters for hole type '{this.HoleType}'.";
                    return false;
                }
            }

            // Reached only when no check failed; the out parameter must still be assigned, so it
            // is set to null.
            errorMessage = null;
            return true;
        }
    }
}
