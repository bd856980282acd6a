using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.ShotPlus.Forms
{
    /// <summary>
    /// The start page shown when the program opens with no file: a new blast, a blast file to open,
    /// or nothing. A tick turns the page off for later starts.
    /// </summary>
    public class frmProgramStartup : XtraForm
    {
        private readonly CheckBox _ShowAtStart = new CheckBox { Text = "Show this page at start", Location = new Point(12, 100), AutoSize = true, Checked = true };
        private string _Result = "";

        public frmProgramStartup()
        {
            Text = "Start";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(320, 130);
            var newBlast = new Button { Text = "New Blast", Location = new Point(12, 12), Size = new Size(140, 32) };
            var open = new Button { Text = "Open Blast...", Location = new Point(168, 12), Size = new Size(140, 32) };
            var close = new Button { Text = "Close", Location = new Point(228, 60), Width = 80, DialogResult = DialogResult.Cancel };
            newBlast.Click += (s, e) => { _Result = "<new>"; DialogResult = DialogResult.OK; };
            open.Click += (s, e) => OpenBlast();
            Controls.AddRange(new Control[] { newBlast, open, close, _ShowAtStart });
            CancelButton = close;
        }

        private void OpenBlast()
        {
            using (var dlg = new OpenFileDialog { Filter = "Blast files (*.spf;*.sp2)|*.spf;*.sp2|All files (*.*)|*.*" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                _Result = dlg.FileName;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shows the page: "&lt;new&gt;" for a new blast, the name of the file to open, or "" for nothing.
        /// </summary>
        public static string ExecuteDialog()
        {
            using (var dlg = new frmProgramStartup())
            {
                dlg.ShowDialog();
                AppUtils.UserData.SetValue("General/ShowProgramStartup", dlg._ShowAtStart.Checked);
                return dlg.DialogResult == DialogResult.OK ? dlg._Result : "";
            }
        }
    }
}
