/*
 * Has the same percent and four thresholds as FragmentationPercentConfigurationPost, but no
 * IsDefault flag.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class FragmentationPercentConfigurationRequest
{
    public decimal Percent { get; set; }
    public decimal Minimum { get; set; }
    public decimal Low { get; set; }
    public decimal High { get; set; }
    public decimal Maximum { get; set; }
}
