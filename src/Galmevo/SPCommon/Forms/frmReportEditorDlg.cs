/*
 * Lists the report templates that frmSelectReportDlg.ReportNames finds and lets the user pick one
 * or type a new name. It then opens that template file in the reporting designer. Picking a list
 * entry copies it into the text box, so the text box alone decides which file is used. Execute
 * shows the dialog and gathers the blast's report data inside a reporting session. It builds the
 * file path from the report folder, the trimmed name and the .frx extension.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPReporting;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Picks a report template of the report folder, or names a new one, and opens it in the
    /// report designer with the blast's report data.
    /// </summary>
    public class frmReportEditorDlg : XtraForm
    {
        private readonly ListBox _Reports = new ListBox { Location = new Point(12, 12), Size = new Size(300, 200) };
        private readonly TextBox _NewName = new TextBox { Location = new Point(12, 218), Width = 300 };

        public frmReportEditorDlg()
        {
            Text = "Report editor";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(324, 280);
            foreach (string name in frmSelectReportDlg.ReportNames())
                _Reports.Items.Add(name);
            // Only the text box is read later: a selection just pre-fills it, and a null selection
            // clears it to the empty string.
            _Reports.SelectedIndexChanged += (s, e) => _NewName.Text = _Reports.SelectedItem as string ?? "";
            var ok = new Button { Text = "Edit", Location = new Point(146, 246), Width = 80, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Location = new Point(232, 246), Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _Reports, _NewName, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Opens the chosen template (a new one when the name is not in the folder) in the designer.</summary>
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            using (var dlg = new frmReportEditorDlg())
            {
                // Cancel, or a name that is blank after Trim (spaces only), ends here without
                // starting a reporting session.
                if (dlg.ShowDialog(owner) != DialogResult.OK || dlg._NewName.Text.Trim() == "")
                    return;
                var data = new List<ReportDataCollection>();
                // The finally block ends the session even when collecting the data sources throws,
                // so Begin and End always pair up.
                blast.BeginReportingSession();
                try
                {
                    blast.GetReportDataSources(null, data, false, null);
                }
                finally
                {
                    blast.EndReportingSession();
                }
                // For example, "Daily.en" becomes ReportFolder\Daily.en.frx. File.Exists is tested
                // only in this folder, and its result is passed as the last argument of
                // DesignReport.
                string file = System.IO.Path.Combine(global::Galmevo.SPReporting.Reporting.ReportFolder, dlg._NewName.Text.Trim() + ".frx");
                global::Galmevo.SPReporting.Reporting.Instance.DesignReport(data, file, false, System.IO.File.Exists(file));
            }
        }
    }
}
