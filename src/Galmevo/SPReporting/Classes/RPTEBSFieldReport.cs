namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// One row of an electronic blasting field report.
    /// Nothing in the program fills one yet, so it has no fields and no sample rows.
    /// </summary>
    public class RPTEBSFieldReport : BaseReportItem
    {
        public override void SamplePopulate(int seq)
        {
        }

        public override int SampleSize()
        {
            return 0;
        }
    }
}
