/*
 * Holds the adjusted drilling design of a hole; unlike HoleDrillActual, every geometry value here
 * is required.
 */
using Position = Cosmos.Holes.Contracts.Get.Position;
namespace Cosmos.Holes.Contracts.Events
{
    public class HoleDrillAdjustedDesign
    {
        public Position Collar { get; set; }
        public decimal Diameter { get; set; }
        public decimal Length { get; set; }
        public decimal Angle { get; set; }
        public decimal Bearing { get; set; }
    }
}
