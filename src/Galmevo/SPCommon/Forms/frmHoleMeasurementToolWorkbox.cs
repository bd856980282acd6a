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
    /// The workbox of the hole measurement tool: the distance between two holes of the blast, from
    /// a point at a depth down the From hole to the point of the To hole at that point's elevation
    /// (each along its design line, or its surveyed track when it has one and that is checked). The
    /// measured line can be added to the plan. Holes picked in the view fill From and To in turn.
    /// </summary>
    public class frmHoleMeasurementToolWorkbox : XtraForm
    {
        private readonly ComboBoxEdit cbFromHole = new ComboBoxEdit();
        private readonly ComboBoxEdit cbToHole = new ComboBoxEdit();
        private readonly CheckEdit checkFromActual = new CheckEdit { Properties = { Caption = "Surveyed track" } };
        private readonly CheckEdit checkToActual = new CheckEdit { Properties = { Caption = "Surveyed track" } };
        private readonly CheckEdit checkToHole = new CheckEdit { Properties = { Caption = "Next pick sets the To hole" } };
        private readonly SpinEdit spinAtDepth = new SpinEdit();
        private readonly LabelControl labelDistance = new LabelControl();
        private readonly LabelControl labelStatus = new LabelControl();
        private readonly SimpleButton btnAddToPlan = new SimpleButton { Text = "Add to plan" };
        private readonly SimpleButton btnOK = new SimpleButton { Text = "Close" };

        private SPBlast _Blast;
        private SPHole _FromHole;
        private SPHole _ToHole;
        private T3DVector _LastFromPoint;
        private T3DVector _LastToPoint;
        private double _LastDistance;

        public frmHoleMeasurementToolWorkbox()
        {
            Text = "Hole measurement";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 210);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            AddRow(table, "From hole", cbFromHole, checkFromActual);
            AddRow(table, "To hole", cbToHole, checkToActual);
            AddRow(table, "At depth (" + UnitsMgr.UnitStr(UnitType.Length) + ")", spinAtDepth, checkToHole);
            AddRow(table, "Distance", labelDistance, null);
            AddRow(table, "", labelStatus, null);
            AddRow(table, "", btnAddToPlan, btnOK);
            Controls.Add(table);
            foreach (Control c in new Control[] { cbFromHole, cbToHole, spinAtDepth, labelStatus, checkToHole, checkFromActual, checkToActual })
                c.Dock = DockStyle.Fill;

            cbFromHole.SelectedIndexChanged += (s, e) => HoleChanged();
            cbToHole.SelectedIndexChanged += (s, e) => HoleChanged();
            checkFromActual.CheckedChanged += (s, e) => RefreshMeasurement();
            checkToActual.CheckedChanged += (s, e) => RefreshMeasurement();
            spinAtDepth.EditValueChanged += (s, e) => RefreshMeasurement();
            btnAddToPlan.Click += btnAddToPlan_Click;
            btnOK.Click += (s, e) => Close();
            FormClosing += frmHoleMeasurementToolWorkbox_FormClosing;
            VisibleChanged += (s, e) => { if (Visible) spinAtDepth.EditValue = 0; };
        }

        private static void AddRow(TableLayoutPanel table, string label, Control a, Control b)
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(a, 1, row);
            if (b != null) table.Controls.Add(b, 2, row);
        }

        public SPHoleMeasurementTool Tool { get; set; }

        /// <summary>
        /// A picked hole fills the To hole when "next pick sets the To hole" is checked, else the
        /// From hole, and the check turns over, so successive picks fill From and To in turn.
        /// </summary>
        public SPHole SelectedHole
        {
            get { return checkToHole.Checked ? _ToHole : _FromHole; }
            set
            {
                if (value == null) return;
                var box = checkToHole.Checked ? cbToHole : cbFromHole;
                box.SelectedIndex = ListItemHelperBase<string, SPHole>.FindInList(box.Properties.Items, value);
                checkToHole.Checked = !checkToHole.Checked;
            }
        }

        /// <summary>Fills the hole lists from the current blast; its selected holes fill From and To in turn.</summary>
        public void InitialiseData()
        {
            _Blast = BlastContext.Context as SPBlast;
            if (_Blast == null) return;
            var items = _Blast.Holes().OfType<SPHole>()
                .OrderBy(x => x, Comparer<SPHole>.Create(SPBaseBlast.CompareHoleID))
                .Select(x => new ListItemHelper<SPHole>(x.HoleID, x))
                .ToArray();
            cbFromHole.Properties.Items.Clear();
            cbFromHole.Properties.Items.AddRange(items);
            cbToHole.Properties.Items.Clear();
            cbToHole.Properties.Items.AddRange(items);
            if (items.Length > 0)
            {
                cbFromHole.SelectedIndex = 0;
                cbToHole.SelectedIndex = 0;
            }
            checkToHole.Checked = false;
            foreach (var hole in _Blast.Selected().OfType<SPHole>())
                SelectedHole = hole;
            HoleChanged();
        }

        private void HoleChanged()
        {
            _FromHole = (cbFromHole.SelectedItem as ListItemHelper<SPHole>)?.Payload;
            _ToHole = (cbToHole.SelectedItem as ListItemHelper<SPHole>)?.Payload;
            // The surveyed track can be chosen only for a hole that has one.
            checkFromActual.Enabled = _FromHole?.HasBoretrakData() == true;
            if (!checkFromActual.Enabled) checkFromActual.Checked = false;
            checkToActual.Enabled = _ToHole?.HasBoretrakData() == true;
            if (!checkToActual.Enabled) checkToActual.Checked = false;
            // The depth is measured along the From hole, so it runs to that hole's length.
            if (_FromHole != null)
                spinAtDepth.Properties.MaxValue = Convert.ToDecimal(_FromHole.Length.Convert(UnitType.Length));
            RefreshMeasurement();
        }

        private double GetAtDepth()
        {
            return UnitsMgr.ConvertExternal(Convert.ToDouble(spinAtDepth.Value), UnitType.Length);
        }

        /// <summary>
        /// The From point lies at the depth down the From hole; the To point is where the To hole
        /// passes that point's elevation, so the measured line is level.
        /// </summary>
        private void RefreshMeasurement()
        {
            _LastFromPoint = null;
            _LastToPoint = null;
            _LastDistance = 0;
            labelStatus.Text = "";
            if (_FromHole != null && _ToHole != null && _FromHole != _ToHole)
            {
                _LastFromPoint = checkFromActual.Checked
                    ? _FromHole.GetPointDownHole(GetAtDepth(), true)
                    : T3DVector.FindIntermediateAtStep(_FromHole.DesignCoords ?? _FromHole.Coords, _FromHole.ToePt, GetAtDepth());
                if (_LastFromPoint != null)
                    _LastToPoint = _ToHole.CalculatePointAtElevation(_LastFromPoint.Z, checkToActual.Checked);
                if (_LastToPoint == null)
                    labelStatus.Text = _ToHole.LastError ?? "The To hole does not reach that elevation.";
                else
                    _LastDistance = T3DVector.Distance3D(_LastFromPoint, _LastToPoint);
            }
            labelDistance.Text = _LastToPoint != null
                ? UnitsMgr.DisplayStrWithUnits(_LastDistance, UnitType.Length, "f2")
                : "No distance";
            btnAddToPlan.Enabled = _LastToPoint != null && _LastDistance != 0.0;
        }

        private void btnAddToPlan_Click(object sender, EventArgs e)
        {
            if (_LastFromPoint == null || _LastToPoint == null)
            {
                XtraMessageBox.Show("There is no measured line to add.");
                return;
            }
            var taggedLine = new TaggedLineClass(_LastFromPoint, _LastToPoint, _Blast.LayerManager.DefaultLayer);
            taggedLine.DisplayText = string.Format("{0} at {1} depth",
                UnitsMgr.DisplayStrWithUnits(_LastDistance, UnitType.Length, "f2"),
                UnitsMgr.DisplayStrWithUnits(GetAtDepth(), UnitType.Length, "f2"));
            _Blast.UndoManager.BeginTransaction("Add hole measurement");
            try
            {
                _Blast.AddEntity(taggedLine, false);
                _Blast.UndoManager.MarkForAddUndo(taggedLine);
                _Blast.LayerManager.DefaultLayer.Visible = true;
                _Blast.IsDirty = true;
                _Blast.UndoManager.CommitTransaction();
            }
            catch (Exception) { _Blast.UndoManager.AbortTransaction(); throw; }
            _Blast.RefreshViews();
        }

        /// <summary>A user close only hides the workbox, so the tool can show it again.</summary>
        private void frmHoleMeasurementToolWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
            Owner?.Focus();
        }
    }
}
