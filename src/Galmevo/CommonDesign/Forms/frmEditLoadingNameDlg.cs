/*
 * Edits a loading rule's description in a modal dialog. Execute puts the current text in the box
 * and shows the form. The closing handler refuses empty or whitespace-only text unless the user
 * cancels. On OK the trimmed text is handed back through the ref parameter.
 */
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// Edits the description of a loading rule. An empty description is refused.
    /// </summary>
    public class frmEditLoadingNameDlg : XtraForm
    {
        private UserInterfacePrefsMgr _UIPrefs;
        private LabelControl labelName;
        private TextEdit editName;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        public frmEditLoadingNameDlg()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Returns true when the dialog closes with OK; description then holds the trimmed new text.
        /// </summary>
        public static bool Execute(IWin32Window parent, ref string description)
        {
            using (var dlg = new frmEditLoadingNameDlg())
            {
                // The description goes in untrimmed; trimming happens only on the way out.
                dlg.editName.Text = description;
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    // The description is replaced only on OK, so a cancelled dialog leaves the
                    // caller's string as it was.
                    description = dlg.editName.Text.Trim();
                    return true;
                }
                return false;
            }
        }

        private void frmEditLoadingNameDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }
            // Whitespace-only text is refused, so the trimmed result returned by Execute is never
            // empty.
            if (string.IsNullOrWhiteSpace(editName.Text))
            {
                XtraMessageBox.Show(StrResources.stInvalidName);
                e.Cancel = true;
                return;
            }
            // Window preferences are saved only on an accepted close.
            _UIPrefs.Save();
        }

        private void InitializeComponent()
        {
            labelName = new LabelControl();
            editName = new TextEdit();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelName.Location = new System.Drawing.Point(12, 15);
            labelName.Text = "Description:";
            editName.Location = new System.Drawing.Point(90, 12);
            editName.Size = new System.Drawing.Size(260, 20);

            btnOk.Location = new System.Drawing.Point(194, 46);
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Location = new System.Drawing.Point(275, 46);
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.Text = StrResources.stCancel;
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(362, 81);
            Controls.AddRange(new Control[] { labelName, editName, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditLoadingNameDlg";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Loading Rule";
            FormClosing += frmEditLoadingNameDlg_FormClosing;
            ResumeLayout(false);
        }
    }
}
