/*
 * Groups the per-hole fragmentation results that belong to one plan, keyed by PlanId.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class HoleFragmentationDto
{
    public Guid PlanId { get; set; }

    public List<HoleFragmentationHoleDto>? Holes { get; set; }
}
