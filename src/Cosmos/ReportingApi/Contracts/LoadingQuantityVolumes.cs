/*
 * Holds nullable design and best available viable volumes. Its actual flag is nullable too, unlike
 * the one in HoleVolume.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingQuantityVolumes
    {
        public decimal? DesignVolume { get; set; }
        public decimal? BestAvailableViableVolume { get; set; }
        public bool? BestAvailableViableIsActual { get; set; }
    }
}
