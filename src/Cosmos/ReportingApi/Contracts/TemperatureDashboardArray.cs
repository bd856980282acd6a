/*
 * Wraps several plans' temperature dashboards in one list.
 */
namespace Cosmos.ReportingApi.Contracts;

public class TemperatureDashboardArray
{
    public List<TemperatureDashboard>? Dashboards { get; set; }
}
