/*
 * Requests fragmentation samples within a bounding box and date range, with a chosen precision and
 * curve fit.
 */
namespace Cosmos.ReportingApi.Contracts.Post;

public class FragmentationSampleRequest
{
    public BoundingBox? BoundingBox { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public PrecisionType Precision { get; set; }
    public FitType Fit { get; set; }
}
