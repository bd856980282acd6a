/*
 * Wraps the list of per-material-type aggregations; the list may be null.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class MaterialTypeAggregationsDto
{
    public List<MaterialTypeSampleCountAggregationDto>? MaterialTypes { get; set; }
}
