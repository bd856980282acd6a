/*
 * Lists the temperature readings of holes in one plan.
 */
namespace Cosmos.ReportingApi.Contracts;

public class TemperatureDashboard
{
    public Guid PlanId { get; set; }
    public List<TemperatureHole>? Holes { get; set; }
}
