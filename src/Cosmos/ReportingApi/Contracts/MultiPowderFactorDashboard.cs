/*
 * Combines several PowderFactorDashboard entries with aggregate weights, volumes and powder
 * factors. Every aggregate is nullable, so a missing total stays apart from zero, and Dashboards
 * starts null. Nothing in the type works out the aggregates from the entries.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class MultiPowderFactorDashboard
    {
        public decimal? DesignWeight { get; set; }
        public decimal? AdjustedDesignWeight { get; set; }
        public decimal? ActualWeight { get; set; }
        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
        public decimal? DesignPowderFactor { get; set; }
        public decimal? AdjustedDesignPowderFactor { get; set; }
        public decimal? ActualPowderFactor { get; set; }
        public bool IsActual { get; set; }

        public List<PowderFactorDashboard> Dashboards { get; set; }
    }
}
