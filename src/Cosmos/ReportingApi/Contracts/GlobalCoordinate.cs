/*
 * Holds a latitude and longitude pair as doubles.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class GlobalCoordinate
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}
