/*
 * Density figures with the same members as the Get-side CalculatedDensity; CriticalDensities has
 * no initializer, so it stays null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Events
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
