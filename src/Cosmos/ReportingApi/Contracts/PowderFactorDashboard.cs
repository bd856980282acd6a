/*
 * Reports one plan's powder factor figures: nullable design, adjusted and actual weights, design
 * and best available volumes, three powder factors and an IsActual flag, with per-hole
 * PowderFactorHole rows. The factors are stored as given and are not worked out from weight and
 * volume here, so whoever fills the object must keep them in step.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PowderFactorDashboard
    {
        public Guid PlanId { get; set; }
        public string PlanName { get; set; }
        public PlanVolumeStatus Status { get; set; }

        public decimal? DesignWeight { get; set; }
        public decimal? AdjustedDesignWeight { get; set; }
        public decimal? ActualWeight { get; set; }

        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }

        public decimal? DesignPowderFactor { get; set; }
        public decimal? AdjustedDesignPowderFactor { get; set; }
        public decimal? ActualPowderFactor { get; set; }

        public bool IsActual { get; set; }

        public List<PowderFactorHole> Holes { get; set; } = new List<PowderFactorHole>();
    }
}
