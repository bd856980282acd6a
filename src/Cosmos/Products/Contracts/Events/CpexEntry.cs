/*
 * One Cpex row of ten decimals: the same eight as IdexEntry plus Diameter and DCritical, each zero
 * unless set.
 */
namespace Cosmos.Products.Contracts.Events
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
