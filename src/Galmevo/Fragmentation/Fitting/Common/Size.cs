/*
 * Immutable wrapper that gives a size value its own type, with no range check.
 */
namespace Galmevo.Fragmentation.Fitting.Common
{
    public readonly struct Size
    {
        public double Value { get; }
        public Size(double value)
            => Value = value;
        
    }
}
