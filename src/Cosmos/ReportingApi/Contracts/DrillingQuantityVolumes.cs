/*
 * Holds two optional volumes plus an optional flag; all three may be null.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingQuantityVolumes
    {
        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
        public bool? BestAvailableViableIsActual { get; set; }
    }
}
