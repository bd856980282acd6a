/*
 * Has the same shape as DeckDesign. Only Weight is nullable, so every other numeric field reads as
 * zero when it is not set.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class DeckAdjustedDesign
    {
        public int Number { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public decimal Density { get; set; }
        public decimal? Weight { get; set; }
        public int ItemCount { get; set; }
        public decimal Horizon { get; set; }
        public decimal Length { get; set; }
        public bool IsBackfill { get; set; }
        public bool IsVariable { get; set; }
    }
}
