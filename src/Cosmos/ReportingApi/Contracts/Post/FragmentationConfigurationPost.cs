/*
 * Holds fragmentation thresholds as two lists, by passing percent and by passing size; both start
 * empty rather than null.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class FragmentationConfigurationPost
{
    public List<FragmentationPercentConfigurationPost> PassingPercents { get; set; } = [];
    public List<FragmentationSizeConfigurationPost> PassingSizes { get; set; } = [];
}
