/*
 * Reports a plan's volume status, design and best available viable totals, the actual flag and an
 * optional modified date. Per-hole HoleVolume rows go in a list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanVolume
    {
        public PlanVolumeStatus Status { get; set; }
        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
        public bool BestAvailableViableIsActual { get; set; }
        public DateTime? DateModified { get; set; }
        public List<HoleVolume> Holes { get; set; } = new List<HoleVolume>();
    }
}
