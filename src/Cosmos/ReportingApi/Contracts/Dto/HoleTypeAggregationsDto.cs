/*
 * Wraps the list of per-hole-type aggregations; the list may be null.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class HoleTypeAggregationsDto
{
    public List<HoleTypeSampleCountAggregationDto>? HoleTypes { get; set; }
}
