/*
 * A modeless workbox that keeps one HoleDesignData for its whole life. The constructor seeds it
 * from the blast's primary hole design and shows its lengths in display units. Each Add row click
 * writes the spinners back into it in internal units, then hands it to the baseline inside an undo
 * transaction. Tool notifications turn the add button off once the baseline has lost its owner.
 */
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the row tool on a selected baseline: each "Add row" puts a row of holes
    /// behind the baseline's last row with the entered burden, spacing, hole offset and count
    /// (or the whole baseline width), as one undo step. Lengths are in the display length unit.
    /// </summary>
    public class frmAddRowDlg : XtraForm, INotifyObserver
    {
        private readonly IEntityOwner _Owner;
        private readonly SPBaseline _Baseline;
        private readonly SPRowTool _Tool;
        /// <summary>
        /// Reused by every added row, so settings the form does not show (those taken from the
        /// primary design) carry over unchanged from row to row.
        /// </summary>
        private readonly HoleDesignData _HoleData = new HoleDesignData();
        private readonly NumericUpDown spnRowOfs = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnBurden = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnSpacing = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnHoleOfs = new NumericUpDown { DecimalPlaces = 2, Minimum = -1000, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnHoles = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 1 };
        private readonly CheckBox chkWidth = new CheckBox { Text = "Whole baseline width", AutoSize = true, Checked = true };
        private readonly Button btnAdd = new Button { Text = "Add row" };

        public frmAddRowDlg(IEntityOwner owner, SPBaseline baseline, SPRowTool tool)
        {
            _Owner = owner;
            _Baseline = baseline;
            _Tool = tool;
            // When the owner is not an SPBlast, or it has no primary design, the spinners show the
            // values of a fresh HoleDesignData.
            var design = (owner as SPBlast)?.SPDesignData.HoleDefaults.PrimaryDesignData();
            if (design != null)
                _HoleData.AssignData(design, QuateLio.UndoManager.AssignDataType.Clone);
            // Each value is clamped to its spinner's range because setting Value out of range
            // throws. A 1500 burden shows as 1000, and a negative row offset shows as 0 since
            // spnRowOfs has no negative minimum. The hole offset keeps -1000 to 1000.
            spnRowOfs.Value = Clamp(spnRowOfs, QuateLio.UnitsMgr.Convert(_HoleData.RowOffset, QuateLio.UnitType.Length));
            spnBurden.Value = Clamp(spnBurden, QuateLio.UnitsMgr.Convert(_HoleData.Burden, QuateLio.UnitType.Length));
            spnSpacing.Value = Clamp(spnSpacing, QuateLio.UnitsMgr.Convert(_HoleData.Spacing, QuateLio.UnitType.Length));
            spnHoleOfs.Value = Clamp(spnHoleOfs, QuateLio.UnitsMgr.Convert(_HoleData.HoleOffset, QuateLio.UnitType.Length));
            Text = "Add Row";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(260, 270);
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(table, "First row offset", spnRowOfs);
            AddRow(table, "Burden", spnBurden);
            AddRow(table, "Spacing", spnSpacing);
            AddRow(table, "Hole offset", spnHoleOfs);
            AddRow(table, "Holes", spnHoles);
            table.Controls.Add(chkWidth);
            table.SetColumnSpan(chkWidth, 2);
            table.Controls.Add(btnAdd);
            chkWidth.CheckedChanged += (s, e) => spnHoles.Enabled = !chkWidth.Checked;
            // Set by hand because chkWidth is already checked in its initializer, before the
            // handler above is attached, so CheckedChanged never runs for that first state.
            spnHoles.Enabled = false;
            btnAdd.Click += (s, e) => AddRowToBaseline();
            Controls.Add(table);
            FormClosing += (s, e) =>
            {
                // Closing by the user only hides the workbox; the tool closes it for good (Close
                // gives UserClosing too, so the tool's own close is told apart by its closing flag).
                if (e.CloseReason == CloseReason.UserClosing && !_Tool.IsClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            table.Controls.Add(new Label { Text = caption, AutoSize = true });
            table.Controls.Add(control);
        }

        private static decimal Clamp(NumericUpDown spin, double value)
        {
            return System.Math.Min(spin.Maximum, System.Math.Max(spin.Minimum, (decimal)value));
        }

        private void AddRowToBaseline()
        {
            // Checked before anything is written, so a refused spacing leaves _HoleData as the
            // last add left it.
            if (spnSpacing.Value < 0.01M)
            {
                XtraMessageBox.Show(StrResources.stSpacingTooSmall);
                return;
            }
            // Spinners hold display-unit values, and ConvertExternal turns each back into the
            // internal length the baseline works with.
            _HoleData.RowOffset = QuateLio.UnitsMgr.ConvertExternal((double)spnRowOfs.Value, QuateLio.UnitType.Length);
            _HoleData.Burden = QuateLio.UnitsMgr.ConvertExternal((double)spnBurden.Value, QuateLio.UnitType.Length);
            _HoleData.Spacing = QuateLio.UnitsMgr.ConvertExternal((double)spnSpacing.Value, QuateLio.UnitType.Length);
            _HoleData.HoleOffset = QuateLio.UnitsMgr.ConvertExternal((double)spnHoleOfs.Value, QuateLio.UnitType.Length);
            _HoleData.NHoles = (int)spnHoles.Value;
            _HoleData.BaselineWidth = chkWidth.Checked;
            // If AddRow throws, the transaction is aborted and the exception rethrown, so no
            // transaction stays open; values already written to _HoleData remain for the next try.
            _Owner.UndoManager.BeginTransaction(StrResources.stUndoAddRow);
            try
            {
                _Baseline.AddRow(_HoleData);
            }
            catch
            {
                _Owner.UndoManager.AbortTransaction();
                throw;
            }
            _Owner.UndoManager.CommitTransaction();
            // Reached only after a commit, so a failed add neither invalidates the markout nor
            // refreshes the views.
            _Owner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            _Owner.RefreshViews(false);
        }

        /// <summary>The blast changed: the add button is offered only while the baseline is still in it.</summary>
        public void Notification(NotificationMessage anObject)
        {
            // Other notifications leave the button as it is; a later refresh with the baseline
            // owned again enables it.
            if (anObject is NotifyOwnerRefreshed)
                btnAdd.Enabled = _Baseline.Owner != null;
        }
    }
}
