/*
 * A modal dialog collects a support request's type, priority, subject, description and the files
 * to attach, and hands them back through Execute's out parameters. The constructor fills the two
 * drop-downs with the names of the connector's RequestType and RequestPriority enums, and Execute
 * parses the selected names back into those enums. UpdateEnabled runs on every text change, so OK
 * is enabled only while both subject and description hold non-blank text. The blast-file box can
 * be ticked only when the caller says a blast exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateLio.ZenDesk
{
    /// <summary>
    /// Asks for a support request's type, priority, subject, description and attachments.
    /// </summary>
    public class frmZenDeskCosmosCreateRequest : Form
    {
        private readonly ComboBox cmbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 10, Width = 260 };
        private readonly ComboBox cmbPriority = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 40, Width = 260 };
        private readonly TextBox txtSubject = new TextBox { Left = 100, Top = 70, Width = 260 };
        private readonly TextBox txtDescription = new TextBox { Left = 100, Top = 100, Width = 260, Height = 100, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly CheckBox chkBlast = new CheckBox { Left = 100, Top = 210, Width = 260, Text = "Blast file" };
        private readonly CheckBox chkApplicationLog = new CheckBox { Left = 100, Top = 235, Width = 260, Text = "Application log", Checked = true };
        private readonly CheckBox chkSessionLog = new CheckBox { Left = 100, Top = 260, Width = 260, Text = "Session log", Checked = true };
        private readonly CheckBox chkScreenshot = new CheckBox { Left = 100, Top = 285, Width = 260, Text = "Screenshot" };
        private readonly Button btnOK = new Button { Left = 200, Top = 320, Width = 75, Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Left = 285, Top = 320, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };

        public frmZenDeskCosmosCreateRequest(bool hasBlast)
        {
            Text = "Support request";
            ClientSize = new Size(375, 355);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            cmbType.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(CosmosZenDeskConnector.RequestType)), n => (object)n));
            cmbPriority.Items.AddRange(Array.ConvertAll(Enum.GetNames(typeof(CosmosZenDeskConnector.RequestPriority)), n => (object)n));
            cmbType.SelectedIndex = 0;
            // Setting SelectedItem to the name string matches because the items are those same
            // strings; assigning the enum value itself would match no item.
            cmbPriority.SelectedItem = CosmosZenDeskConnector.RequestPriority.Normal.ToString();
            // When hasBlast is false the box is both unticked and disabled, so Execute can never
            // add the Blast flag.
            chkBlast.Enabled = chkBlast.Checked = hasBlast;
            txtSubject.TextChanged += (s, e) => UpdateEnabled();
            txtDescription.TextChanged += (s, e) => UpdateEnabled();
            Controls.AddRange(new Control[]
            {
                new Label { Left = 10, Top = 13, Width = 85, Text = "Type" }, cmbType,
                new Label { Left = 10, Top = 43, Width = 85, Text = "Priority" }, cmbPriority,
                new Label { Left = 10, Top = 73, Width = 85, Text = "Subject" }, txtSubject,
                new Label { Left = 10, Top = 103, Width = 85, Text = "Description" }, txtDescription,
                new Label { Left = 10, Top = 213, Width = 85, Text = "Attach" }, chkBlast, chkApplicationLog, chkSessionLog, chkScreenshot,
                btnOK, btnCancel
            });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Runs once so that OK starts disabled while both text boxes are still empty.
            UpdateEnabled();
        }

        /// <summary>
        /// The request's subject and description; the ticket is sent only with both filled in.
        /// </summary>
        private void UpdateEnabled()
        {
            // Trim makes whitespace-only text count as empty, which fits the trimmed values that
            // Execute returns.
            btnOK.Enabled = txtSubject.Text.Trim().Length > 0 && txtDescription.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Returns true only if the dialog closed with OK. The out values are filled on Cancel too,
        /// so callers must check the result before using them. They are read inside the using
        /// block, before the form is disposed.
        /// </summary>
        public static bool Execute(IWin32Window parent, bool hasBlast,
            out CosmosZenDeskConnector.RequestType requestType,
            out CosmosZenDeskConnector.RequestPriority requestPriority,
            out string subject,
            out string description,
            out CosmosZenDeskConnector.FilesToAttach filesToAttach)
        {
            using (var form = new frmZenDeskCosmosCreateRequest(hasBlast))
            {
                bool ok = form.ShowDialog(parent) == DialogResult.OK;
                // The cast string is one of the names the constructor loaded, so Enum.Parse maps
                // it back to the member of the same name.
                requestType = (CosmosZenDeskConnector.RequestType)Enum.Parse(typeof(CosmosZenDeskConnector.RequestType), (string)form.cmbType.SelectedItem);
                requestPriority = (CosmosZenDeskConnector.RequestPriority)Enum.Parse(typeof(CosmosZenDeskConnector.RequestPriority), (string)form.cmbPriority.SelectedItem);
                subject = form.txtSubject.Text.Trim();
                description = form.txtDescription.Text.Trim();
                // Starts from None and ORs in one flag per ticked box. For example, with hasBlast
                // false and the defaults left alone, the result is ApplicationLog | SessionLog.
                filesToAttach = CosmosZenDeskConnector.FilesToAttach.None;
                if (form.chkBlast.Checked)
                    filesToAttach |= CosmosZenDeskConnector.FilesToAttach.Blast;
                if (form.chkApplicationLog.Checked)
                    filesToAttach |= CosmosZenDeskConnector.FilesToAttach.ApplicationLog;
                if (form.chkSessionLog.Checked)
                    filesToAttach |= CosmosZenDeskConnector.FilesToAttach.SessionLog;
                if (form.chkScreenshot.Checked)
                    filesToAttach |= CosmosZenDeskConnector.FilesToAttach.Screenshot;
                return ok;
            }
        }
    }
}
