/*
 * Totals bulk and packaged weights at three stages, design, adjusted design and actual. All six
 * are non-nullable decimals that default to 0.
 */
namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingQuantityTotals
    {
        public decimal DesignBulkWeight { get; set; }
        public decimal AdjustedDesignBulkWeight { get; set; }
        public decimal ActualBulkWeight { get; set; }
        public decimal DesignPackagedWeight { get; set; }
        public decimal AdjustedDesignPackagedWeight { get; set; }
        public decimal ActualPackagedWeight { get; set; }
    }
}
