/*
 * Wraps several plans' water presence dashboards in one list.
 */
namespace Cosmos.ReportingApi.Contracts;

public class WaterPresenceDashboardArray
{
    public List<WaterPresenceDashboard>? Dashboards { get; set; }
}
