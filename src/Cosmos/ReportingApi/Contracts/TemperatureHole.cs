/*
 * Gives one hole's temperature reading with its name, types, comment and wet flag.
 */
namespace Cosmos.ReportingApi.Contracts;

public class TemperatureHole
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? HoleType { get; set; }
    public string? MaterialType { get; set; }
    /// <summary>
    /// Nullable so that a hole with no reading is told apart from one at zero degrees.
    /// </summary>
    public decimal? Temperature { get; set; }
    public string? Comment { get; set; }
    public bool IsWet { get; set; }
}
