using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Base of the small value dialogs built in code: a column of labelled controls and OK/Cancel
    /// buttons, the form closing with OK or Cancel.
    /// </summary>
    public class SimpleEditDlg : XtraForm
    {
        private int _Top = 12;

        protected SimpleEditDlg(string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 60);
        }

        /// <summary>Adds a control under the last one, with its label on the left.</summary>
        protected T AddRow<T>(string label, T control) where T : Control
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, _Top + 3), Size = new Size(140, 20) });
            control.Location = new Point(156, _Top);
            control.Width = 152;
            Controls.Add(control);
            _Top += Math.Max(28, control.Height + 6);
            return control;
        }

        /// <summary>Adds a check box across the dialog.</summary>
        protected CheckBox AddCheck(string text, bool value)
        {
            var chk = new CheckBox { Text = text, Checked = value, Location = new Point(12, _Top), Size = new Size(296, 22) };
            Controls.Add(chk);
            _Top += 28;
            return chk;
        }

        /// <summary>Adds the OK and Cancel buttons under the rows and sizes the dialog to them.</summary>
        protected void AddOkCancel()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, _Top + 6), Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, _Top + 6), Width = 75 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(320, _Top + 40);
        }

        /// <summary>A number box holding the value (clamped to its range) to the given decimals.</summary>
        protected static NumericUpDown Num(double value, int decimals = 2, double min = -1e9, double max = 1e9)
        {
            var nud = new NumericUpDown { DecimalPlaces = decimals, Minimum = (decimal)min, Maximum = (decimal)max, ThousandsSeparator = false };
            nud.Increment = decimals > 0 ? 0.1m : 1m;
            if (!double.IsNaN(value) && !double.IsInfinity(value))
                nud.Value = Math.Min(nud.Maximum, Math.Max(nud.Minimum, (decimal)value));
            return nud;
        }

        /// <summary>A number box showing an internal value of the unit type in display units.</summary>
        protected static NumericUpDown UnitNum(double value, UnitType type, double min = -1e9, double max = 1e9)
        {
            return Num(UnitsMgr.Convert(value, type), 3, min, max);
        }

        /// <summary>The value of the unit type a number box holds, in internal units.</summary>
        protected static double UnitOf(NumericUpDown nud, UnitType type)
        {
            return UnitsMgr.ConvertExternal((double)nud.Value, type);
        }

        /// <summary>A number box showing an internal length in display units.</summary>
        protected static NumericUpDown LengthNum(double value, double min = -1e9, double max = 1e9)
        {
            return Num(UnitsMgr.Convert(value, UnitType.Length), 3, min, max);
        }

        /// <summary>The length a number box holds, in internal units.</summary>
        protected static double LengthOf(NumericUpDown nud)
        {
            return UnitsMgr.ConvertExternal((double)nud.Value, UnitType.Length);
        }

        /// <summary>A number box showing an internal angle (radians) in display units.</summary>
        protected static NumericUpDown AngleNum(double radians, double min = -400, double max = 400)
        {
            return Num(UnitsMgr.Convert(radians, UnitType.Angle), 2, min, max);
        }

        /// <summary>The angle a number box holds, in internal units (radians).</summary>
        protected static double AngleOf(NumericUpDown nud)
        {
            return UnitsMgr.ConvertExternal((double)nud.Value, UnitType.Angle);
        }

        /// <summary>
        /// Shows the dialog; on OK marks the entity for undo, applies the entered values to it as
        /// one undo step named after the dialog, and refreshes the views. True on OK.
        /// </summary>
        protected static bool ApplyEdit(IWin32Window owner, IEntityOwner entities, BaseEntity entity, SimpleEditDlg dlg, Action apply)
        {
            using (dlg)
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                entities.UndoManager.BeginTransaction(dlg.Text);
                entities.UndoManager.MarkForEditUndo(entity);
                apply();
                entity.Invalidate(UndoOperation.UndoOperationType.Edit);
                entities.UndoManager.CommitTransaction();
                entities.RefreshViews(false);
                return true;
            }
        }

        /// <summary>A drop-down list of the given items with the current one chosen.</summary>
        protected static ComboBox Choice(object current, System.Collections.IEnumerable items)
        {
            var cbo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var item in items)
                cbo.Items.Add(item);
            cbo.SelectedItem = current;
            if (cbo.SelectedIndex < 0 && cbo.Items.Count > 0)
                cbo.SelectedIndex = 0;
            return cbo;
        }
    }
}
