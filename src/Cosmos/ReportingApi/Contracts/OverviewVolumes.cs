/*
 * Holds total design and best available viable volumes, and two int counts split by whether the
 * best available value is actual.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class OverviewVolumes
    {
        public decimal DesignVolume { get; set; }
        public decimal BestAvailableViableVolume { get; set; }
        public int BestAvailableViableIsActual { get; set; }
        public int BestAvailableViableIsNotActual { get; set; }
    }
}
