using System.Collections.Generic;

namespace Galmevo.SPReporting
{
    /// <summary>
    /// A source of report data: a blast, or the sample data the report designer uses.
    /// </summary>
    public interface IReportDataGenerator
    {
        void BeginReportingSession();

        void EndReportingSession();

        void ClearCachedData();

        string MainWindowBitmapFilename { get; set; }

        /// <summary>
        /// Adds the named data source to dataList, or every source when sourceReq is null.
        /// </summary>
        void GetReportDataSources(string sourceReq, List<ReportDataCollection> dataList, bool selectedOnly = false, object extraData = null);
    }
}
