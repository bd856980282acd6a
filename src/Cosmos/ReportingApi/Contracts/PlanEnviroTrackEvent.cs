/*
 * Joins a plan's identity and dates with one point of interest's recorded event: device, time,
 * VPPV, peaks on three axes, MaxAOP and dominant frequencies for X, Y, Z and A.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanEnviroTrackEvent
    {
        public Guid PlanId { get; set; }
        public string PlanName { get; set; }
        public DateTime PlanDateCreated { get; set; }
        public DateTime? PlanDateFired { get; set; }

        /// <summary>
        /// Every event field below is nullable, so a row can hold plan data alone, with no event
        /// attached.
        /// </summary>
        public Guid? PointOfInterestId { get; set; }
        public string PointOfInterestName { get; set; }
        public string DeviceName { get; set; }
        public DateTime? EventTime { get; set; }

        public decimal? VPPV { get; set; }
        public decimal? PeakX { get; set; }
        public decimal? PeakY { get; set; }
        public decimal? PeakZ { get; set; }
        public decimal? MaxAOP { get; set; }

        public decimal? DomFreqX { get; set; }
        public decimal? DomFreqY { get; set; }
        public decimal? DomFreqZ { get; set; }
        public decimal? DomFreqA { get; set; }
    }
}
