using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Entities;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the curved reference tool: the bench polygon, the reference line and the
    /// reference point are taken from what is selected in the plan view, the layout (hole type,
    /// rows, burden and spacing offsets, stagger, directions) from the box. The rows and holes the
    /// calculator lays out are drawn over the view; "Create" adds the holes as one undo step.
    /// </summary>
    public class frmCurvedReferenceWorkbox : XtraForm
    {
        private readonly CurvedReferenceCalculator _Calc = new CurvedReferenceCalculator();
        private readonly ComboBox cboHoleType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown nudRows = DialogRows.Number(1, 1, 1000, 0);
        private readonly NumericUpDown nudBurden = DialogRows.Number(0, -10000, 10000, 3);
        private readonly NumericUpDown nudSpacing = DialogRows.Number(0, -10000, 10000, 3);
        private readonly ComboBox cboStagger = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkSwitchStart = new CheckBox { Text = "Switch line start" };
        private readonly CheckBox chkReverse = new CheckBox { Text = "Reverse direction" };
        private readonly CheckBox chkSwitchFront = new CheckBox { Text = "Switch front row" };
        private readonly Label lblStatus = new Label { Height = 36 };
        private bool _Loading;

        public frmCurvedReferenceWorkbox()
        {
            cboStagger.Items.AddRange(Enum.GetValues(typeof(CurvedReferenceSettings.StaggerType)).Cast<object>().ToArray());
            cboStagger.SelectedIndex = 0;
            DialogRows.Build(this, "Curved Reference", ("Hole type", cboHoleType), ("Rows", nudRows), ("Burden offset", nudBurden),
                ("Spacing offset", nudSpacing), ("Stagger", cboStagger), (null, chkSwitchStart), (null, chkReverse), (null, chkSwitchFront), (null, lblStatus));
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            var btnCreate = AcceptButton as Button;
            btnCreate.Text = "Create";
            btnCreate.DialogResult = DialogResult.None;
            btnCreate.Click += (s, e) => CreateHoles();
            var btnClose = CancelButton as Button;
            btnClose.Text = "Close";
            btnClose.DialogResult = DialogResult.None;
            btnClose.Click += (s, e) => Close();

            EventHandler changed = (s, e) => SettingsChanged();
            cboHoleType.SelectedIndexChanged += changed;
            nudRows.ValueChanged += changed;
            nudBurden.ValueChanged += changed;
            nudSpacing.ValueChanged += changed;
            cboStagger.SelectedIndexChanged += changed;
            chkSwitchStart.CheckedChanged += changed;
            chkReverse.CheckedChanged += changed;
            chkSwitchFront.CheckedChanged += changed;

            // The tool builds the box and sets its owner and tool after construction; the first
            // showing reads the blast's settings and selection.
            Load += (s, e) =>
            {
                CheckExistingSettings();
                CheckStartingSelection();
                CalculateHolePositions();
            };
            FormClosing += (s, e) =>
            {
                // The tool keeps the box and shows it again: closing it hides it and ends the tool.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                    Tool?.Manager?.CloseTool(Tool);
                }
            };
        }

        public IEntityOwner DataOwner { get; set; }
        public SPCurvedReferenceTool Tool { get; set; }

        private SPBlast Blast => DataOwner as SPBlast;

        /// <summary>Lists the blast's hole types again (they may have changed) and keeps the chosen one where it still exists.</summary>
        public void CheckExistingSettings()
        {
            _Loading = true;
            int index = cboHoleType.SelectedIndex;
            cboHoleType.Items.Clear();
            if (Blast != null)
                foreach (HoleDesignData data in Blast.SPDesignData.HoleDefaults)
                    cboHoleType.Items.Add(data.Name);
            cboHoleType.SelectedIndex = cboHoleType.Items.Count == 0 ? -1 : Math.Max(0, Math.Min(index, cboHoleType.Items.Count - 1));
            _Loading = false;
            ReadSettings();
        }

        /// <summary>Takes the polygon, reference line and reference point from what is selected when the tool starts.</summary>
        public void CheckStartingSelection()
        {
            UpdateSelection();
        }

        public void CalculateHolePositions()
        {
            _Calc.CalculateHolePositions();
            ShowStatus();
            // Only the overlay changed: the view is drawn again without a data change.
            Tool?.Manager?.EditView?.RefreshViewImmediate();
        }

        /// <summary>Each selected polygon, open polyline or point replaces the calculator's bench polygon, reference line or reference point.</summary>
        public void UpdateSelection()
        {
            if (DataOwner == null)
                return;
            foreach (BaseEntity entity in DataOwner.Selected().ToList())
                _Calc.UpdateSelection(entity);
            ShowStatus();
            Tool?.Manager?.EditView?.RefreshViewImmediate();
        }

        /// <summary>Draws the rows (dashed blue) and the holes "Create" would add over the plan view.</summary>
        public void AfterRender()
        {
            var glControl = Tool?.Manager?.EditView as EVOpenGLControl;
            if (glControl == null || !Visible)
                return;
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            foreach (EVPolyline row in _Calc.Rows.Where(r => r != null))
                glControl.DrawPolyline(row.CoordsList, EVOpenGLControl.OpenGLLineDrawTypes.Simple, Color.Blue);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            double radius = 3.0 / glControl.PixelsPerMetre();
            foreach (CurvedReferenceBaselineHoleToAdd item in _Calc.Holes)
                glControl.DrawPerpendicularCircle(item._Coords, radius, Color.Black, Color.Empty);
        }

        private void SettingsChanged()
        {
            if (_Loading)
                return;
            ReadSettings();
            CalculateHolePositions();
        }

        private void ReadSettings()
        {
            CurvedReferenceSettings s = _Calc.Settings;
            s.HoleType = cboHoleType.SelectedIndex;
            s.NumRows = (int)nudRows.Value;
            s.BurdenOffset = UnitsMgr.ConvertExternal((double)nudBurden.Value, UnitType.Length);
            s.SpacingOffset = UnitsMgr.ConvertExternal((double)nudSpacing.Value, UnitType.Length);
            s.Stagger = (CurvedReferenceSettings.StaggerType)cboStagger.SelectedItem;
            s.SwitchLineStart = chkSwitchStart.Checked;
            s.ReverseDirection = chkReverse.Checked;
            s.SwitchFrontRow = chkSwitchFront.Checked;
        }

        private void ShowStatus()
        {
            var missing = new List<string>();
            if (_Calc.Polygon == null) missing.Add("bench polygon");
            if (_Calc.ReferenceLine == null) missing.Add("reference line");
            if (_Calc.ReferencePoint == null) missing.Add("reference point");
            lblStatus.Text = missing.Count > 0 ? "Select the " + string.Join(", ", missing)
                : _Calc.Holes.Count + " holes in " + _Calc.Rows.Count(r => r != null) + " rows";
            (AcceptButton as Button).Enabled = _Calc.Holes.Count > 0;
        }

        private void CreateHoles()
        {
            if (Blast == null || !_Calc.HasValidData() || _Calc.Holes.Count == 0)
                return;
            var defaults = Blast.SPDesignData.HoleDefaults[_Calc.Settings.HoleType];
            Blast.UndoManager.BeginTransaction(Text);
            foreach (CurvedReferenceBaselineHoleToAdd item in _Calc.Holes)
            {
                var design = (HoleDesignData)defaults.Clone();
                design.Angle = item._Angle;
                design.Bearing = item._Bearing;
                design.Length = item._Length;
                var hole = new SPHole(new T3DVector(item._Coords), design);
                hole.HoleID = item._HoleID;
                hole.Layer = Blast.LayerManager.LayerByID(2); // Hole layer
                Blast.AddEntity(hole, false);
                hole.DrillHole();
                hole.Invalidate(UndoOperation.UndoOperationType.Add);
                Blast.UndoManager.MarkForAddUndo(hole);
            }
            Blast.UndoManager.CommitTransaction();
            Blast.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            Blast.RefreshViews(false);
        }
    }
}
