namespace Galmevo.SPCommon
{
    /// <summary>
    /// The unit of a vibration monitor's seed waveform, or VectorSum where no seed is used.
    /// </summary>
    public enum MonitorSeedType
    {
        VectorSum,
        SeedInG,
        SeedInVelocity,
        SeedInDisplacement
    }
}
