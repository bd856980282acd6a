/*
 * Fitted curve contract that converts percent passing to size and size to percent passing.
 */
namespace Galmevo.Fragmentation.Fitting.Common
{
    public interface IFit
    {
        Size CalculatePassingSize(Percent percent);
        Percent CalculatePercentPassing(Size size);
    }
}
