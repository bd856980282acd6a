/*
 * A decimal density tied to a diameter range given by MinDiameter and MaxDiameter.
 */
namespace Cosmos.Products.Contracts.Events
{
    public class CriticalDensity
    {
        public decimal MinDiameter { get; set; }
        public decimal MaxDiameter { get; set; }
        public decimal Density { get; set; }
    }
}
