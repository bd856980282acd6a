/*
 * Gives one plan's fragmentation summary: its creation date, area, sample count, fitted curves and
 * top size.
 */
namespace Cosmos.ReportingApi.Contracts.Dto;

public class PlanFragmentationDto
{
    public Guid PlanId { get; set; }

    public DateTime DateCreated { get; set; }

    /// <summary>
    /// Nullable because a plan need not have an end-of-excavation date set.
    /// </summary>
    public DateTime? EndOfExcavationDate { get; set; }

    public double Area { get; set; }

    public int SampleCount { get; set; }

    public RosinRammler? RosinRammler { get; set; }

    public Swebrec? Swebrec { get; set; }

    public double? TopSize { get; set; }
}
