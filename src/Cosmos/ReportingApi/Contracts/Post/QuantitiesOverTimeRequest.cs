/*
 * Requests quantities over a date range, optionally narrowed by tags and a name filter.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class QuantitiesOverTimeRequest
{
    public DateTime MinDate { get; set; }
    public DateTime MaxDate { get; set; }
    public List<string>? Tags { get; set; }
    public string? NameFilter { get; set; }
}
