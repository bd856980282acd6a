/*
 * Lists water presence details for the holes of one plan.
 */
namespace Cosmos.ReportingApi.Contracts;

public class WaterPresenceDashboard
{
    public Guid PlanId { get; set; }
    public List<WaterPresenceHole>? Holes { get; set; }
}
