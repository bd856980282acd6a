/*
 * Gives one hole's state within a plan: name, type, material, current HoleStatus, wetness flags,
 * comments, and the hole it redrills. RedrillOfHole is a string rather than an ID, and is null
 * when not set.
 */
namespace Cosmos.ReportingApi.Contracts;

public class StatusHole
{
    public Guid Id { get; set; }
    public string? Name { get; set; }
    public Guid PlanId { get; set; }
    public string? HoleType { get; set; }
    public string? MaterialType { get; set; }
    public HoleStatus Status { get; set; }
    public bool IsWet { get; set; }
    public bool HasWetSides { get; set; }
    public string? RedrillOfHole { get; set; }
    public string? Comments { get; set; }
}
