/*
 * Sets four threshold bands, Minimum, Low, High and Maximum, for one passing percent, and can mark
 * the entry as default.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class FragmentationPercentConfigurationPost
{
    public decimal Percent { get; set; }
    public decimal Minimum { get; set; }
    public decimal Low { get; set; }
    public decimal High { get; set; }
    public decimal Maximum { get; set; }
    public bool? IsDefault { get; set; }
}
