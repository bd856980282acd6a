/*
 * Tolerance settings for one hole type, given by the HoleType string. Every value, including the
 * backfill product id, is nullable, so null means unset, which is distinct from zero.
 */
using System;

namespace Cosmos.Holes.Contracts
{
    public class HoleTypeTolerances
    {
        public string HoleType { get; set; }
        public decimal? Backfill { get; set; }
        public Guid? BackfillProductId { get; set; }
        public decimal? Redrill { get; set; }
        public decimal? Wet { get; set; }
        public decimal? Overdrill { get; set; }
        public decimal? OverdrillStatus { get; set; }
        public decimal? Underdrill { get; set; }
        public decimal? CollarXY { get; set; }

        public decimal? Overweight { get; set; }
        public decimal? Underweight { get; set; }
        public decimal? OverweightPercentage { get; set; }
        public decimal? UnderweightPercentage { get; set; }
        public decimal? Overstemmed { get; set; }
        public decimal? Understemmed { get; set; }
    }
}
