/*
 * Describes a box by its north-east and south-west corner coordinates.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class BoundingBox
    {
        public GlobalCoordinate NorthEast { get; set; }
        public GlobalCoordinate SouthWest { get; set; }
    }
}
