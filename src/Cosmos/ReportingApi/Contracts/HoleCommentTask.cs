/*
 * Names the task a hole comment relates to, pinned to 0 through 4.
 */
namespace Cosmos.ReportingApi.Contracts;
public enum HoleCommentTask
{
    Unknown = 0,
    Design = 1,
    Drill = 2,
    Measure = 3,
    Load = 4,
}
