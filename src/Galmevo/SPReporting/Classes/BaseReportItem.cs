namespace Galmevo.SPReporting.Classes
{
    /// <summary>
    /// A row of report data. SampleSize says how many sample rows the report designer gets, and
    /// SamplePopulate fills the row of the given number.
    /// </summary>
    public abstract class BaseReportItem
    {
        public abstract void SamplePopulate(int seq);

        public abstract int SampleSize();
    }
}
