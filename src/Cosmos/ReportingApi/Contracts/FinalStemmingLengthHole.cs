/*
 * Holds design, adjusted-design, actual and available stemming lengths for one hole, all nullable,
 * together with tolerances that are not nullable.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class FinalStemmingLengthHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public string Material { get; set; }
        public decimal? DesignStemmingLength { get; set; }
        public decimal? AdjustedDesignStemmingLength { get; set; }
        public decimal? ActualStemmingLength { get; set; }
        public decimal? AvailableStemmingLength { get; set; }
        /// <summary>
        /// A single Tolerance sits beside separate understemmed and overstemmed tolerances; all
        /// three default to zero.
        /// </summary>
        public decimal Tolerance { get; set; }
        public string Comment { get; set; }
        public bool IsWet { get; set; }
        public bool IsStemmed { get; set; }
        public decimal UnderstemmedTolerance { get; set; }
        public decimal OverstemmedTolerance { get; set; }
    }
}
