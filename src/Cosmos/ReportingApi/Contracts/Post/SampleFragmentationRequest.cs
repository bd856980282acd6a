/*
 * Selects fragmentation samples by plans, bounding box, assignment and precision.
 */
using System.Diagnostics.CodeAnalysis;

namespace Cosmos.ReportingApi.Contracts.Post;

public class SampleFragmentationRequest
{
    /// <summary>
    /// Kept for older callers and marked Obsolete; it starts true, and PrecisionType replaces it.
    /// </summary>
    [SuppressMessage("Design", "CA1044:Properties should not be write only", Justification = "Reviewed.")]
    [Obsolete("Use PrecisionType instead.")]
    public bool GeoReferenced { get; set; } = true;
    public List<Guid>? Plans { get; set; }
    public BoundingBox? BoundingBox { get; set; }
    public bool Assigned { get; set; }
    /// <summary>
    /// Left unset, this is Georeferenced, the enum's value 0.
    /// </summary>
    public PrecisionTypeRequest PrecisionType { get; set; }
}
