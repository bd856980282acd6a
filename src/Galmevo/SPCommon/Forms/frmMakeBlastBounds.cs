using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Tool window that makes the blast boundary from the holes: an outline offset round the
    /// collars (or collars and toes), either the same distance all round or stretched along a
    /// bearing, and smoothed as tightly as asked. The outlines go onto the outlines layer as
    /// polygons, where the blast takes them as its user bounds.
    /// </summary>
    public class frmMakeBlastBounds : XtraForm
    {
        /// <summary>How closely the smoothed outline follows the holes.</summary>
        public enum SmoothTightness
        {
            Default,
            Low,
            Medium,
            High
        }

        private readonly SPBlast _Blast;
        private bool _ForcedClose;

        private readonly SpinEdit _Offset = new SpinEdit();
        private readonly CheckEdit _Skewed = new CheckEdit();
        private readonly SpinEdit _Bearing = new SpinEdit();
        private readonly SpinEdit _MinorOffset = new SpinEdit();
        private readonly ComboBoxEdit _Tightness = new ComboBoxEdit();
        private readonly CheckEdit _CollarOnly = new CheckEdit();
        private readonly SimpleButton _Create = new SimpleButton();
        private readonly SimpleButton _Close = new SimpleButton();

        public frmMakeBlastBounds(SPBlast blast)
        {
            _Blast = blast;
            Text = Properties.StrResources.stCreateBlastBounds;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };
            AddRow(table, "Offset", _Offset);
            _Skewed.Text = "Skewed along bearing";
            AddRow(table, "", _Skewed);
            AddRow(table, "Bearing", _Bearing);
            AddRow(table, "Offset across bearing", _MinorOffset);
            _Tightness.Properties.Items.AddRange(Enum.GetNames(typeof(SmoothTightness)));
            _Tightness.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            _Tightness.SelectedIndex = 0;
            AddRow(table, "Smoothing", _Tightness);
            _CollarOnly.Text = "Collars only";
            _CollarOnly.Checked = true;
            AddRow(table, "", _CollarOnly);
            _Create.Text = "Create";
            _Close.Text = "Close";
            AddRow(table, "", _Create);
            AddRow(table, "", _Close);
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _Offset.Value = 5;
            _MinorOffset.Value = 5;
            _Skewed.CheckedChanged += (s, e) => UpdateEnableState();
            _Create.Click += (s, e) => CreateBounds();
            _Close.Click += (s, e) => Close();
            UpdateEnableState();
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control edit)
        {
            table.Controls.Add(new LabelControl { Text = caption, AutoSizeMode = LabelAutoSizeMode.Horizontal });
            table.Controls.Add(edit);
        }

        private void UpdateEnableState()
        {
            _Bearing.Enabled = _Skewed.Checked;
            _MinorOffset.Enabled = _Skewed.Checked;
        }

        /// <summary>The offset along the bearing (or all round), in internal length units.</summary>
        public double Offset
        {
            get { return UnitsMgr.ConvertExternal((double)_Offset.Value, UnitType.Length); }
        }

        public SmoothTightness Tightness
        {
            get { return (SmoothTightness)Math.Max(0, _Tightness.SelectedIndex); }
        }

        /// <summary>Makes the outlines of the current settings (null when the holes give none).</summary>
        public List<EVPolyline> MakeBounds()
        {
            IEnumerable<T3DVector> pts = _Blast.Holes().Select(x => x.Coords);
            if (!_CollarOnly.Checked)
                pts = pts.Concat(_Blast.Holes().Select(x => x.ToePt));
            List<T3DVector> points = pts.ToList();
            if (points.Count == 0 || Offset <= 0)
                return null;
            if (!_Skewed.Checked)
                return _Blast.MakeSymmetricalBlastBounds(points, Offset, Tightness);
            double minor = UnitsMgr.ConvertExternal((double)_MinorOffset.Value, UnitType.Length);
            if (minor <= 0)
                return null;
            return _Blast.MakeSkewedBlastBounds(points, (double)_Bearing.Value, Offset, minor, Tightness);
        }

        private void CreateBounds()
        {
            List<EVPolyline> bounds = MakeBounds();
            if (bounds == null || bounds.Count == 0)
                return;
            ILayer layer = _Blast.LayerManager.LayerByID((int)LayerID.OutLines);
            _Blast.UndoManager.BeginTransaction(Text);
            foreach (EVPolyline bound in bounds)
            {
                var poly = new PolylineClass(PolylineClassType.Polygon, layer, bound.CoordsList);
                _Blast.AddEntity(poly);
                _Blast.UndoManager.MarkForAddUndo(poly);
                poly.InvalidateDisplay();
            }
            _Blast.UndoManager.CommitTransaction();
        }

        /// <summary>Closes the window for good (the main window drops it when the project closes).</summary>
        public void ForceClose()
        {
            _ForcedClose = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closed by the user the window only hides, so it keeps its settings for the next use.
            if (!_ForcedClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
