/*
 * Records one reprocessing request: its numeric ID, site, materialization type, optional start
 * date and requester.
 */
namespace Cosmos.ReportingApi.Contracts;

public class ReprocessMaterializationRequest
{
    public long Id { get; set; }

    public Guid SiteId { get; set; }

    public MaterializationType Materialization { get; set; }

    public DateTime? FromDate { get; set; }

    public string? RequestedBy { get; set; }
}
