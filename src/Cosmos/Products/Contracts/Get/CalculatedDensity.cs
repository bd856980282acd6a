/*
 * Density figures for Bulk; each CriticalDensity pairs a diameter range with a density, and the
 * list is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class CalculatedDensity
    {
        public decimal TargetCupDensity { get; set; }
        public decimal MaxDensity { get; set; }
        public decimal YieldStress { get; set; }
        public List<CriticalDensity> CriticalDensities { get; set; }
        public decimal LoadedDensity { get; set; }
    }
}
