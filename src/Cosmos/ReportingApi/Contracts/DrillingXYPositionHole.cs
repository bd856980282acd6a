/*
 * Pairs design and actual local X, Y and Z for one hole with an XY tolerance. Every coordinate is
 * nullable, so a comparison needs both the design and actual values present.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingXYPositionHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public bool IsWet { get; set; }
        /// <summary>
        /// These are plain booleans that default to false when not set.
        /// </summary>
        public bool NotDrilled { get; set; }
        public bool Abandoned { get; set; }
        public decimal? DesignXLocal { get; set; }
        public decimal? DesignYLocal { get; set; }
        public decimal? DesignZLocal { get; set; }
        public decimal? ActualXLocal { get; set; }
        public decimal? ActualYLocal { get; set; }
        public decimal? ActualZLocal { get; set; }
        public decimal? CollarPositionXYAbsoluteTolerance { get; set; }
        public string Comment { get; set; }
    }
}
