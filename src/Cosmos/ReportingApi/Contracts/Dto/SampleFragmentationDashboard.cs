/*
 * Pairs individual sample fragmentation rows with one aggregation across them.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;
public class SampleFragmentationDashboard
{
    public List<SampleFragmentationDto>? Samples { get; set; }

    public SampleAggregationDto? Aggregation { get; set; }
}
