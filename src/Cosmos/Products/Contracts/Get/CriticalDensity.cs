/*
 * Density value attached to a diameter range from MinDiameter to MaxDiameter.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class CriticalDensity
    {
        public decimal MinDiameter { get; set; }
        public decimal MaxDiameter { get; set; }
        public decimal Density { get; set; }
    }
}
