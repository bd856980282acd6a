/*
 * Asks whether to clear the gamma logs of all holes or only of the selected ones, then clears them
 * inside one undo transaction and refreshes the blast's views. The default choice depends on
 * whether any hole is selected when the dialog opens. Holes that have no log are skipped, so they
 * get no undo entry.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPCommon.Properties;
using QuateLio;
using static QuateLio.UndoOperation;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Clears the profile (gamma) logs of the holes of a blast, of all holes or of the selected
    /// ones, as one undoable step.
    /// </summary>
    public class frmClearProfileLogsDlg : XtraForm
    {
        private readonly SPBlast _Blast;
        private readonly RadioButton _All = new RadioButton { Text = "All holes", Location = new Point(12, 12), AutoSize = true };
        private readonly RadioButton _Selected = new RadioButton { Text = "Selected holes", Location = new Point(12, 36), AutoSize = true };

        public frmClearProfileLogsDlg(SPBlast blast)
        {
            _Blast = blast;
            Text = StrResources.stClearProfileLogs;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(240, 100);
            // With no hole selected, "Selected holes" would match nothing, so it is disabled and
            // "All holes" is checked instead.
            bool anySelected = blast.Nodes.OfType<SPHole>().Any(h => h.Selected);
            _Selected.Enabled = anySelected;
            _Selected.Checked = anySelected;
            _All.Checked = !anySelected;
            var ok = new Button { Text = "OK", Location = new Point(64, 66), Width = 80 };
            var cancel = new Button { Text = "Cancel", Location = new Point(150, 66), Width = 80, DialogResult = DialogResult.Cancel };
            // The dialog closes only after the logs are cleared.
            ok.Click += (s, e) => { ClearLogs(_Selected.Checked); Close(); };
            cancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { _All, _Selected, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ClearLogs(bool selectedOnly)
        {
            _Blast.UndoManager.BeginTransaction(StrResources.stClearProfileLogs);
            // The filter keeps every hole when selectedOnly is false, and only the selected holes
            // when it is true.
            foreach (SPHole hole in _Blast.Nodes.OfType<SPHole>().Where(h => h.Selected || !selectedOnly))
            {
                if (hole.GammaLog == null)
                    continue;
                // The hole is marked before its log is cleared and is then invalidated as an edit,
                // all within the open transaction.
                _Blast.UndoManager.MarkForEditUndo(hole);
                hole.ClearGammaLog();
                hole.Invalidate(UndoOperationType.Edit);
            }
            // The transaction is committed before the views are refreshed, so the views redraw the
            // state that was committed.
            _Blast.UndoManager.CommitTransaction();
            _Blast.RefreshViews(false);
        }
    }
}
