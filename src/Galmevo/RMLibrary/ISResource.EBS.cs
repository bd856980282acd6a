namespace Galmevo.RMLibrary
{
    public partial class ISResource
    {
        /// <summary>
        /// Per-detonator flag codes of an uploaded EBS logger record (the FLAG_ values of BaseHole).
        /// </summary>
        public enum EBSFlags : uint
        {
            DBLK = 16,      // blocked hole
            DMISSING = 18,  // detonator missing
            DNOLOG = 19,    // detonator not logged
            DRAN = 20,      // detonator deleted
            DWALK = 21,     // detonator not logged in its hole
            DNOTDRLD = 48   // hole not drilled
        }

        /// <summary>
        /// Logging exception bits a hole gets when the upload is compared with the design; the
        /// same bits as CommonDesign's LoggingExceptionType.
        /// </summary>
        public enum EBSLogCompare : byte
        {
            LC_ADDED_EXTRAHOLE = 1,
            LC_EXTRA_DET = 2,
            LC_MISSING_DET = 4,
            LC_BLOCKED_DET = 8,
            LC_NOT_DRILLED_DET = 0x10,
            LC_NO_LOG_DET = 0x20,
            LC_DELETED_DET = 0x40
        }

        /// <summary>
        /// Record format of an uploaded detonator, and the detonator/hole ID that means none.
        /// </summary>
        public enum EBSFormat : uint
        {
            EBS_NULL_ID = 0,
            EFMT_EXTRA = 1
        }
    }
}
