/*
 * Defines one size threshold entry: its kind with optional greater-than and less-than sizes, four
 * bands, and an optional default flag.
 */
namespace Cosmos.ReportingApi.Contracts.Post;
public class FragmentationSizeConfigurationPost
{
    /// <summary>
    /// Starts as Gt rather than the enum default, though both are value 0.
    /// </summary>
    public FragmentationConfigType Type { get; set; } = FragmentationConfigType.Gt;
    public decimal? GreaterThan { get; set; }
    public decimal? LessThan { get; set; }
    public decimal Minimum { get; set; }
    public decimal Low { get; set; }
    public decimal High { get; set; }
    public decimal Maximum { get; set; }
    public bool? IsDefault { get; set; }
}
