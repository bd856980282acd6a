/*
 * Draws a plan of the blast's holes and marks where each hole crosses one horizontal level, with a
 * number box above the drawing for choosing that level. The holes are read fresh from the owning
 * blast every time they are needed. The box shows the level in display units, and the field stores
 * it in the units the blast uses. Until someone sets a level, the window keeps using the midpoint
 * between the highest and lowest hole end. Painting calls Cuts, which interpolates along each hole
 * between its collar and its toe.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using QuateLio;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing a horizontal slice through the blast at a level, in plan: the collars
    /// of the holes and where each hole crossing the level cuts it. The window is itself the view the
    /// blast updates.
    /// </summary>
    public class frmHorizontalSliceView : FloatingViewForm, IDataView
    {
        private readonly Panel _Plan = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly NumericUpDown _LevelEdit = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 2, Minimum = -100000, Maximum = 100000 };
        /// <summary>
        /// Null means no level has been chosen yet, so Level returns the computed midpoint.
        /// </summary>
        private double? _Level;

        public frmHorizontalSliceView() : base("Horizontal Slice View")
        {
            // The drawing is done with GDI+ on a plain panel, which takes the place of the base
            // form's GL control.
            Controls.Remove(glControl);
            Controls.Add(_Plan);
            Controls.Add(_LevelEdit);
            _Plan.Paint += Plan_Paint;
            _Plan.Resize += (s, e) => _Plan.Invalidate();
            // Fires for typed edits and for any code that assigns _LevelEdit.Value, so each
            // assignment also sets _Level.
            _LevelEdit.ValueChanged += (s, e) => { _Level = UnitsMgr.ConvertExternal((double)_LevelEdit.Value, UnitType.Length); _Plan.Invalidate(); };
        }

        /// <summary>
        /// Builds a new list on every read, and gives an empty list when DataOwner is not an
        /// SPBaseBlast.
        /// </summary>
        private List<BaseHole> Holes => (DataOwner as SPBaseBlast)?.Holes().ToList() ?? new List<BaseHole>();

        /// <summary>The level sliced (RL, m); until one is set, halfway between the highest collar and the lowest toe.</summary>
        public double Level
        {
            get
            {
                if (_Level.HasValue || Holes.Count == 0)
                    return _Level ?? 0.0;
                // For example, collars at Z 100 and 102 with toes at 90 and 88 give (102 + 88) / 2
                // = 95.
                return (Holes.Max(h => Math.Max(h.Coords.Z, h.ToePt.Z)) + Holes.Min(h => Math.Min(h.Coords.Z, h.ToePt.Z))) / 2.0;
            }
            set
            {
                _Level = value;
                // This assignment raises ValueChanged, which sets _Level again from the converted
                // box value. NumericUpDown throws if the value falls outside ±100000.
                _LevelEdit.Value = (decimal)UnitsMgr.Convert(value, UnitType.Length);
            }
        }

        /// <summary>Where each hole crossing the level cuts it.</summary>
        public List<KeyValuePair<BaseHole, T3DVector>> Cuts()
        {
            double level = Level;
            var cuts = new List<KeyValuePair<BaseHole, T3DVector>>();
            foreach (BaseHole hole in Holes)
            {
                T3DVector collar = hole.Coords, toe = hole.ToePt;
                // Horizontal holes are skipped so the division below cannot be by zero. A level
                // exactly at a collar or toe still counts as a cut.
                if (collar.Z == toe.Z || level > Math.Max(collar.Z, toe.Z) || level < Math.Min(collar.Z, toe.Z))
                    continue;
                // f is the fraction of the way from collar to toe. For collar Z 100, toe Z 90 and
                // level 95, f = 0.5, so collar X 10 and toe X 12 give X 11.
                double f = (level - collar.Z) / (toe.Z - collar.Z);
                cuts.Add(new KeyValuePair<BaseHole, T3DVector>(hole, new T3DVector(collar.X + f * (toe.X - collar.X), collar.Y + f * (toe.Y - collar.Y), level)));
            }
            return cuts;
        }

        private void Plan_Paint(object sender, PaintEventArgs e)
        {
            List<BaseHole> holes = Holes;
            e.Graphics.DrawString(UnitsMgr.DisplayStrWithUnits(Level, UnitType.Length, "f2"), Font, Brushes.Black, 4, 4);
            if (holes.Count == 0)
                return;
            // The plan is scaled to take in every collar and toe, north up.
            var points = holes.SelectMany(h => new[] { h.Coords, h.ToePt }).ToList();
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            // Leaves a 30-pixel margin on each side and takes the smaller scale so both axes keep
            // the same scale. For example, a 460×360 panel with spans of 100 and 50 gives
            // min(400/100, 300/50) = 4 px per unit. The floor of 1 covers holes that all share one
            // X or Y.
            double scale = Math.Min((_Plan.Width - 60) / Math.Max(maxX - minX, 1.0), (_Plan.Height - 60) / Math.Max(maxY - minY, 1.0));
            // Screen Y grows downward, so Y is subtracted from the bottom margin to put north at
            // the top.
            PointF ToScreen(T3DVector p) => new PointF((float)(30 + (p.X - minX) * scale), (float)(_Plan.Height - 30 - (p.Y - minY) * scale));
            foreach (BaseHole hole in holes)
            {
                PointF c = ToScreen(hole.Coords);
                // Every collar gets a grey ring. The red dots that follow mark only the holes that
                // cross the level.
                e.Graphics.DrawEllipse(Pens.Gray, c.X - 4, c.Y - 4, 8, 8);
            }
            foreach (var cut in Cuts())
            {
                PointF c = ToScreen(cut.Value);
                e.Graphics.FillEllipse(Brushes.Red, c.X - 4, c.Y - 4, 8, 8);
                e.Graphics.DrawString(cut.Key.HoleID, Font, Brushes.Black, c.X + 5, c.Y + 5);
            }
        }

        public override IDataView Viewer => this;

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }

        #region IDataView Members

        public ToolManager ToolManager { get; set; }

        /// <summary>
        /// Nothing is cached, so there is nothing to invalidate here. Each paint reads the holes
        /// again.
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
        }

        public void RefreshView()
        {
            if (!_Level.HasValue && Holes.Count > 0)
            {
                // Shows the current midpoint in the box. The ValueChanged handler would store it
                // as a fixed level, so the next line clears it again to keep following the holes.
                _LevelEdit.Value = (decimal)UnitsMgr.Convert(Level, UnitType.Length);
                _Level = null;
            }
            _Plan.Invalidate();
        }

        #endregion
    }
}
