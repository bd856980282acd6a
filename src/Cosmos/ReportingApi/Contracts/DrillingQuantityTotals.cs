/*
 * Holds lengths for the design, adjusted-design, drilled, first-measured and measured stages as
 * non-nullable decimals that default to zero. The hole count is an int beside the decimal rate.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class DrillingQuantityTotals
    {
        public decimal LengthDesigned { get; set; }
        public decimal LengthAdjustedDesign { get; set; }
        public decimal LengthDrilled { get; set; }
        public decimal LengthFirstMeasured { get; set; }
        public decimal LengthMeasured { get; set; }
        public int HolesDrillActualAveragePenetrationRate { get; set; }
        public decimal DrillActualAveragePenetrationRate { get; set; }
    }
}
