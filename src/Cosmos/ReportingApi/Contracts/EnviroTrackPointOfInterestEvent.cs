/*
 * Names one point of interest with two optional readings, MaxAOP and Vppv.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class EnviroTrackPointOfInterestEvent
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public decimal? MaxAOP { get; set; }
        public decimal? Vppv { get; set; }
    }
}
