/*
 * Summarises one site's year: plan and hole counts, plus nullable actual bulk and packaged weights
 * and best available viable volume.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class POCSummary
    {
        public Guid SiteId { get; set; }
        public int Year { get; set; }
        public int Plans { get; set; }
        public int Holes { get; set; }
        public decimal? ActualBulkWeight { get; set; }
        public decimal? ActualPackagedWeight { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
    }
}
