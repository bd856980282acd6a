/*
 * Holds the one header row of a logger report and fills itself with fixed sample values for
 * previews. SampleSize reports 1 and SamplePopulate ignores its sequence number, so every sample
 * header is the same.
 */
namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// The header row of an electronic blasting logger report: which logger or encoder, and the
    /// totals of its detonators.
    /// </summary>
    [ReportDataSet]
    public class RPTEBSLoggerHeader : BaseReportItem
    {
        public string LoggerID { get; set; } = "";
        public string LoggerSerial { get; set; } = "";
        public string Mode { get; set; } = "";
        public string Firmware { get; set; } = "";
        public string Fired { get; set; } = "";
        public double Current { get; set; }
        public double HarnessLen { get; set; }
        public int NumDets { get; set; }
        public int NumLogDets { get; set; }
        public int MissingDets { get; set; }
        public int FirstTime { get; set; }
        public int LastTime { get; set; }
        public string Descr1 { get; set; } = "";
        public string Descr2 { get; set; } = "";

        /// <summary>
        /// Leaves Current, MissingDets, Descr1 and Descr2 at zero or empty, so a sample preview
        /// shows those fields blank. The detonator counts (6 of 6) and the 0 to 125 time span are
        /// filled.
        /// </summary>
        public override void SamplePopulate(int seq)
        {
            LoggerID = "Logger 1";
            LoggerSerial = "#1234";
            Mode = "Test";
            Firmware = "1.0";
            Fired = " - ";
            HarnessLen = 100;
            NumDets = 6;
            NumLogDets = 6;
            FirstTime = 0;
            LastTime = 125;
        }

        public override int SampleSize()
        {
            return 1;
        }
    }
}
