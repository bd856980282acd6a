/*
 * Describes one hole's weights and lengths for a weight dashboard, together with the tolerances it
 * is judged against. Weights and lengths are nullable decimals, so a missing value stays apart
 * from zero.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleWeight
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Ring { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public decimal? DesignWeight { get; set; }
        public decimal? AdjustedDesignWeight { get; set; }
        public decimal? ActualWeight { get; set; }
        public string Comment { get; set; }
        public bool IsWet { get; set; } 
        public decimal? FinalLength { get; set; }
        public decimal? DesignLength { get; set; }
        public decimal? FinalLengthDeviation { get; set; }

        /// <summary>
        /// The four tolerances are non-nullable, so unset ones read as 0. Absolute and percentage
        /// forms are kept side by side, and nothing here chooses between them.
        /// </summary>
        public decimal UnderweightTolerance { get; set; }
        public decimal OverweightTolerance { get; set; }
        public decimal UnderweightPercentageTolerance { get; set; }
        public decimal OverweightPercentageTolerance { get; set; }
    }
}
