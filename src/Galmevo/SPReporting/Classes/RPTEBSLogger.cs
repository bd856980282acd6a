namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// One detonator row of an electronic blasting logger report.
    /// </summary>
    [ReportDataSet]
    public class RPTEBSLogger : BaseReportItem
    {
        public int ID { get; set; }
        public string DetID { get; set; } = "";
        public string Flag { get; set; } = "";
        public string Status { get; set; } = "";
        /// <summary>The programmed delay as shown, see <see cref="DisplayDelay"/>.</summary>
        public string Delay { get; set; } = "";
        /// <summary>The delay step from the detonator before, e.g. "+25".</summary>
        public string Incr { get; set; } = "";
        public string Detpos { get; set; } = "";
        public int Seqnum { get; set; }
        public string HoleID { get; set; } = "";
        public string LineId { get; set; } = "";
        public int HoleNum { get; set; }
        public string DrxID { get; set; } = "";
        public string BoosterID { get; set; } = "";
        public double Depth { get; set; }
        public int DeckNum { get; set; }
        public int DetPosition { get; set; }
        public int ChargeNum { get; set; }
        public string LgfComment { get; set; } = "";

        /// <summary>
        /// The delay in milliseconds as the report shows it: whole milliseconds without decimals,
        /// else one decimal. For example, 25 gives "25" and 25.5 gives "25.5".
        /// </summary>
        public static string DisplayDelay(double delay)
        {
            return delay.ToString("0.#");
        }

        public override void SamplePopulate(int seq)
        {
            ID = seq + 1;
            Seqnum = seq + 1;
            DetID = string.Format("{0:X}", 0x1A2B00 + seq);
            Flag = "OK";
            Delay = DisplayDelay(seq * 25);
            Incr = seq == 0 ? " " : "+25";
            Detpos = "1";
            HoleNum = seq / 2 + 1;
            LineId = "A";
            HoleID = seq % 2 == 0 ? LineId + HoleNum : "";
            Depth = 10.0;
            DeckNum = 1;
            DetPosition = 1;
            ChargeNum = 1;
        }

        public override int SampleSize()
        {
            return 6;
        }
    }
}
