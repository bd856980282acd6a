/*
 * Builds a modal dialog in code for one grade line object. The constructor copies its six lengths
 * and two flags into controls, converting lengths into display units. Execute copies them back,
 * converted to internal units, only when OK is pressed. A cancelled dialog leaves the object as it
 * was; on OK the values are also saved as preferences and the object is set on the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Edits the grade and centre lines a view draws: each shown or not, where it lies, and the
    /// spacing and length of its dashes. The values are kept as the defaults for new views.
    /// </summary>
    public class frmEditGradeLine : XtraForm
    {
        /// <summary>
        /// Two columns, filled left to right and row by row in the order controls are added, so a
        /// caption and its spinner share a row.
        /// </summary>
        private readonly TableLayoutPanel _Table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        private readonly CheckBox chkGrade = new CheckBox { Text = "Show grade line", AutoSize = true };
        private readonly CheckBox chkCentre = new CheckBox { Text = "Show centre line", AutoSize = true };
        /// <summary>
        /// Each spinner comes from Length(), so all six share the same range, three-decimal
        /// precision and 0.1 step.
        /// </summary>
        private readonly NumericUpDown nudGradeLoc = Length(), nudGradeSpacing = Length(), nudGradeLength = Length();
        private readonly NumericUpDown nudCentreLoc = Length(), nudCentreSpacing = Length(), nudCentreLength = Length();

        private frmEditGradeLine(EVGradeLineObject line)
        {
            Text = "Grade Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 300);
            chkGrade.Checked = line.GradeVisible;
            chkCentre.Checked = line.CentreVisible;
            Set(nudGradeLoc, line.GradeLocation);
            Set(nudGradeSpacing, line.GradeSpacing);
            Set(nudGradeLength, line.GradeLength);
            Set(nudCentreLoc, line.CentreLocation);
            Set(nudCentreSpacing, line.CentreSpacing);
            Set(nudCentreLength, line.CentreLength);
            _Table.Controls.Add(chkGrade);
            // Spanning both columns puts the check box on a row of its own, above the three rows
            // that belong to it.
            _Table.SetColumnSpan(chkGrade, 2);
            AddRow("Grade location", nudGradeLoc);
            AddRow("Grade dash spacing", nudGradeSpacing);
            AddRow("Grade dash length", nudGradeLength);
            _Table.Controls.Add(chkCentre);
            _Table.SetColumnSpan(chkCentre, 2);
            AddRow("Centre location", nudCentreLoc);
            AddRow("Centre dash spacing", nudCentreSpacing);
            AddRow("Centre dash length", nudCentreLength);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            _Table.Controls.Add(ok);
            // The buttons take the last row. Their DialogResult closes the dialog, and
            // AcceptButton and CancelButton tie them to Enter and Escape.
            _Table.Controls.Add(cancel);
            Controls.Add(_Table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static NumericUpDown Length()
        {
            return new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000, Increment = 0.1M };
        }

        private static void Set(NumericUpDown nud, double value)
        {
            // The value is clamped after conversion because NumericUpDown throws when Value is set
            // outside Minimum..Maximum. A converted 250000 shows as 100000, and that clamped value
            // is what OK writes back.
            nud.Value = Math.Min(nud.Maximum, Math.Max(nud.Minimum, (decimal)UnitsMgr.Convert(value, UnitType.Length)));
        }

        private static double Get(NumericUpDown nud)
        {
            // Inverse of Set: turns the displayed number back into internal length units before it
            // is stored on the object.
            return UnitsMgr.ConvertExternal((double)nud.Value, UnitType.Length);
        }

        private void AddRow(string caption, Control control)
        {
            _Table.Controls.Add(new Label { Text = caption, AutoSize = true });
            _Table.Controls.Add(control);
        }

        /// <summary>Shows the dialog on the view's grade line (made when it has none); true on OK.</summary>
        public static bool Execute(IWin32Window owner, EVOpenGLControl view)
        {
            // A new object is made when the view has none, but it reaches the view only on OK; a
            // cancel discards it.
            var line = view.GradeLineObject ?? new EVGradeLineObject();
            using (var frm = new frmEditGradeLine(line))
            {
                // Values are read from the controls inside the using block, before the form is
                // disposed.
                if (frm.ShowDialog(owner) != DialogResult.OK)
                    return false;
                line.GradeVisible = frm.chkGrade.Checked;
                line.CentreVisible = frm.chkCentre.Checked;
                line.GradeLocation = Get(frm.nudGradeLoc);
                line.GradeSpacing = Get(frm.nudGradeSpacing);
                line.GradeLength = Get(frm.nudGradeLength);
                line.CentreLocation = Get(frm.nudCentreLoc);
                line.CentreSpacing = Get(frm.nudCentreSpacing);
                line.CentreLength = Get(frm.nudCentreLength);
                // Preferences are written from the updated object before it is set on the view.
                line.ToPreferences();
                view.GradeLineObject = line;
                return true;
            }
        }
    }
}
