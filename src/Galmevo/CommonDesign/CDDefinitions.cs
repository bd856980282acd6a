/*
 * Collects shared constants for the design code: user tags for values set by a given source,
 * comparison tolerances, capacity limits and value ranges for holes, decks, diameters and loggers,
 * a 999 wildcard used by rules, and enumerations of blaster and logger types. The string tags and
 * wildcards are const and are compiled into calling code, while the limits and tolerances are
 * static fields that are read at run time and can be changed.
 */
namespace Galmevo.CommonDesign
{
    public static class CDDefinitions
    {
        public const string SP5_SETBY = "SP5USR";
        public const string BIQ_SETBY = "BIQUSR";

        /// <summary>
        /// Static rather than const, so any code can change these tolerances at run time for every
        /// user of the class.
        /// </summary>
        public static double SMALL_DIFF = 0.0001;
        public static double WET_HOLE_TOL = 0.01;

        // max numbers
        public static int MAX_STRATA = 24;
        /// <summary>
        /// The per-product strata limits are separate values and are not derived from MAX_STRATA.
        /// </summary>
        public static int MAX_STRATA_GALMEVO = 12;
        public static int MAX_STRATA_PRM = 6;
        public static int MAX_DECKS = 50;
        public static int MAX_HOLE_TYPES = 24;
        public static int MAX_MATERIAL_TYPES = 24;
        // rule values that match any hole type, material type or water state
        public const int HOLETYPE_ANY = 999;
        public const int MATERIALTYPE_ANY = 999;
        public const int HOLEWATER_ANY = 999;
        /// <summary>
        /// Static initializers run in the order they appear in the source, so MAX_STRATA (24) is
        /// already set and MAX_HORIZONS becomes 24 + 1 = 25; moving these lines above MAX_STRATA
        /// would make them read 0 and 1.
        /// </summary>
        public static int MAX_INTERCEPTS = MAX_STRATA;
        public static int MAX_DRILL_SURFACES = 4;
        public static int MAX_HORIZONS = MAX_INTERCEPTS + 1;
        public static double MAX_HOLE_LENGTH = 1000.0;
        public static double MAX_HOLE_TEMP = 500.0;
        public static double MIN_HOLE_TEMP = -273.0;
        public static double MAX_HOLE_BURDENS = 1000.0;
        public static double MAX_HOLE_OFFSET = 1000.0;
        public static double MAX_ROW_OFFSET = 1000.0;
        /// <summary>
        /// MAX_LOGGER_ID and MAX_LOGGERS both hold 180 but are separate fields, so changing one
        /// does not change the other.
        /// </summary>
        public static int MAX_LOGGER_ID = 180;
        public static double MAX_LOADING_FACTOR = 100.0;
        public static double MIN_LOADING_FACTOR = 0.0;
        public static double MAX_DIAMETER = 5000.0;
        public static double MIN_DIAMETER = 32.0;
        public static int MAX_PRIMERS = 100;
        public static double MAX_DESIGN_OFFSET = 10000.0;
        public static double MIN_DESIGN_OFFSET = -10000.0;

        public static int MAX_LOGGERS = 180;
        public static double MIN_RULE_DECK_LEN = 0.0499;
        #region Enterprise
        /// <summary>
        /// Members have implicit values counted from 0, so inserting or reordering a member changes
        /// the number of every member after it.
        /// </summary>
        public enum EBSBlasterType
        {
            BLASTER_1600,
            BLASTER_400,
            BLASTER_1600MS,
            BLASTER_SURBS,
            BLASTER_2400MS,
            BLASTER_UNITRONIC,
            BLASTER_UNITRONIC2,
            BLASTER_3000,
            WEBGEN_100,
            WEBGEN_200,
            BLASTER_EB400,
            BLASTER_EB400S,
            BLASTER_3000_RDI,
            BLASTER_DIGITAL,
            BlastBox,
            BlastPad,
            BlastPadExtended,
            Blaster3000Ex,
            Blaster3000Onego,
            EDev,
            EDevII,
            EX7,
            EX7Plus,
            G4,
            PatternBlasterLoggerLtoB,
            ProShot,
            W500,
            Wind2x16,
            Wind2x32,
            Wind4x16,
            Wind4x32,
            Wind4x64,
            WirelessV1,
            ikon2Det,
            Agile,
            Pyrotechnics,
            Block
        };

        public enum EBSLoggerType
        {
            IKON_LOGGER_OLDGEN, 
            IKON_LOGGER_NEWGEN,
            IKON_LOGGER_II, 
            IKON_LOGGER_II_NS,
            IKON_LOGGER_522D,
            WEBGEN_100_ENCODER,             
            /// <summary>
            /// UNI_SCANNER jumps to 100, then WEBGEN_200_ENCODER restarts at 6, continuing from
            /// WEBGEN_100_ENCODER's implicit 5. From BLASTER_DIGITAL_PATH = 9 the count goes on
            /// implicitly: Blaster3000 is 10, and so on up to quench at 37, so no member reaches
            /// 100.
            /// </summary>
            UNI_SCANNER = 100,
            WEBGEN_200_ENCODER = 6,
            DRAGONDET = 7,
            LOGGER_3000_RDI = 8,
            BLASTER_DIGITAL_PATH = 9,
            Blaster3000,
            Blaster3000Onego,
            Brick,
            DetMaster,
            EBSLogger4,
            EVO_WORLD_HV,
            Former,
            GolttliSureFire,
            IConnect,
            LogIIs,
            LoggerIITestLab,
            LoggerIITextFile,
            MIXED,
            M_GALMEVO_ELE,
            M_GALMEVO_EXH,
            Mark2,
            RockmasterEBS,
            RootPatternBlasterLogger,
            RootPatternBlasterLoggerJson,
            SPARE,
            ShotLoc,
            UNDEFINED,
            W500,
            WebGenEncoder,
            floggerZero,
            iLogger,
            ikon,
            quench
        };
        #endregion
    }
}
