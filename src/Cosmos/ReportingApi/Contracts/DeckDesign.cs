/*
 * Describes one designed deck. Density, ItemCount, Horizon and Length are non-nullable and default
 * to zero, while Weight may be null.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class DeckDesign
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
