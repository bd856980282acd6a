/*
 * Row of ten decimals for Cpex. Compared with IdexEntry it adds Diameter and DCritical, and the
 * other eight names match.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class CpexEntry
    {
        public decimal Diameter { get; set; }
        public decimal RockDensity { get; set; }
        public decimal YM { get; set; }
        public decimal VOD { get; set; }
        public decimal PCJ { get; set; }
        public decimal PEQ { get; set; }
        public decimal ESH { get; set; }
        public decimal EST { get; set; }
        public decimal EG { get; set; }
        public decimal DCritical { get; set; }
    }
}
