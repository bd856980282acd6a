/*
 * Summarises one hole type: how many holes and samples fall under it, and their combined
 * fragmentation aggregation.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class HoleTypeSampleCountAggregationDto
{
    public string? HoleType { get; set; }

    public int HoleCount { get; set; }

    public int SampleCount { get; set; }

    public HoleAggregationDto? Aggregation { get; set; }
}
