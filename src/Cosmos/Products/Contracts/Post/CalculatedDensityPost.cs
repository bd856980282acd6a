/*
 * Calculated density figures for a bulk product: target cup, maximum and loaded density, yield
 * stress, and a list of densities per diameter range.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Post
{
    public class CalculatedDensityPost
    {
        public decimal TargetCupDensity { get; set; }
        public decimal MaxDensity { get; set; }
        public decimal LoadedDensity { get; set; }
        public decimal YieldStress { get; set; }
        public List<CriticalDensityPost> CriticalDensities { get; set; }
    }
}
