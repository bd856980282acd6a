/*
 * Stores one fragmentation sample with its plan, hole and installation links, dates, area,
 * position, bins and fitted curves. It also has a deletion flag.
 */
namespace Cosmos.ReportingApi.Contracts;

public class SampleFragmentation
{
    public Guid FragmentationId { get; set; }
    /// <summary>
    /// The plan and hole links are nullable, but InstallationId is not, so each sample names an
    /// installation.
    /// </summary>
    public Guid? PlanId { get; set; }
    public string? PlanName { get; set; }
    public Guid? HoleId { get; set; }
    public Guid InstallationId { get; set; }
    public string? InstallationName { get; set; }
    public string? InstallationType { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }
    public double Area { get; set; }
    public bool IsGeoreferenced { get; set; }
    /// <summary>
    /// The position here uses plain doubles, so a missing value reads as 0 rather than null.
    /// </summary>
    public double Easting { get; set; }
    public double Northing { get; set; }
    public double Elevation { get; set; }
    public GlobalCoordinate? Coordinates { get; set; }
    public List<Bin>? Bins { get; set; }

    public Swebrec? Swebrec { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    /// <summary>
    /// Records deletion as a flag on the row rather than removing the sample.
    /// </summary>
    public bool IsDeleted { get; set; }
}
