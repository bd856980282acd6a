/*
 * Describes one product in the overview: name, type and two relative strength integers, then
 * design, adjusted design and actual weights, each paired with an item count, and a colour string.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class OverviewProduct
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public int RelativeBulkStrength { get; set; }
        public int RelativeWeightStrength { get; set; }
        public decimal DesignWeight { get; set; }
        public int DesignItemCount { get; set; }
        public decimal AdjustedDesignWeight { get; set; }
        public int AdjustedDesignItemCount { get; set; }
        public decimal ActualWeight { get; set; }
        public int ActualItemCount { get; set; }
        public string Color { get; set; }
    }
}
