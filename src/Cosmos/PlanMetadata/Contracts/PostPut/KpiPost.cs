/*
 * Request body carrying only the decimal value to record for a KPI.
 */
namespace Cosmos.PlanMetadata.Contracts.PostPut
{
    public class KpiPost
    {
        public decimal Value { get; set; }
    }
}
