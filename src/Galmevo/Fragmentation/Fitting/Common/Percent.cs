/*
 * Wraps a double in an immutable value type; default instances hold zero.
 */
namespace Galmevo.Fragmentation.Fitting.Common
{
    public readonly struct Percent
    {
        public double Value { get; }

        /// <summary>
        /// Stores any double unchecked, including negatives, NaN or values above 100.
        /// </summary>
        public Percent(double value)
            => Value = value;
    }
}
