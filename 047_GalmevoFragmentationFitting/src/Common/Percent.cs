namespace Galmevo.Fragmentation.Fitting.Common
{
    /// <summary>
    /// No constructor sets Value, so every instance holds zero.
    /// </summary>
    public readonly struct Percent
    {
        public double Value { get; }
    }
}
