/*
 * One Idex row: rock density and the same decimal values as a Cpex entry, but without Diameter or
 * DCritical.
 */
namespace Cosmos.Products.Contracts.Post
{
    public class IdexEntryPost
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
