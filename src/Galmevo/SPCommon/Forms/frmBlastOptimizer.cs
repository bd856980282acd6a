using System.Windows.Forms;
using Calnoza.Utils.IO;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Tools;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Runs the blast optimizer on the tool's blast: asks for the row the back rows start at and
    /// whether front and back rows move holes to their mid positions, then optimizes row by row as
    /// one undo step, showing the progress; Cancel stops it and undoes what was done.
    /// </summary>
    public class frmBlastOptimizer : SimpleEditDlg, IOptimizerUserInterface
    {
        private readonly NumericUpDown nudRowSplit;
        private readonly CheckBox chkFrontMid, chkBackMid;
        private readonly Label lblStatus;
        private bool _Running, _Cancelled;

        private frmBlastOptimizer() : base(StrResources.stBlastOptimizerTool)
        {
            int rowSplit = PreferenceMgr.UserData.asInteger(SPUserSettings.PREF_BlastOptimizerBackRowStartRow, 2);
            nudRowSplit = AddRow("Back rows start at row", Num(rowSplit, 0, 1, 1000));
            chkFrontMid = AddCheck("Front rows to mid position", false);
            chkBackMid = AddCheck("Back rows to mid position", false);
            lblStatus = AddRow("", new Label { AutoEllipsis = true });
            AddOkCancel();
            FormClosing += (s, e) =>
            {
                // While running, Cancel asks the optimizer to stop instead of closing at once.
                if (_Running)
                {
                    _Cancelled = true;
                    e.Cancel = true;
                }
            };
        }

        public bool UpdateStatus(string status)
        {
            lblStatus.Text = status;
            return Continue();
        }

        public bool Continue()
        {
            Application.DoEvents();
            return !_Cancelled;
        }

        private bool Run(SPBlast blast)
        {
            PreferenceMgr.UserData.SetValue(SPUserSettings.PREF_BlastOptimizerBackRowStartRow, (int)nudRowSplit.Value);
            _Running = true;
            foreach (Control c in Controls)
                if (!(c is Label) && c != CancelButton)
                    c.Enabled = false;
            UpdateStatus(StrResources.stBlastOptimizerStarting);
            blast.UndoManager.BeginTransaction(StrResources.stBlastOptimizerTransaction);
            bool done = new SPBlastOptimizer(blast, this).Optimize((int)nudRowSplit.Value, chkFrontMid.Checked, chkBackMid.Checked);
            if (done)
                blast.UndoManager.CommitTransaction();
            else
                blast.UndoManager.AbortTransaction();
            _Running = false;
            blast.RefreshViews(false);
            lblStatus.Text = done ? StrResources.stBlastOptimizerDone : StrResources.stBlastOptimizerCancelled;
            return done;
        }

        /// <summary>Shows the dialog; OK runs the optimizer on the tool's blast. True when it ran to the end.</summary>
        public static bool Execute(IWin32Window owner, SPBlastOptimizerTool tool)
        {
            var blast = tool.Manager?.EntityOwner as SPBlast;
            if (blast == null)
                return false;
            using (var frm = new frmBlastOptimizer())
            {
                frm.AcceptButton.DialogResult = DialogResult.None;
                bool done = false;
                ((Button)frm.AcceptButton).Click += (s, e) =>
                {
                    done = frm.Run(blast);
                    frm.DialogResult = done ? DialogResult.OK : DialogResult.Cancel;
                };
                frm.ShowDialog(owner);
                return done;
            }
        }
    }
}
