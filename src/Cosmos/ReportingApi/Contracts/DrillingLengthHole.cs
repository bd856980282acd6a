/*
 * Pairs a hole's design, adjusted-design and actual lengths with underdrill and overdrill
 * tolerances. The lengths are nullable, while the tolerances are not and default to zero.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingLengthHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Ring { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public bool IsWet { get; set; }
        public decimal? DesignLength { get; set; }
        /// <summary>
        /// Marked obsolete, so code that still reads or writes it gets a compiler warning. It is
        /// still an ordinary property for serialization, and the attribute names
        /// AdjustedDesignLength as the one to use.
        /// </summary>
        [Obsolete("This property has been deprecated. Use AdjustedDesignLength for future references")]
        public decimal? DrillAdjustedDesignLength { get; set; }
        public decimal? AdjustedDesignLength { get; set; }
        public decimal? DrillActualLength { get; set; }
        public decimal? ActualLength { get; set; }
        public decimal? ActualFirstLength { get; set; }
        public decimal? LengthAfterBackfill { get; set; }
        public decimal UnderdrillTolerance { get; set; }
        public decimal OverdrillTolerance { get; set; }
        public string Comment { get; set; }
        public bool? ActualBreakthrough { get; set; }
    }
}
