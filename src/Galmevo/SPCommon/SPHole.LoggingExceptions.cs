using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    public partial class SPHole
    {
        // Zero-length tolerance for template loading, as the other template callers use.
        private const double POINT_TOLERANCE = 0.001;

        /// <summary>
        /// The LoggingException bits of a hole (those of LoggingExceptionType) as int values, for
        /// testing against BaseNode.LoggingException.
        /// </summary>
        private static class EBSLoggingException
        {
            public const int NoLoggingException = 0;
            public const int ExtraHole = (int)LoggingExceptionType.ExtraHole;
            public const int ExtraDetonator = (int)LoggingExceptionType.ExtraDet;
            public const int MissingDetonator = (int)LoggingExceptionType.MissingDet;
            public const int BlockedHole = (int)LoggingExceptionType.BlockedHole;
            public const int NotDrilled = (int)LoggingExceptionType.NotDrilled;
            public const int NoLog = (int)LoggingExceptionType.NoLog;
            public const int Deleted = (int)LoggingExceptionType.Deleted;
        }
    }
}
