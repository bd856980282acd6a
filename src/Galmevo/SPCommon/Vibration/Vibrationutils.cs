/*
 * Gathers fixed names of text files and executables used by the vibration code, plus one switch.
 * Each name is a bare file name with no directory part.
 */
namespace Galmevo.SPCommon.Vibration
{
    public static class VibrationUtils
    {
        public const string FILENAME_BPARAMS = "BPARAMS.TXT";
        public const string FILENAME_LINKEDLIST = "LINKLIST.TXT";
        public const string FILENAME_CHARGDIS = "CHARGDIS.TXT";
        public const string FILENAME_FIREDAT = "FIRESPEC.TXT";
        public const string FILENAME_FIREEXE = "FIRSPEC.EXE";
        public const string FILENAME_MONTEEXE = "VIBMONTE.EXE";
        public const string FILENAME_CONEXE = "VIBCON.EXE";
        public const string FILENAME_ABCONEXE = "AIRCON2D.EXE";
        public const string FILENAME_MONTEOUT = "MONTE.TXT";
        public const string FILENAME_WAVEOUT = "WAVE.TXT";
        public const string FILENAME_SEED = "SEEDS.TXT";
        public const string FILENAME_ABSEED = "SEED.TXT";
        public const string FILENAME_PSDOUT = "MeanPSD.TXT";
        public const string FILENAME_CONOUT = "VPPV.TXT";
        public const string FILENAME_ABCONOUT = "DBL.TXT";

        public const string FILENAME_ABMONTEEXE = "AIRMONTE.EXE";

        /// <summary>
        /// Unlike the constants above, NEW_CALCULATOR is a mutable static field. Any code can
        /// change it at run time, and every reader in the process sees the change.
        /// </summary>
        public static bool NEW_CALCULATOR = true;
    }
}
