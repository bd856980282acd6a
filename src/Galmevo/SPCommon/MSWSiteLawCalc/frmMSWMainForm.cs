/*
 * Shows a small dialog that recomputes peak particle velocity whenever any of its four inputs
 * changes. Each spin box's ValueChanged calls UpdateResult, which reads all four values and passes
 * them to the static PeakParticleVelocity, so the result box always matches the current inputs.
 * The constructor calls UpdateResult once, so the defaults show a result when the dialog opens.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.MSWSiteLawCalc
{
    /// <summary>
    /// Site-law (scaled distance) calculator: peak particle velocity PPV = K * (D / sqrt(W))^-B from the
    /// site constant K, site exponent B, charge mass per delay W (kg) and distance D (m).
    /// </summary>
    public class frmMSWMainForm : XtraForm
    {
        /// <summary>
        /// The minimums keep charge at 0.001 kg or more and distance at 0.01 m or more, so the form
        /// never reaches the NaN case; K takes whole numbers only.
        /// </summary>
        private readonly NumericUpDown _K = Spin(1140, 0, 100000, 1);
        private readonly NumericUpDown _B = Spin(1.6m, 0, 10, 3);
        private readonly NumericUpDown _Charge = Spin(100, 0.001m, 1000000, 3);
        private readonly NumericUpDown _Distance = Spin(500, 0.01m, 1000000, 2);
        private readonly TextBox _Result = new TextBox { ReadOnly = true, Width = 120 };

        public frmMSWMainForm()
        {
            Text = "MSW site law";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            AddRow(table, "Site constant K", _K);
            AddRow(table, "Site exponent B", _B);
            AddRow(table, "Charge per delay (kg)", _Charge);
            AddRow(table, "Distance (m)", _Distance);
            AddRow(table, "PPV (mm/s)", _Result);
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            // RowCount++ places the button in the next free row and then grows the table, the same
            // pattern that AddRow uses.
            table.Controls.Add(close, 1, table.RowCount++);
            // Enter and Esc both press the one Close button.
            AcceptButton = CancelButton = close;
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            foreach (var edit in new[] { _K, _B, _Charge, _Distance })
                edit.ValueChanged += (s, e) => UpdateResult();
            UpdateResult();
        }

        public static void Execute(IWin32Window owner)
        {
            using (var frm = new frmMSWMainForm())
                frm.ShowDialog(owner);
        }

        /// <summary>PPV from the site law; NaN where the charge or distance is not positive.</summary>
        public static double PeakParticleVelocity(double k, double b, double chargeKg, double distance)
        {
            // A zero charge would divide by zero in the scaled distance. A B of 0 makes the result
            // equal K at any distance.
            if (chargeKg <= 0 || distance <= 0) return double.NaN;
            // With the defaults K 1140, B 1.6, W 100 kg and D 500 m, the scaled distance is 500 /
            // 10 = 50, 50^-1.6 ≈ 0.001913, and the PPV ≈ 2.18 mm/s.
            return k * Math.Pow(distance / Math.Sqrt(chargeKg), -b);
        }

        private void UpdateResult()
        {
            double ppv = PeakParticleVelocity((double)_K.Value, (double)_B.Value, (double)_Charge.Value, (double)_Distance.Value);
            // NaN shows as an empty box; formatting uses the current culture, so the decimal
            // separator follows the user's settings.
            _Result.Text = double.IsNaN(ppv) ? "" : ppv.ToString("F2", CultureInfo.CurrentCulture);
        }

        private static NumericUpDown Spin(decimal value, decimal min, decimal max, int decimals)
        {
            // Minimum and Maximum are set before Value, because NumericUpDown rejects a value
            // outside its current range.
            return new NumericUpDown { Minimum = min, Maximum = max, DecimalPlaces = decimals, Value = value, Width = 120 };
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            // The label goes in column 0 and the control in column 1 of the same row, and then the
            // row count grows by one.
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            table.Controls.Add(control, 1, table.RowCount++);
        }
    }
}
