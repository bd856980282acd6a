/*
 * Bundles per-plan hole fragmentation results with an overall aggregation and separate breakdowns
 * by hole type and by material type. Each of the four parts is nullable, so a consumer must handle
 * any of them being absent.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;
public class HoleFragmentationDashboard
{
    public List<HoleFragmentationDto>? Plans { get; set; }

    public HoleAggregationDto? Aggregation { get; set; }

    public HoleTypeAggregationsDto? HoleTypeAggregations { get; set; }

    public MaterialTypeAggregationsDto? MaterialTypeAggregations { get; set; }
}
