using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the pattern tool: the layout the pattern is drawn with (burden, spacing,
    /// holes a row, rows, staggered, rear baseline, width from the drawn line, holes only inside
    /// the polygons selected when the tool started) or the blast's drill design (BDA). It opens on
    /// the tool's values and gives the entered ones back; burden and spacing are shown and entered
    /// in the display length unit.
    /// </summary>
    public class frmAddPatternDlg : XtraForm
    {
        private readonly IEntityOwner _Owner;
        private readonly SPPatternTool _Tool;
        private readonly bool _HasSurface;
        private readonly NumericUpDown spnBurden = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnSpacing = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000, Increment = 0.1M };
        private readonly NumericUpDown spnHoles = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 1 };
        private readonly NumericUpDown spnRows = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 1 };
        private readonly CheckBox chkStaggered = new CheckBox { Text = "Staggered", AutoSize = true };
        private readonly CheckBox chkRearBaseline = new CheckBox { Text = "Rear baseline", AutoSize = true };
        private readonly CheckBox chkBaselineWidth = new CheckBox { Text = "Width from line", AutoSize = true };
        private readonly CheckBox chkUseBDA = new CheckBox { Text = "Use drill design", AutoSize = true };
        private readonly CheckBox chkFillPolygon = new CheckBox { Text = "Fill the selected polygons", AutoSize = true };
        private bool _Loaded;

        public frmAddPatternDlg(IEntityOwner owner, SPPatternTool tool, bool hasSurface)
        {
            _Owner = owner;
            _Tool = tool;
            _HasSurface = hasSurface;
            Text = "Pattern";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 260;
            Height = 330;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(table, "Burden", spnBurden);
            AddRow(table, "Spacing", spnSpacing);
            AddRow(table, "Holes a row", spnHoles);
            AddRow(table, "Rows", spnRows);
            table.Controls.Add(chkStaggered);
            table.SetColumnSpan(chkStaggered, 2);
            table.Controls.Add(chkRearBaseline);
            table.SetColumnSpan(chkRearBaseline, 2);
            table.Controls.Add(chkBaselineWidth);
            table.SetColumnSpan(chkBaselineWidth, 2);
            table.Controls.Add(chkUseBDA);
            table.SetColumnSpan(chkUseBDA, 2);
            table.Controls.Add(chkFillPolygon);
            table.SetColumnSpan(chkFillPolygon, 2);
            // The drill design gives the rows, so they are not entered then.
            chkUseBDA.CheckedChanged += (s, e) => spnRows.Enabled = !chkUseBDA.Checked;
            chkBaselineWidth.CheckedChanged += (s, e) => spnHoles.Enabled = !chkBaselineWidth.Checked;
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

        /// <summary>True when burden, spacing, holes and rows make a pattern.</summary>
        public bool SettingsValid
        {
            get
            {
                return spnBurden.Value >= 0.01M && spnSpacing.Value >= 0.01M && spnHoles.Value >= 1 && spnRows.Value >= 1;
            }
        }

        /// <summary>
        /// Writes the entered layout to <paramref name="data"/>; the first call shows the values the
        /// tool holds. False (the data left alone) when the entry makes no pattern.
        /// </summary>
        public bool GetHoleData(HoleDesignData data, out bool useBDA, out int nRows)
        {
            if (!_Loaded)
            {
                _Loaded = true;
                spnBurden.Value = Clamp(spnBurden, QuateLio.UnitsMgr.Convert(data.Burden, QuateLio.UnitType.Length));
                spnSpacing.Value = Clamp(spnSpacing, QuateLio.UnitsMgr.Convert(data.Spacing, QuateLio.UnitType.Length));
                spnHoles.Value = Clamp(spnHoles, data.NHoles);
                spnRows.Value = Clamp(spnRows, data.NRows);
                chkStaggered.Checked = data.Staggered;
                chkRearBaseline.Checked = data.RearBaseline;
                chkBaselineWidth.Checked = data.BaselineWidth;
                chkFillPolygon.Checked = data.FillPolygon;
            }
            useBDA = chkUseBDA.Checked;
            nRows = (int)spnRows.Value;
            if (!SettingsValid)
                return false;
            data.Burden = QuateLio.UnitsMgr.ConvertExternal((double)spnBurden.Value, QuateLio.UnitType.Length);
            data.Spacing = QuateLio.UnitsMgr.ConvertExternal((double)spnSpacing.Value, QuateLio.UnitType.Length);
            data.NHoles = (int)spnHoles.Value;
            data.NRows = nRows;
            data.Staggered = chkStaggered.Checked;
            data.RearBaseline = chkRearBaseline.Checked;
            data.BaselineWidth = chkBaselineWidth.Checked;
            data.FillPolygon = chkFillPolygon.Checked;
            return true;
        }

        private static decimal Clamp(NumericUpDown spin, double value)
        {
            return Math.Min(spin.Maximum, Math.Max(spin.Minimum, (decimal)value));
        }
    }
}
