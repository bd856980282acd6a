/*
 * Holds adjusted drill geometry; all four numbers are non-nullable and read as 0 when unset.
 */
namespace Cosmos.Holes.Contracts.Get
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
