namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// One initiation point of a hole as the reports show it: its detonator, primer and depth.
    /// </summary>
    public class RPTInitiator : BaseReportItem
    {
        public double LoadOrder { get; set; }
        public string ProductName { get; set; } = "";
        public string Primer { get; set; } = "";
        public double Depth { get; set; }

        public override void SamplePopulate(int seq)
        {
            LoadOrder = seq + 1;
            ProductName = "Det " + (seq + 1).ToString();
            Primer = "1xBooster 400g";
            Depth = 10.0 - seq * 2.0;
        }

        public override int SampleSize()
        {
            return 3;
        }
    }
}
