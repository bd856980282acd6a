/*
 * Shows the report templates found in the report folder and, on Preview, renders the selected one
 * with generated sample data. The list is read only once, when the control is built, so templates
 * added later appear only in a new instance. The settings-page members report that there is
 * nothing to accept or copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.SPReporting.Forms
{
    /// <summary>
    /// Settings page of the reporting: lists the report templates in the report folder and
    /// previews the selected one with sample data.
    /// </summary>
    public class ucReportAdmin : UserControl, IModuleAppSettingsPage
    {
        private readonly ListBox _Templates = new ListBox { Dock = DockStyle.Fill };
        private readonly Button _Preview = new Button { Text = "Preview", Dock = DockStyle.Bottom };

        public ucReportAdmin()
        {
            Controls.Add(_Templates);
            Controls.Add(_Preview);
            _Preview.Click += Preview_Click;
            FillTemplates();
        }

        /// <summary>
        /// Template files are named "name.culture.frx"; the list shows "name.culture".
        /// </summary>
        private void FillTemplates()
        {
            _Templates.Items.Clear();
            // A missing folder leaves the list empty rather than throwing.
            if (!Directory.Exists(Reporting.ReportFolder))
                return;
            // Only the folder itself is searched, not its subfolders.
            foreach (string file in Directory.GetFiles(Reporting.ReportFolder, "*.frx"))
                _Templates.Items.Add(Path.GetFileNameWithoutExtension(file));
        }

        private void Preview_Click(object sender, EventArgs e)
        {
            string item = _Templates.SelectedItem as string;
            // With nothing selected dot is -1, and a name with no dot or a leading dot also gives
            // less than 1, so the method returns. For "Blast.en-GB" dot is 5, giving name "Blast"
            // and culture "en-GB". The last dot is used, so "a.b.c" splits into "a.b" and "c".
            int dot = item?.LastIndexOf('.') ?? -1;
            if (dot < 1)
                return;

            List<ReportDataCollection> data = new List<ReportDataCollection>();
            new ReportSampleDataGenerator().GetReportDataSources(null, data);
            Reporting.Instance.PreviewReport(data, item.Substring(0, dot), item.Substring(dot + 1));
        }

        public string GetSettingsCaption()
        {
            return Reporting.OPTION_PAGE_REPORTING;
        }

        public bool AcceptChanges(ref bool restartRequired)
        {
            return true;
        }

        public void SetDataContainer(object dataContainer)
        {
        }

        public bool ProgramOnly()
        {
            return true;
        }

        public void CopyFromProgramSettings()
        {
        }
    }
}
