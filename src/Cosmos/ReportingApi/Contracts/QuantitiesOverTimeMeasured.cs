/*
 * Extends QuantitiesOverTime with the plan, user, ring, diameter and hole count of measured work.
 */
namespace Cosmos.ReportingApi.Contracts;
public class QuantitiesOverTimeMeasured : QuantitiesOverTime
{
    public string? PlanName { get; set; }
    public string? UserName { get; set; }
    public string? Ring { get; set; }
    public decimal? Diameter { get; set; }
    public int Holes { get; set; }
}
