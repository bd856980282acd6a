/*
 * Holds one set of tolerances for a single hole type in a plan. Every limit is a nullable decimal,
 * so any one of them can be left unset. Weight has both absolute and percentage limits, kept in
 * separate pairs.
 */
namespace Cosmos.Holes.Contracts.Events
{
    public class PlanTolerances
    {
        public string HoleType { get; set; }

        public decimal? Backfill { get; set; }

        /// <summary>
        /// Refers to a product by id, not by name.
        /// </summary>
        public System.Guid? BackfillProductId { get; set; }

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
