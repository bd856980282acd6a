using System.Collections.Generic;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The reports of the blast design modules: hands a blast's report header with the data of a
    /// report to the report engine (<see cref="Reporting.Instance"/>) to show or print.
    /// Modules derive their own reports from it.
    /// </summary>
    public class SPReporting
    {
        public SPReporting()
        {
        }

        /// <summary>Shows the electronic logger report of the blast in the report preview.</summary>
        public static void DoEBSLoggerReport(SPBlast blast, RPTEBSLoggerHeader header, List<RPTEBSLogger> reportData, string reportName)
        {
            global::Galmevo.SPReporting.Reporting.Instance.ShowLoggerReport(blast.ReportData, header, reportData, reportName);
        }

        /// <summary>Prints the electronic logger report of the blast.</summary>
        public static void PrintEBSLoggerReport(SPBlast blast, RPTEBSLoggerHeader header, List<RPTEBSLogger> reportData, string reportName)
        {
            global::Galmevo.SPReporting.Reporting.Instance.PrintLoggerReport(blast.ReportData, header, reportData, reportName);
        }
    }
}
