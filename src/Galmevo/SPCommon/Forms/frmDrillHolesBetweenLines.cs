/*
 * Implements the workbox of the holes-between-lines tool. UpdateSelection picks the collar and toe
 * polylines from the blast's selection and updates the hole-count label. CreateHoles walks both
 * lines at the same fractions of their lengths, spaced by the entered distance along the collar
 * line. Each pair of points becomes one hole of the primary design, and all holes are added in one
 * undo transaction. The form is only hidden when the user closes it.
 */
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
    /// The workbox of the drill-holes-between-lines tool: of two selected polylines the first
    /// gives the collars and the second the toes. "Create" puts holes of the primary design along
    /// the collar line at the entered spacing, each drilled to the point as far along the toe line
    /// (by fraction of its length), as one undo step.
    /// </summary>
    public class frmDrillHolesBetweenLines : XtraForm
    {
        private readonly Label lblLines = new Label { AutoSize = true };
        /// <summary>
        /// The spacing is in display units; it is converted with UnitsMgr.ConvertExternal before it
        /// is measured against line lengths.
        /// </summary>
        private readonly NumericUpDown spnSpacing = new NumericUpDown { DecimalPlaces = 2, Minimum = 0.01M, Maximum = 10000, Value = 3, Increment = 0.1M };
        private readonly CheckBox chkSwap = new CheckBox { Text = "Swap collar and toe lines", AutoSize = true };
        private readonly Button btnCreate = new Button { Text = "Create" };
        /// <summary>
        /// Both lines are null unless exactly two usable polylines are selected; HoleCount and
        /// CreateHoles depend on that.
        /// </summary>
        private PolylineClass _CollarLine, _ToeLine;

        public frmDrillHolesBetweenLines()
        {
            Text = StrResources.stDrillHolesBetweenLinesTool;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(280, 170);
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(lblLines);
            table.SetColumnSpan(lblLines, 2);
            table.Controls.Add(new Label { Text = "Spacing", AutoSize = true });
            table.Controls.Add(spnSpacing);
            table.Controls.Add(chkSwap);
            table.SetColumnSpan(chkSwap, 2);
            table.Controls.Add(btnCreate);
            Controls.Add(table);
            btnCreate.Click += (s, e) => CreateHoles();
            chkSwap.CheckedChanged += (s, e) => UpdateSelection();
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

        public SPHoleBetweenLinesTool Tool { get; set; }

        public SPBlast Blast { get; set; }

        /// <summary>Takes the first two selected polylines as the collar and toe lines.</summary>
        public void UpdateSelection()
        {
            // Polylines with fewer than two points are ignored. Of the rest only the first two are
            // used, and a null Blast gives an empty list.
            var lines = Blast?.Selected().OfType<PolylineClass>().Where(p => p.Count >= 2).Take(2).ToList() ?? new List<PolylineClass>();
            // Swap reverses which of the two selected lines gives the collars and which gives the
            // toes.
            _CollarLine = lines.Count == 2 ? lines[chkSwap.Checked ? 1 : 0] : null;
            _ToeLine = lines.Count == 2 ? lines[chkSwap.Checked ? 0 : 1] : null;
            AfterRender();
        }

        /// <summary>After each drawing of the view the workbox shows how many holes "Create" would make.</summary>
        public void AfterRender()
        {
            int n = HoleCount();
            btnCreate.Enabled = n > 0;
            lblLines.Text = n > 0 ? n + " holes" : "Select the collar line, then the toe line";
        }

        private int HoleCount()
        {
            if (_CollarLine == null || _ToeLine == null)
                return 0;
            // Count = floor(collar length / spacing) + 1, so both ends get a hole when the length
            // is an exact multiple of the spacing. For example, a 10 m line at 3 m spacing gives 3
            // + 1 = 4 holes, at 0, 3, 6 and 9 m. A collar line of zero length still gives one
            // hole.
            return (int)(LineLength(_CollarLine.CoordsList) / UnitsMgr.ConvertExternal((double)spnSpacing.Value, UnitType.Length)) + 1;
        }

        /// <summary>
        /// Sums the 3D lengths of the segments; a line with fewer than two points gives 0.
        /// </summary>
        private static double LineLength(List<T3DVector> points)
        {
            double length = 0;
            for (int i = 1; i < points.Count; i++)
                length += T3DVector.Distance3D(points[i - 1], points[i]);
            return length;
        }

        /// <summary>The point the given fraction (0 to 1) of the way along the line.</summary>
        private static T3DVector PointAt(List<T3DVector> points, double fraction)
        {
            // Remaining distance to walk. For example, points (0,0,0), (4,0,0), (4,3,0) have a
            // length of 7, so fraction 0.5 gives 3.5. The first segment (4) holds it at t = 0.875,
            // which gives the point (3.5,0,0).
            double left = LineLength(points) * fraction;
            for (int i = 1; i < points.Count; i++)
            {
                double seg = T3DVector.Distance3D(points[i - 1], points[i]);
                // Zero-length segments are skipped, which also avoids dividing by zero.
                if (left <= seg && seg > 0)
                {
                    double t = left / seg;
                    return new T3DVector(points[i - 1].X + (points[i].X - points[i - 1].X) * t,
                        points[i - 1].Y + (points[i].Y - points[i - 1].Y) * t,
                        points[i - 1].Z + (points[i].Z - points[i - 1].Z) * t);
                }
                left -= seg;
            }
            // If rounding leaves distance over after the last segment, the end point is returned;
            // a single-point line also lands here.
            return new T3DVector(points[points.Count - 1]);
        }

        private void CreateHoles()
        {
            int n = HoleCount();
            if (n == 0 || Blast == null)
                return;
            double length = LineLength(_CollarLine.CoordsList);
            double spacing = UnitsMgr.ConvertExternal((double)spnSpacing.Value, UnitType.Length);
            var design = (HoleDesignData)Blast.SPDesignData.HoleDefaults.PrimaryDesignData().Clone();
            Blast.UndoManager.BeginTransaction(StrResources.stDrillHolesBetweenLinesTool);
            for (int i = 0; i < n; i++)
            {
                // The fraction is capped at 1 and is 0 for a zero-length collar line. The toe uses
                // the same fraction of its own length, so the two lines may differ in length. For
                // example, with 4 holes on 10 m at 3 m spacing, the fractions are 0, 0.3, 0.6 and
                // 0.9.
                double fraction = length > 0 ? System.Math.Min(1.0, i * spacing / length) : 0;
                var collar = PointAt(_CollarLine.CoordsList, fraction);
                var toe = PointAt(_ToeLine.CoordsList, fraction);
                // A collar and toe at the same point cannot define a hole, so that position is
                // skipped, and no hole ID is used up for it.
                if (T3DVector.Distance3D(collar, toe) <= 0)
                    continue;
                var hole = new SPHole(collar, design);
                hole.HoleID = Blast.SPDesignData.NextHoleID;
                // The next ID is advanced after each hole, so the holes made in one run get
                // successive IDs.
                Blast.SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(Blast.SPDesignData.NextHoleID, 1);
                hole.Layer = Blast.LayerManager.LayerByID(2);
                Blast.AddEntity(hole, false);
                // The hole is added to the blast before it is drilled between the two points, and
                // is then marked for add-undo within the open transaction.
                hole.DrillHole(collar, toe);
                hole.Invalidate(UndoOperation.UndoOperationType.Add);
                Blast.UndoManager.MarkForAddUndo(hole);
            }
            Blast.UndoManager.CommitTransaction();
            // After the commit the markout is invalidated and the views redrawn once, not once per
            // hole.
            Blast.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
            Blast.RefreshViews(false);
        }
    }
}
