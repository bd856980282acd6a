/*
 * Holds the combined sample-level fragmentation: size bins plus fitted Rosin-Rammler and Swebrec
 * parameters.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class SampleAggregationDto
{
    public List<Bin>? Bins { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    public Swebrec? Swebrec { get; set; }
}
