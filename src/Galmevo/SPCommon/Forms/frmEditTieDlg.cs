/*
 * Edits the in-hole ties of a group: the bend type and programmed delay, with the form starting
 * from the first tie and the same values written to every tie. Undo, dirty flag and refresh depend
 * on owner, which may be null. Without an owner, the ties still change but no transaction is
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>Edits the in-hole ties of a group: how the tie line bends and its programmed delay (ms).</summary>
    public class frmEditTieDlg : XtraForm
    {
        private readonly ComboBox cbxBend = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown editDelay = DialogRows.Number(0, 0, 100000, 1);

        private frmEditTieDlg(SPTie first)
        {
            cbxBend.Items.AddRange(Enum.GetNames(typeof(SPTie.BendType)));
            cbxBend.SelectedIndex = (int)first.Bent;
            // A negative delay is shown as 0, and pressing OK then writes 0 to every tie. For
            // example, −5 ms becomes 0.
            editDelay.Value = (decimal)Math.Max(0, first.ProgramDelay);
            DialogRows.Build(this, "Edit Tie", ("Bend", cbxBend), ("Programmed delay (ms)", editDelay));
        }

        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var ties = group.OfType<SPTie>().ToList();
            if (ties.Count == 0) return false;
            using (var dlg = new frmEditTieDlg(ties[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                owner?.UndoManager.BeginTransaction(dlg.Text);
                foreach (var tie in ties)
                {
                    owner?.UndoManager.MarkForEditUndo(tie);
                    tie.Bent = (SPTie.BendType)dlg.cbxBend.SelectedIndex;
                    // Every tie gets the same delay, whatever delay it had before.
                    tie.ProgramDelay = (double)dlg.editDelay.Value;
                    tie.InvalidateDisplay();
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
