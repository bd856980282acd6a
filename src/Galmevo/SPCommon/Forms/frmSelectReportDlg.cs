/*
 * Shows the report templates with tick boxes and previews or prints the ticked ones without
 * closing the dialog. Each button click collects fresh report data from the blast inside its own
 * reporting session. It passes that data, with the ticked names, to the shared Reporting instance.
 * frmReportEditorDlg also uses ReportNames, so both dialogs list the same templates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPReporting;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The report templates in the report folder ("name.culture.frx"): the ticked ones are
    /// previewed or printed with the blast's report data.
    /// </summary>
    public class frmSelectReportDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly CheckedListBox _Reports = new CheckedListBox { Location = new Point(12, 12), Size = new Size(300, 220), CheckOnClick = true };

        public frmSelectReportDlg(SPBlast blast)
        {
            _Blast = blast;
            Text = "Reports";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(324, 280);
            foreach (string name in ReportNames())
                _Reports.Items.Add(name);
            var preview = new Button { Text = "Preview", Location = new Point(60, 244), Width = 80 };
            var print = new Button { Text = "Print", Location = new Point(146, 244), Width = 80 };
            var close = new Button { Text = "Close", Location = new Point(232, 244), Width = 80, DialogResult = DialogResult.Cancel };
            // ReportData runs on every click, so changes made to the blast between clicks show up
            // in the next preview or print.
            preview.Click += (s, e) => global::Galmevo.SPReporting.Reporting.Instance.PreviewReports(ReportData(), Ticked());
            print.Click += (s, e) => global::Galmevo.SPReporting.Reporting.Instance.PrintReports(ReportData(), Ticked());
            Controls.AddRange(new Control[] { _Reports, preview, print, close });
            CancelButton = close;
        }

        /// <summary>The templates of the report folder and of Reports beside the exe (where Reporting looks them up) as "name.culture".</summary>
        internal static List<string> ReportNames()
        {
            // Folders that do not exist are skipped and names without a dot are dropped. A name
            // present in both folders is listed once, and the list is sorted. For example,
            // Daily.en.frx and Plan.frx yield only "Daily.en".
            return new[] { global::Galmevo.SPReporting.Reporting.ReportFolder, Calnoza.WinForms.AppUtils.ExePath() + global::Galmevo.SPReporting.Reporting.SYSTEM_REPORT_FOLDER }.Where(Directory.Exists)
                .SelectMany(folder => Directory.GetFiles(folder, "*.frx")).Select(Path.GetFileNameWithoutExtension).Where(n => n.Contains('.')).Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Returns the ticked names in list order; when nothing is ticked, an empty list is passed
        /// on.
        /// </summary>
        private List<string> Ticked() => _Reports.CheckedItems.Cast<string>().ToList();

        private List<ReportDataCollection> ReportData()
        {
            var data = new List<ReportDataCollection>();
            // The finally block ends the session even if gathering the data sources throws.
            _Blast.BeginReportingSession();
            try
            {
                _Blast.GetReportDataSources(null, data, false, null);
            }
            finally
            {
                _Blast.EndReportingSession();
            }
            return data;
        }

        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var dlg = new frmSelectReportDlg(blast))
                dlg.ShowDialog(owner);
        }
    }
}
