/*
 * A density with a minimum and maximum diameter, listed in CalculatedDensityPost.
 */
namespace Cosmos.Products.Contracts.Post
{
    public class CriticalDensityPost
    {
        public decimal MinDiameter { get; set; }
        public decimal MaxDiameter { get; set; }
        public decimal Density { get; set; }
    }
}
