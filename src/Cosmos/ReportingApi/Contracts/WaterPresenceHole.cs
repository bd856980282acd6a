/*
 * Describes water in one hole: wet flags, the amount of water, the length of wet sides, and a wet
 * tolerance. It also carries an optional water-after-deck count and a comment.
 */
namespace Cosmos.ReportingApi.Contracts;

public class WaterPresenceHole
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public string? HoleType { get; set; }
    public bool IsWet { get; set; }
    public bool HasWetSides { get; set; }
    public double AmountOfWater { get; set; }
    public double LengthOfWetSides { get; set; }
    public double WetTolerance { get; set; }
    /// <summary>
    /// This is the only nullable number here, so it can be absent while the double fields default
    /// to 0.
    /// </summary>
    public int? WaterAfterDeck { get; set; }
    public string? Comment { get; set; }
}
