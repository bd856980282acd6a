using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edits baselines: the ID, the marker IDs at the two ends, the offset of the first row, and
    /// whether rows are referred from the right end, staggered, or laid behind (rear baseline);
    /// their rows and holes follow.
    /// </summary>
    public class frmEditBaselineDlg : XtraForm
    {
        private readonly TextBox editID = new TextBox();
        private readonly TextBox editLeft = new TextBox();
        private readonly TextBox editRight = new TextBox();
        private readonly NumericUpDown editRowOfs = DialogRows.Number(0, -1e6, 1e6, 2);
        private readonly CheckBox chkReferRight = new CheckBox();
        private readonly CheckBox chkStagger = new CheckBox();
        private readonly CheckBox chkRear = new CheckBox();

        private frmEditBaselineDlg(SPBaseline first)
        {
            editID.Text = first.ID;
            editLeft.Text = first.LeftMarkerID;
            editRight.Text = first.RightMarkerID;
            editRowOfs.Value = (decimal)UnitsMgr.Convert(first.FirstRowOfs, UnitType.Length);
            chkReferRight.Checked = first.ReferFromRight;
            chkStagger.Checked = first.StaggerRows;
            chkRear.Checked = first.RearBaseline;
            DialogRows.Build(this, "Edit Baseline", ("ID", editID), ("Left marker", editLeft), ("Right marker", editRight),
                ("First row offset (" + UnitsMgr.UnitStr(UnitType.Length) + ")", editRowOfs), ("Refer from right", chkReferRight),
                ("Stagger rows", chkStagger), ("Rear baseline", chkRear));
        }

        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var baselines = group.OfType<SPBaseline>().ToList();
            if (baselines.Count == 0) return false;
            using (var dlg = new frmEditBaselineDlg(baselines[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                owner?.UndoManager.BeginTransaction(dlg.Text);
                foreach (var baseline in baselines)
                {
                    owner?.UndoManager.MarkForEditUndo(baseline);
                    // the ID and marker IDs name one baseline, so they are only set when one is edited
                    if (baselines.Count == 1)
                    {
                        baseline.ID = dlg.editID.Text;
                        baseline.LeftMarkerID = dlg.editLeft.Text;
                        baseline.RightMarkerID = dlg.editRight.Text;
                    }
                    baseline.FirstRowOfs = UnitsMgr.ConvertExternal((double)dlg.editRowOfs.Value, UnitType.Length);
                    baseline.ReferFromRight = dlg.chkReferRight.Checked;
                    baseline.StaggerRows = dlg.chkStagger.Checked;
                    baseline.RearBaseline = dlg.chkRear.Checked;
                    // the rows and their holes are laid out again from the new offset and stagger
                    baseline.UpdateRowPositions(0, true, true);
                    baseline.Invalidate(UndoOperation.UndoOperationType.Edit);
                }
                if (owner != null)
                {
                    owner.UndoManager.CommitTransaction();
                    owner.IsDirty = true;
                    owner.RefreshViews();
                }
                return true;
            }
        }
    }
}
