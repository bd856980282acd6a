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
    /// The workbox of the advanced EBS timing line tool: swipe mode, the two quadrant angles (in
    /// radians) that the tool turns its timing lines by, and what a line takes (horizon, start
    /// offset, burden relief, whether manually timed holes are retimed); "Add" makes the line the
    /// tool has traced once it is ready.
    /// </summary>
    public class frmEBSAdvTimingAddBox : XtraForm
    {
        private readonly CheckBox chkSwipe = new CheckBox { Text = "Swipe", AutoSize = true };
        private readonly NumericUpDown spnQuad1 = new NumericUpDown { DecimalPlaces = 1, Maximum = 89 };
        private readonly NumericUpDown spnQuad2 = new NumericUpDown { DecimalPlaces = 1, Maximum = 89 };
        private readonly NumericUpDown spnHorizon = new NumericUpDown { Maximum = 1000 };
        private readonly NumericUpDown spnOffset = new NumericUpDown { DecimalPlaces = 1, Maximum = 100000 };
        private readonly NumericUpDown spnRelief = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000 };
        private readonly CheckBox chkManual = new CheckBox { Text = "Apply to manually timed holes", AutoSize = true };
        private readonly Button btnAdd = new Button { Text = "Add", Enabled = false };

        public frmEBSAdvTimingAddBox()
        {
            Text = "EBS timing";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 280;
            Height = 280;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(chkSwipe);
            table.SetColumnSpan(chkSwipe, 2);
            AddRow(table, "Angle 1 (°)", spnQuad1);
            AddRow(table, "Angle 2 (°)", spnQuad2);
            AddRow(table, "Horizon", spnHorizon);
            AddRow(table, "Start offset (ms)", spnOffset);
            AddRow(table, "Burden relief (ms/m)", spnRelief);
            table.Controls.Add(chkManual);
            table.SetColumnSpan(chkManual, 2);
            // The tool follows the swipe mode and shows the angles as they are changed here.
            chkSwipe.CheckedChanged += (s, e) => { if (Tool != null) { Tool.SwipeMode = chkSwipe.Checked; Tool.UpdateTool(); } };
            spnQuad1.ValueChanged += (s, e) => Tool?.UpdateTool();
            spnQuad2.ValueChanged += (s, e) => Tool?.UpdateTool();
            btnAdd.Click += (s, e) => AddLine();
            table.Controls.Add(btnAdd);
            Controls.Add(table);
            VisibleChanged += (s, e) =>
            {
                // Each showing starts from the blast's EBS tool settings.
                if (Visible && BlastContext.Context != null)
                {
                    spnHorizon.Value = Math.Max(0, Math.Min(spnHorizon.Maximum, BlastContext.Context.ActiveHorizon));
                    spnOffset.Value = (decimal)Math.Max(0, Math.Min(100000, BlastContext.Context.SPDesignData.EBSToolStartOffset));
                    spnRelief.Value = (decimal)Math.Max(0, Math.Min(1000, BlastContext.Context.SPDesignData.EBSToolRelief));
                }
            };
            FormClosing += (s, e) =>
            {
                // Closing by the user only hides the workbox; the tool closes it for good.
                if (e.CloseReason == CloseReason.UserClosing)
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

        /// <summary>Makes the traced line with the entered values and starts the next one.</summary>
        private void AddLine()
        {
            if (Tool == null || !Tool.Ready)
                return;
            Tool.AddLine((int)spnHorizon.Value, (double)spnOffset.Value, (double)spnRelief.Value,
                Convert.ToDouble(spnQuad1.Value), Convert.ToDouble(spnQuad2.Value), chkManual.Checked);
            Tool.ResetTool();
        }

        public SPEBSAdvTimingLineTool Tool { get; set; }

        public bool SwipeMode
        {
            get { return chkSwipe.Checked; }
            set { chkSwipe.Checked = value; }
        }

        /// <summary>Angle of the first quadrant, entered in degrees, given in radians.</summary>
        public double Quad1Angle
        {
            get { return Convert.ToDouble(spnQuad1.Value) * Math.PI / 180.0; }
        }

        /// <summary>Angle of the second quadrant, entered in degrees, given in radians.</summary>
        public double Quad2Angle
        {
            get { return Convert.ToDouble(spnQuad2.Value) * Math.PI / 180.0; }
        }

        /// <summary>Brings the controls up to date after the tool changed its state: a line is added once the tool is ready.</summary>
        public void UpdateForm()
        {
            btnAdd.Enabled = Tool != null && Tool.Ready;
            Refresh();
        }
    }
}
