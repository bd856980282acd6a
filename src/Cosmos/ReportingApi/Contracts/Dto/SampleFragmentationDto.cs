/*
 * Describes one fragmentation sample as returned to clients: its identity, its optional plan,
 * installation name, creation date, fitted curves and top size. It also gives location, both as a
 * GlobalCoordinate and as separate easting, northing and elevation values, with a Georeferenced
 * flag.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class SampleFragmentationDto
{
    public Guid Id { get; set; }

    /// <summary>
    /// Nullable because a sample may not be tied to any plan.
    /// </summary>
    public Guid? PlanId { get; set; }

    public string? PlanName { get; set; }

    public string? InstallationName { get; set; }

    public DateTime DateCreated { get; set; }

    public double? TopSize { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    public Swebrec? Swebrec { get; set; }

    public GlobalCoordinate? Coordinates { get; set; }

    public bool Georeferenced { get; set; }

    /// <summary>
    /// Projected position values are nullable, unlike in SampleFragmentation, so a missing value
    /// can be returned as absent.
    /// </summary>
    public double? Easting { get; set; }

    public double? Northing { get; set; }

    public double? Elevation { get; set; }
}
