/*
 * Pairs per-plan fragmentation rows with one aggregation across all of them.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;
public class PlanFragmentationDashboard
{
    public List<PlanFragmentationDto>? Plans { get; set; }

    public PlanAggregationDto? Aggregation { get; set; }
}
