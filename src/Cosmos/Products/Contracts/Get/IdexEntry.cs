/*
 * Row of eight decimals for Idex, using the same names as CpexEntry without Diameter and
 * DCritical.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class IdexEntry
    {
        public decimal RockDensity { get; set; }
        public decimal YM { get; set; }
        public decimal VOD { get; set; }
        public decimal PCJ { get; set; }
        public decimal PEQ { get; set; }
        public decimal ESH { get; set; }
        public decimal EST { get; set; }
        public decimal EG { get; set; }
    }
}
