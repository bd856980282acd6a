/*
 * Has the same fields as FragmentationSizeConfigurationPost without the IsDefault flag; Type also
 * starts as Gt.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class FragmentationSizeConfigurationRequest
{
    public FragmentationConfigType Type { get; set; } = FragmentationConfigType.Gt;
    public decimal? GreaterThan { get; set; }
    public decimal? LessThan { get; set; }
    public decimal Minimum { get; set; }
    public decimal Low { get; set; }
    public decimal High { get; set; }
    public decimal Maximum { get; set; }
}
