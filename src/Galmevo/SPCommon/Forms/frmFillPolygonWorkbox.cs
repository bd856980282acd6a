using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The workbox of the fill-polygon tool: the selected closed polygon is filled with a pattern
    /// of holes of the chosen hole type. Rows run along the pattern bearing, one burden apart;
    /// holes lie one spacing apart along each row (every second row moved on by half a spacing
    /// when staggered). The grid starts at the corner of the polygon's extent in pattern
    /// directions, moved in by the boundary offset, and keeps the points inside the polygon that
    /// are at least the offset from its edges (points on the edges count as inside). The holes are
    /// drawn over the view; "Create" adds them as one undo step.
    /// </summary>
    public class frmFillPolygonWorkbox : XtraForm
    {
        private readonly ComboBox cboHoleType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown nudBurden = DialogRows.Number(3, 0.01, 10000, 3);
        private readonly NumericUpDown nudSpacing = DialogRows.Number(3, 0.01, 10000, 3);
        private readonly NumericUpDown nudBearing = DialogRows.Number(90, 0, 360, 1);
        private readonly CheckBox chkStaggered = new CheckBox { Text = "Staggered" };
        private readonly NumericUpDown nudOffset = DialogRows.Number(0, 0, 10000, 3);
        private readonly Label lblStatus = new Label { Height = 36 };
        private readonly List<T3DVector> _Holes = new List<T3DVector>();
        private List<T3DVector> _Polygon;
        private bool _Loading;

        public frmFillPolygonWorkbox()
        {
            DialogRows.Build(this, StrResources.stFillPolygonTool, ("Hole type", cboHoleType), ("Burden", nudBurden), ("Spacing", nudSpacing),
                ("Pattern bearing", nudBearing), (null, chkStaggered), ("Offset from boundary", nudOffset), (null, lblStatus));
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

            // A new hole type brings its own burden, spacing and stagger.
            cboHoleType.SelectedIndexChanged += (s, e) => { if (!_Loading) { ReadHoleType(); CalculateHolePositions(); } };
            EventHandler changed = (s, e) => { if (!_Loading) CalculateHolePositions(); };
            nudBurden.ValueChanged += changed;
            nudSpacing.ValueChanged += changed;
            nudBearing.ValueChanged += changed;
            chkStaggered.CheckedChanged += changed;
            nudOffset.ValueChanged += changed;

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
        public SPFillPolygonTool Tool { get; set; }

        private SPBlast Blast => DataOwner as SPBlast;

        /// <summary>Lists the blast's hole types again (they may have changed), keeps the chosen one where it still exists and takes its burden, spacing and stagger.</summary>
        public void CheckExistingSettings()
        {
            _Loading = true;
            int index = cboHoleType.SelectedIndex;
            cboHoleType.Items.Clear();
            if (Blast != null)
                foreach (HoleDesignData data in Blast.SPDesignData.HoleDefaults)
                    cboHoleType.Items.Add(data.Name);
            cboHoleType.SelectedIndex = cboHoleType.Items.Count == 0 ? -1 : Math.Max(0, Math.Min(index, cboHoleType.Items.Count - 1));
            ReadHoleType();
            _Loading = false;
        }

        /// <summary>Takes the polygon from what is selected when the tool starts.</summary>
        public void CheckStartingSelection()
        {
            UpdateSelection();
        }

        /// <summary>Lays the pattern out in the polygon and shows how many holes "Create" would add.</summary>
        public void CalculateHolePositions()
        {
            _Holes.Clear();
            double burden = UnitsMgr.ConvertExternal((double)nudBurden.Value, UnitType.Length);
            double spacing = UnitsMgr.ConvertExternal((double)nudSpacing.Value, UnitType.Length);
            double offset = UnitsMgr.ConvertExternal((double)nudOffset.Value, UnitType.Length);
            double bearing = UnitsMgr.ConvertExternal((double)nudBearing.Value, UnitType.Bearing);
            if (_Polygon != null && burden > 0 && spacing > 0)
            {
                const double tol = 0.001;
                // Along a row (the bearing, clockwise from north) and across to the next row.
                double ux = Math.Sin(bearing), uy = Math.Cos(bearing), vx = -uy, vy = ux;
                double uMin = _Polygon.Min(p => p.X * ux + p.Y * uy), uMax = _Polygon.Max(p => p.X * ux + p.Y * uy);
                double vMin = _Polygon.Min(p => p.X * vx + p.Y * vy), vMax = _Polygon.Max(p => p.X * vx + p.Y * vy);
                double z = _Polygon.Average(p => p.Z);
                var flat = _Polygon.Select(p => new T3DVector(p.X, p.Y, 0)).ToList();
                for (int row = 0; vMin + offset + row * burden <= vMax - offset + tol; row++)
                {
                    double v = vMin + offset + row * burden;
                    double u = uMin + offset + (chkStaggered.Checked && row % 2 == 1 ? spacing / 2 : 0);
                    for (; u <= uMax - offset + tol; u += spacing)
                    {
                        var pt = new T3DVector(u * ux + v * vx, u * uy + v * vy, 0);
                        if (!EVGeometricAlgor.Is2DPtInside(flat, pt, tol))
                            continue;
                        if (offset > 0 && Enumerable.Range(0, flat.Count).Any(i => EVGeometricAlgor.DistancePointToLineSegment(pt, flat[i], flat[(i + 1) % flat.Count]) < offset - tol))
                            continue;
                        _Holes.Add(new T3DVector(pt.X, pt.Y, z));
                    }
                }
            }
            ShowStatus();
            // Only the overlay changed: the view is drawn again without a data change.
            Tool?.Manager?.EditView?.RefreshViewImmediate();
        }

        /// <summary>The first selected closed polyline becomes the polygon to fill.</summary>
        public void UpdateSelection()
        {
            if (DataOwner == null)
                return;
            var polygon = DataOwner.Selected().OfType<PolylineClass>().FirstOrDefault(p => p.Closed && p.Count >= 3);
            _Polygon = polygon == null ? null : new List<T3DVector>(polygon.CoordsList);
            CalculateHolePositions();
        }

        /// <summary>Draws the holes "Create" would add over the plan view.</summary>
        public void AfterRender()
        {
            var glControl = Tool?.Manager?.EditView as EVOpenGLControl;
            if (glControl == null || !Visible)
                return;
            double radius = 3.0 / glControl.PixelsPerMetre();
            foreach (T3DVector hole in _Holes)
                glControl.DrawPerpendicularCircle(hole, radius, Color.Black, Color.Empty);
        }

        private void ReadHoleType()
        {
            if (Blast == null || cboHoleType.SelectedIndex < 0)
                return;
            HoleDesignData data = Blast.SPDesignData.HoleDefaults[cboHoleType.SelectedIndex];
            bool loading = _Loading;
            _Loading = true;
            nudBurden.Value = Math.Max(nudBurden.Minimum, Math.Min(nudBurden.Maximum, (decimal)UnitsMgr.Convert(data.Burden, UnitType.Length)));
            nudSpacing.Value = Math.Max(nudSpacing.Minimum, Math.Min(nudSpacing.Maximum, (decimal)UnitsMgr.Convert(data.Spacing, UnitType.Length)));
            chkStaggered.Checked = data.Staggered;
            _Loading = loading;
        }

        private void ShowStatus()
        {
            lblStatus.Text = _Polygon == null ? StrResources.stFillPolygonNoStatus
                : _Holes.Count == 0 ? StrResources.stFillPolygonNothingToAdd
                : string.Format(StrResources.stFillPolygonStatus, _Holes.Count);
            (AcceptButton as Button).Enabled = _Holes.Count > 0;
        }

        private void CreateHoles()
        {
            if (Blast == null || cboHoleType.SelectedIndex < 0 || _Holes.Count == 0)
                return;
            var defaults = Blast.SPDesignData.HoleDefaults[cboHoleType.SelectedIndex];
            Blast.UndoManager.BeginTransaction(Text);
            foreach (T3DVector location in _Holes)
                SPHole.AddHole(Blast, new T3DVector(location), (HoleDesignData)defaults.Clone(), Guid.Empty, false);
            Blast.UndoManager.CommitTransaction();
            Blast.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            Blast.RefreshViews(false);
        }
    }
}
