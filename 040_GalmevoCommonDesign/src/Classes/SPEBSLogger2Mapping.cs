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
    }
}
