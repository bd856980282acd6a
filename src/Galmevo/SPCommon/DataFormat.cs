namespace Galmevo.SPCommon
{
    /// <summary>
    /// Record formats of the logger detonator tables (the format numbers the logger and its
    /// lead-in read and write).
    /// </summary>
    public enum DataFormat
    {
        /// <summary>Log file (MC3) format: 64 byte records with detonator id, hole name and timestamp.</summary>
        IKONII = 2,
        /// <summary>Format-3 serial protocol: short records with flag and detonator index.</summary>
        IKONTime = 3
    }
}
