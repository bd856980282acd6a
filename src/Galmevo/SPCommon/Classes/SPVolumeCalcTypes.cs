namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// Values of the volume calculation settings kept as numbers in the user settings.
    /// </summary>
    public static class SPVolumeCalcTypes
    {
        /// <summary>
        /// How stab holes (holes much shorter than their neighbours) are found
        /// (SPUserSettings.VolumesStabHolesMode; the default 0 is by average length).
        /// </summary>
        public static class StabType
        {
            public const int AverageLength = 0;
            public const int LocalSlope = 1;
        }
    }
}
