/*
 * Builds and previews a FastReport tunnel-scan report. SPTReporting wraps one scan in an array and
 * passes it, with the blast's header data, to TunReporting. TunReporting resolves the template
 * file, registers the header and scan rows as named data sources, applies localization and
 * parameters, and then shows the preview. A missing template is logged and reported to the user,
 * and no report is shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Media;
using FastReport;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.SPCommon;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Defines a class to provide the filenames of standard reports and performs report generation.
    /// </summary>
    internal class SPTReporting : SPCommon.SPReporting
    {
        public SPTReporting()
        {
        }

        /// <summary>
        /// Create and available a scan report.
        /// </summary>
        /// <param name="blast">Which blast.</param>
        /// <param name="scan">The report data.</param>
        /// <param name="reportName">The filename of the report.</param>
        public void DoTunnelScanReport(SPTBlast blast, RPTTunnelScan scan, string reportName)
        {
            // The template iterates over a collection of scans, so the single scan becomes a
            // one-element array.
            TunReporting.PrintTunnelScanReport(blast.ReportData, new []{scan}, reportName);
        }
        
    }
    
    public static class TunReporting
    {
        public static void PrintTunnelScanReport(RPTHeader header, RPTTunnelScan[] reportData, string reportName)
        {
            var report = new Report();

            // make the filename
            var filename = Reporting.Instance.GetReportFileName(reportName, true);

            LogFile.Add(LogLevel.Debug, "Print status report using report file " + filename);

            // An empty or nonexistent template path stops here, before report.Load is reached.
            if ((filename == "") || (File.Exists(filename) == false))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + filename + "\" not found!");
                MessageBoxEnh.Show(string.Format(Galmevo.SPTunnels.Properties.strResources.stReportFileMissing, reportName), Galmevo.SPTunnels.Properties.strResources.stReportError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(filename);

            // The header goes into a one-item list so it can be registered as a data source like
            // the scan rows.
            var headerData = new List<RPTHeader>();
            headerData.Add(header);

            // The names "RPTHeader" and "RPTTunnelScan" are the data-source names used to bind the
            // data into the report.
            report.RegisterData(headerData, "RPTHeader");
            report.RegisterData(reportData, "RPTTunnelScan");

            // Localization and parameters are applied after data registration and before Show, so
            // the preview reflects them.
            Reporting.Instance.LocalizeReports();
            Reporting.Instance.SetParameters(report);
            
            report.Show();

        }
    }
}
