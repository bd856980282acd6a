/*
 * Edits a spiral's parameters, either for one new spiral or for every spiral in a selection. The
 * constructor loads the fields from one spiral, and Apply writes them to any spiral. The group
 * overload wraps all writes in a single undo transaction and then marks the owner dirty and
 * refreshes its views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>Edits a spiral's start angle, spacing between turns, stop radius and winding.</summary>
    public class frmEditSpiral : XtraForm
    {
        private readonly NumericUpDown editStartAngle;
        private readonly NumericUpDown editSpacing;
        private readonly NumericUpDown editStopRadius;
        private readonly CheckBox checkClockwise = new CheckBox { Text = "Clockwise" };

        private frmEditSpiral(SPTSpiral spiral)
        {
            // The angle is stored in radians and shown in degrees. For example, 1.5708 rad shows
            // as 90.00, within the range -360 to 360.
            editStartAngle = DialogRows.Number(spiral.StartAngle * 180.0 / Math.PI, -360, 360, 2);
            // A spacing of zero would never reach the stop radius.
            editSpacing = DialogRows.Number(spiral.Spacing, 0.01, 1000, 3);
            editStopRadius = DialogRows.Number(spiral.StopRadius, 0.01, 10000, 3);
            checkClockwise.Checked = spiral.Clockwise;
            DialogRows.Build(this, "Spiral", ("Start angle (deg)", editStartAngle), ("Spacing (m)", editSpacing),
                             ("Stop radius (m)", editStopRadius), (null, checkClockwise));
        }

        /// <summary>
        /// Converts the entered degrees back to radians (45 becomes about 0.7854). It invalidates
        /// the display only after all four values are set.
        /// </summary>
        private void Apply(SPTSpiral spiral)
        {
            spiral.StartAngle = (double)editStartAngle.Value * Math.PI / 180.0;
            spiral.Spacing = (double)editSpacing.Value;
            spiral.StopRadius = (double)editStopRadius.Value;
            spiral.Clockwise = checkClockwise.Checked;
            spiral.InvalidateDisplay();
        }

        /// <summary>Sets up a new spiral before it is added; true when the user pressed OK.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, SPTSpiral spiral)
        {
            using (var dlg = new frmEditSpiral(spiral))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                dlg.Apply(spiral);
                return true;
            }
        }

        /// <summary>Edits the spirals of the group as one undo step.</summary>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> group)
        {
            var spirals = group.OfType<SPTSpiral>().ToList();
            // A group with no spirals returns false without showing the dialog.
            if (spirals.Count == 0) return false;
            // The first spiral seeds the fields. On OK, the same four values overwrite every
            // spiral in the group, including values that differed between them.
            using (var dlg = new frmEditSpiral(spirals[0]))
            {
                if (dlg.ShowDialog(parent) != DialogResult.OK) return false;
                // The transaction is named with the dialog's caption, and every spiral edit below
                // is recorded inside it as one undo step.
                owner.UndoManager.BeginTransaction(dlg.Text);
                foreach (var spiral in spirals)
                {
                    // Each spiral is marked before Apply changes it, so the undo record holds its
                    // state from before the edit.
                    owner.UndoManager.MarkForEditUndo(spiral);
                    dlg.Apply(spiral);
                }
                owner.UndoManager.CommitTransaction();
                owner.IsDirty = true;
                // Views are refreshed only after the transaction is committed and the owner is
                // marked dirty.
                owner.RefreshViews();
                return true;
            }
        }
    }
}
