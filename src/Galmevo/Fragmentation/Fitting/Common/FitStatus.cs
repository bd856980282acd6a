/*
 * Names the two outcomes of a fit: success or failure to converge.
 */
namespace Galmevo.Fragmentation.Fitting.Common
{
    public enum FitStatus
    {
        Success=0,
        FailedToConverge=1
    }
}
