/*
 * Stacks labelled numeric inputs in a single column. When Add Holes is clicked, their values go to
 * Blast.AddPerimeterHoles with offset angle 0. That call runs inside one undo transaction, after
 * which the views are refreshed. The achieved spacing returned by the generator is then shown in
 * the bottom label. Nothing happens until Blast is set.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.SPTunnels.Tools
{
    /// <summary>
    /// The older hole layout workbox: perimeter holes round the blast's profile from the values
    /// given here (angles in radians), added as one undo step with the spacing achieved shown.
    /// </summary>
    public class frmHoleToolWorkboxOld : XtraForm
    {
        /// <summary>
        /// Each input is built by Number from its start value, range and decimal places; the two
        /// angle inputs are limited to ±1.5.
        /// </summary>
        private readonly NumericUpDown editHoleType = Number(0, 0, 100, 0);
        private readonly NumericUpDown editDiameter = Number(45, 1, 1000, 1);
        private readonly NumericUpDown editSpacing = Number(0.7, 0.01, 100, 3);
        private readonly NumericUpDown editLookOut = Number(0, -1.5, 1.5, 3);
        private readonly NumericUpDown editLookUp = Number(0, -1.5, 1.5, 3);
        private readonly NumericUpDown editOffsetFloor = Number(0, 0, 100, 3);
        private readonly NumericUpDown editOffsetSides = Number(0, 0, 100, 3);
        private readonly NumericUpDown editStopHeight = Number(0, 0, 100, 3);
        private readonly CheckBox checkStopAt = new CheckBox { Text = "Stop at height" };
        private readonly Label labelAchieved = new Label();

        /// <summary>The blast the holes are laid out in.</summary>
        public SPTBlast Blast { get; set; }

        public frmHoleToolWorkboxOld()
        {
            Text = Properties.strResources.stHoleTool;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            var btnAddHoles = new Button { Text = "Add Holes" };
            btnAddHoles.Click += (s, e) => AddHoles();
            var rows = new (string, Control)[]
            {
                ("Hole type", editHoleType), ("Diameter", editDiameter), ("Spacing", editSpacing), ("Look out angle", editLookOut),
                ("Look up angle", editLookUp), ("Offset from floor", editOffsetFloor), ("Offset from sides", editOffsetSides),
                ("Stop height", editStopHeight), (null, checkStopAt), (null, btnAddHoles), (null, labelAchieved)
            };
            // Rows are 28 pixels apart, starting at y 8. Labelled controls sit at x 132 and are
            // 120 wide, while unlabelled ones span 244 from x 8. With 11 rows, y ends at 316, so
            // the client height is 320.
            int y = 8;
            foreach (var (label, control) in rows)
            {
                if (label != null)
                    Controls.Add(new Label { Text = label, Left = 8, Top = y + 3, Width = 120 });
                control.SetBounds(label != null ? 132 : 8, y, label != null ? 120 : 244, 22);
                Controls.Add(control);
                y += 28;
            }
            ClientSize = new System.Drawing.Size(260, y + 4);
        }

        private static NumericUpDown Number(double value, double min, double max, int decimals)
        {
            // Value is set after Minimum and Maximum, so it is checked against the intended range
            // rather than the control's default one.
            return new NumericUpDown { Minimum = (decimal)min, Maximum = (decimal)max, DecimalPlaces = decimals, Value = (decimal)value };
        }

        private void AddHoles()
        {
            if (Blast == null)
                return;
            // The transaction makes all the holes added by one click a single undo step.
            Blast.UndoManager.BeginTransaction(Properties.strResources.stHoleTool);
            Blast.AddPerimeterHoles((int)editHoleType.Value, (double)editDiameter.Value, (double)editSpacing.Value,
                (double)editLookOut.Value, (double)editLookUp.Value, (double)editOffsetFloor.Value, (double)editStopHeight.Value,
                (double)editOffsetSides.Value, checkStopAt.Checked, 0, out double achieved);
            Blast.UndoManager.CommitTransaction();
            Blast.RefreshViews();
            // Shown with three decimals, for example 0.712.
            labelAchieved.Text = "Achieved spacing " + achieved.ToString("F3");
        }
    }
}
