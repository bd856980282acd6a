/*
 * Holds combined fragmentation results for holes: size bins plus fitted Rosin-Rammler and Swebrec
 * parameters, each optional.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class HoleAggregationDto
{
    public List<Bin>? Bins { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    public Swebrec? Swebrec { get; set; }
}
