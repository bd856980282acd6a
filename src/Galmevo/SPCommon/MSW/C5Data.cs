namespace Galmevo.SPCommon.MSW
{
    /// <summary>
    /// Output formats of the timing link list written for the vibration programs
    /// (IMSWVibrationProvider.WriteMSWTimingLinkedList aFormat).
    /// </summary>
    public static class C5Data
    {
        /// <summary>Peak particle velocity: the plain node lines, without direction cosines.</summary>
        public const int eVibUnits_PPV = 0;
    }
}
