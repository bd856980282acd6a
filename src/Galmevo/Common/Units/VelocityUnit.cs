namespace Galmevo.Common.Units
{
    /// <summary>
    /// MillimetersPerMicrosecond equals KilometersPerSecond numerically, since one millimeter per
    /// microsecond is one kilometer per second; both are kept as distinct members.
    /// </summary>
    public enum VelocityUnit
    {
        /// <summary>
        /// Meters per second.
        /// </summary>
        MetersPerSecond,
        /// <summary>
        /// Kilometers per second.
        /// </summary>
        KilometersPerSecond,
        /// <summary>
        /// Millimeter per microsecond.  Or kilometer per second.
        /// </summary>
        MillimetersPerMicrosecond,
        /// <summary>
        /// Feet per second.
        /// </summary>
        FeetPerSecond
    }
}
