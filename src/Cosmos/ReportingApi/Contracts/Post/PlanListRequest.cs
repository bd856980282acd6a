/*
 * Filters and pages the plan list. It combines name or group search, date and elevation ranges,
 * tags, fired state, sort order, limit and offset. The nullable filters start with set defaults.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class PlanListRequest
{
    public string? Name { get; set; }
    public DateTime? MinDate { get; set; }
    public DateTime? MaxDate { get; set; }
    public int Limit { get; set; }
    /// <summary>
    /// Defaults to filtering on creation date; the Contracts prefix separates the enum type from
    /// this property of the same name.
    /// </summary>
    public DateFilterType? DateFilterType { get; set; } = Contracts.DateFilterType.Created;
    /// <summary>
    /// Paging starts at the first row unless a caller sets an offset.
    /// </summary>
    public int? Offset { get; set; } = 0;
    public decimal? MinElevation { get; set; }
    public decimal? MaxElevation { get; set; }
    public ElevationFilterType? ElevationFilterType { get; set; } = Contracts.ElevationFilterType.Collar;
    /// <summary>
    /// Newest-first sorting is the default; the property name is lowercase, unlike its siblings.
    /// </summary>
    public OrderByType? orderByType { get; set; } = OrderByType.Desc;
    public List<string>? Tags { get; set; }
    public bool? Fired { get; set; }
    /// <summary>
    /// Name searches match plan names unless PlanGroup is chosen.
    /// </summary>
    public SearchByFilterType? SearchBy { get; set; } = SearchByFilterType.PlanName;
}
