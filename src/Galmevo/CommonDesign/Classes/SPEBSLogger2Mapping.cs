namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// Maps the i-kon logging flag of a detonator (the FLAG_ values of BaseHole) onto the missing
    /// state written for it in a Logger II pattern.
    /// </summary>
    public static class SPEBSLogger2Mapping
    {
        public static rootPatternBlasterLoggerHoleDetFlagsMissing LoggerIIMissingFlag(byte ikonFlag)
        {
            switch (ikonFlag)
            {
                case 18:    // FLAG_MISSING
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.Missing;
                case 16:    // FLAG_BLOCKAGE
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.Blocked;
                case 48:    // FLAG_NOTDRILLED
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.NotDrilled;
                case 49:    // FLAG_CANNOTLOG
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.CannotLog;
                case 20:    // FLAG_DELETED
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.Deleted;
                case 19:    // FLAG_NOLOG
                case 21:    // FLAG_NOTLOGGED2
                case 255:   // FLAG_NOTLOGGED
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.NotLogged;
                default:
                    return rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing;
            }
        }
    
        /// <summary>The i-kon logging flag for a Logger II missing state (the reverse of LoggerIIMissingFlag).</summary>
        public static byte MissingFlagFromLoggerII(rootPatternBlasterLoggerHoleDetFlagsMissing missing)
        {
            switch (missing)
            {
                case rootPatternBlasterLoggerHoleDetFlagsMissing.Missing:
                    return 18;  // FLAG_MISSING
                case rootPatternBlasterLoggerHoleDetFlagsMissing.Blocked:
                    return 16;  // FLAG_BLOCKAGE
                case rootPatternBlasterLoggerHoleDetFlagsMissing.NotDrilled:
                    return 48;  // FLAG_NOTDRILLED
                case rootPatternBlasterLoggerHoleDetFlagsMissing.CannotLog:
                    return 49;  // FLAG_CANNOTLOG
                case rootPatternBlasterLoggerHoleDetFlagsMissing.Deleted:
                    return 20;  // FLAG_DELETED
                case rootPatternBlasterLoggerHoleDetFlagsMissing.NotLogged:
                    return 255; // FLAG_NOTLOGGED
                default:
                    return 0;
            }
        }
    }
}
