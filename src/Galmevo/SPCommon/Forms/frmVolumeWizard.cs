using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the volume tool: the blast's volume calculation (SPVolumeCalc) for the design,
    /// adjusted or actual holes, with the volume of the whole blast, of the selected holes and of each
    /// horizon; the down-hole boundary can be set at a depth below the collars.
    /// </summary>
    public class frmVolumeWizard : XtraForm
    {
        private readonly ComboBoxEdit cbMode = new ComboBoxEdit();
        private readonly CheckEdit checkAtDepth = new CheckEdit { Properties = { Caption = "Boundary at depth" } };
        private readonly SpinEdit spinDepth = new SpinEdit();
        private readonly LabelControl labelBlastVolume = new LabelControl();
        private readonly LabelControl labelSelectedVolume = new LabelControl();
        private readonly ListBox listHorizons = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private bool _Filling;

        public frmVolumeWizard()
        {
            Text = "Volume";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(340, 300);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Holes", cbMode);
            AddRow(table, "", checkAtDepth);
            AddRow(table, "Depth (" + UnitsMgr.UnitStr(UnitType.Length) + ")", spinDepth);
            AddRow(table, "Blast volume", labelBlastVolume);
            AddRow(table, "Selected holes", labelSelectedVolume);
            table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.Controls.Add(listHorizons, 0, table.RowCount - 1);
            table.SetColumnSpan(listHorizons, 2);
            Controls.Add(table);
            cbMode.Dock = spinDepth.Dock = checkAtDepth.Dock = DockStyle.Fill;

            cbMode.Properties.Items.AddRange(new object[] { "Design", "Adjusted", "Actual" });
            cbMode.SelectedIndexChanged += (s, e) => OptionsChanged();
            checkAtDepth.CheckedChanged += (s, e) => OptionsChanged();
            spinDepth.EditValueChanged += (s, e) => OptionsChanged();
            VisibleChanged += (s, e) => { if (Visible) FillFromBlast(); };
            FormClosing += (s, e) =>
            {
                // A user close only hides the workbox, so the tool can show it again.
                if (e.CloseReason != CloseReason.UserClosing) return;
                e.Cancel = true;
                Hide();
            };
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        public SPVolumeTool Tool { get; set; }

        private SPBlast Blast => Tool?.Manager?.EntityOwner as SPBlast ?? BlastContext.Context as SPBlast;

        /// <summary>Shows the blast's current volume options and its volumes.</summary>
        private void FillFromBlast()
        {
            var calc = Blast?.VolumeCalc;
            if (calc == null) return;
            _Filling = true;
            cbMode.SelectedIndex = (int)calc.DesignMode;
            // UpdateSelection shows the boundary at depth afresh.
            checkAtDepth.Enabled = false;
            _Filling = false;
            UpdateSelection();
        }

        /// <summary>
        /// The holes the volumes are taken for and the down-hole boundary go to the blast's volume
        /// calculation, and the views redraw the volumes.
        /// </summary>
        private void OptionsChanged()
        {
            var blast = Blast;
            if (_Filling || blast == null) return;
            spinDepth.Enabled = checkAtDepth.Checked;
            blast.VolumeCalc.DesignMode = (SPVolumeInstance.VolumeMode)Math.Max(0, cbMode.SelectedIndex);
            if (checkAtDepth.Enabled) blast.VolumeCalc.CalculateAtDepth = checkAtDepth.Checked;
            blast.VolumeCalc.DownHoleValue = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDepth.Value), UnitType.Length);
            blast.RefreshViews(false);
            UpdateSelection();
        }

        /// <summary>Shows the volumes of the blast, of its selected holes and of each horizon.</summary>
        public void UpdateSelection()
        {
            var blast = Blast;
            if (blast == null) return;
            var calc = blast.VolumeCalc;
            calc.ForceCalculationIfRequired();
            // Simple volumes take no areas (the calculation holds none), so they have no boundary at
            // depth; it is shown again when a mode with areas is picked.
            bool byArea = calc.VolumeCalculationDepth != SPVolumeInstance.VolumeCalculationDepthType.SimpleVolumes;
            if (byArea && !checkAtDepth.Enabled)
            {
                _Filling = true;
                checkAtDepth.Checked = calc.CalculateAtDepth;
                spinDepth.Value = Convert.ToDecimal(calc.DownHoleValue.Convert(UnitType.Length));
                _Filling = false;
            }
            checkAtDepth.Enabled = byArea;
            spinDepth.Enabled = byArea && checkAtDepth.Checked;
            labelBlastVolume.Text = UnitsMgr.DisplayStrWithUnits(calc.BlastVolume, UnitType.Volume, "N0");
            var selected = blast.GetActiveHoleList(true);
            labelSelectedVolume.Text = selected.Count == 0 ? "None selected"
                : string.Format("{0} ({1} holes)", UnitsMgr.DisplayStrWithUnits(calc.GetHoleVolumes(selected), UnitType.Volume, "N0"), selected.Count);
            listHorizons.Items.Clear();
            foreach (var horizon in calc.HorizonVolumes)
                listHorizons.Items.Add(horizon.Title + ": " + horizon.Volume);
        }
    }
}
