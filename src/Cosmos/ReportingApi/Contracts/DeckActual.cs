/*
 * Reports one deck's actual figures. Unlike the design deck types, density, weight, count, horizon
 * and length are all nullable here, so any of them may be absent.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class DeckActual
    {
        public int Number { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public decimal? Density { get; set; }
        public decimal? Weight { get; set; }
        public int? ItemCount { get; set; }
        public decimal? Horizon { get; set; }
        public decimal? InferredHorizon { get; set; }
        public decimal? Length { get; set; }
        public decimal? InferredLength { get; set; }
        public bool IsBackfill { get; set; }
    }
}
