/*
 * Holds measured quantity rows; the list starts empty rather than null.
 */
namespace Cosmos.ReportingApi.Contracts;

public class QuantitiesOverTimeMeasuredDashboard
{
    public List<QuantitiesOverTimeMeasured> Quantities { get; set; } = [];
}
