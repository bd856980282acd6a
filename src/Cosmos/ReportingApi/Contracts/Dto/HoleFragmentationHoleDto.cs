/*
 * Describes the fragmentation of a single hole: its identity, type and material, the sampled area,
 * and how many samples it has. It also carries the fitted Rosin-Rammler and Swebrec curves, a top
 * size, a comment and a wet flag.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;
public class HoleFragmentationHoleDto
{
    public Guid Id { get; set; }

    public string? Name { get; set; }

    public string? HoleType { get; set; }

    public string? MaterialType { get; set; }

    public DateTime DateCreated { get; set; }

    public double Area { get; set; }

    public int SampleCount { get; set; }

    public double SampleDensity { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    public Swebrec? Swebrec { get; set; }

    /// <summary>
    /// Nullable, unlike Area and SampleDensity, so a missing top size is not read as zero.
    /// </summary>
    public double? TopSize { get; set; }

    public string? Comment { get; set; }

    public bool IsWet { get; set; }
}
