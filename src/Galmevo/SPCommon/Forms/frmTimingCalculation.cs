using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// A floating view of the blast's timing: contours of equal firing time, the direction of first
    /// movement, or the burden relief (ms per metre between neighbouring holes).
    /// </summary>
    public partial class frmTimingCalculation : XtraForm
    {
        public enum TimingCalculationMode
        {
            BurdenRelief,
            TimingContours,
            FirstMovement
        }

        private readonly TimingCalculationMode _Mode;
        private readonly EVOpenGLControl glControl = new EVOpenGLControl();
        private IEntityOwner _DataOwner;

        /// <summary>The main window's view, which this window follows.</summary>
        public Control _ParentWindow;

        public frmTimingCalculation(TimingCalculationMode mode)
        {
            _Mode = mode;
            Text = mode.ToString();
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Width = 420;
            Height = 420;
            glControl.Dock = DockStyle.Fill;
            glControl.AfterRender += RenderTiming;
            Controls.Add(glControl);
        }

        /// <summary>
        /// Draws over the blast, by the window's mode, what the blast's timing calculation gives, as
        /// the print methods below draw it: the triangles coloured by their relief, the lines of
        /// equal firing time, or the first movement arrows (their settings as the print reads them).
        /// </summary>
        private void RenderTiming(EVOpenGLControl gl)
        {
            if (!(_DataOwner is SPBaseBlast blast) || blast.DelaunayCalc?.Delaunay == null)
                return;
            EVIETimingDelaunay del = blast.DelaunayCalc.Delaunay;
            var triangles = del.Triangles.OfType<EVIETimingDelTriangle>().Where(t => t.Valid && del.IsInternal(t)).ToList();
            switch (_Mode)
            {
                case TimingCalculationMode.BurdenRelief:
                    double maxSlope = AppUtils.UserData.asDouble("TimingCalculation/MaxSlope", -1);
                    double max = maxSlope > 0 ? maxSlope : del.MaxSlope;
                    foreach (var tri in triangles)
                        gl.DrawPolygon(new[] { del.Vertices[tri.v[1]], del.Vertices[tri.v[2]], del.Vertices[tri.v[3]] }, ReliefColor(tri.slope, max));
                    break;
                case TimingCalculationMode.TimingContours:
                    if (del.Zvalues.Length < 3)
                        return;
                    double min = del.Zvalues[0], top = del.Zvalues[del.Zvalues.Length - 1];
                    double interval = AppUtils.UserData.asBool("TimingCalculation/AutoContour", true) ? (top - min) / 10.0 : AppUtils.UserData.asDouble("TimingCalculation/ContourInterval", 100);
                    if (interval <= 0)
                        return;
                    for (double level = Math.Ceiling(min / interval) * interval; level <= top; level += interval)
                    {
                        var lines = new List<EVPolyline>();
                        del.CalcZContour(level, 0.001, lines);
                        foreach (var line in lines.Where(l => l.CoordsList.Count > 1))
                            gl.DrawPolyline(line.CoordsList.ToList(), EVOpenGLControl.OpenGLLineDrawTypes.Simple, Color.Blue);
                    }
                    break;
                case TimingCalculationMode.FirstMovement:
                    double arrowSize = AppUtils.UserData.asDouble("TimingCalculation/ArrowSize", 2);
                    foreach (var tri in triangles.Where(t => t.slope > 0))
                    {
                        T3DVector mid = del.TriMidPt(tri);
                        gl.DrawPolyline(new List<T3DVector> { mid, new T3DVector(mid.X - tri.a / tri.slope * arrowSize, mid.Y - tri.b / tri.slope * arrowSize, mid.Z) }, EVOpenGLControl.OpenGLLineDrawTypes.Simple, Color.DarkRed);
                    }
                    break;
            }
        }

        public TimingCalculationMode Mode { get { return _Mode; } }

        public IDataView Viewer { get { return glControl; } }

        public IEntityOwner DataOwner
        {
            get { return _DataOwner; }
            set { _DataOwner = value; }
        }

        public void InitialiseView()
        {
            glControl.Perspective = false;
        }

        public void ZoomAll()
        {
            glControl.ZoomAll();
        }

        public void InvalidateView()
        {
            glControl.Invalidate();
        }

        #region Printing

        private static Color ReliefColor(double slope, double maxSlope)
        {
            // Low relief (little time per metre between holes) red, high relief green.
            double f = maxSlope > 0 ? Math.Max(0.0, Math.Min(1.0, slope / maxSlope)) : 0.0;
            return Color.FromArgb(160, (int)(255 * (1 - f)), (int)(255 * f), 0);
        }

        /// <summary>
        /// Draws the key of the burden relief colours (ms/m, low to high) at the top left of the
        /// print, below offset pixels kept for the north arrow.
        /// </summary>
        public static void PrePrintRenderBurdenRelief(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPISDelaunayCalc calc, int offset)
        {
            double max = calc.Delaunay.MaxSlope;
            using (var font = new Font(FontFamily.GenericSansSerif, 7))
            {
                for (int i = 0; i <= 10; i++)
                {
                    double slope = max * i / 10.0;
                    var box = new Rectangle(rect.Left + 10, rect.Top + 10 + offset + i * 12, 16, 10);
                    using (var brush = new SolidBrush(ReliefColor(slope, max)))
                        gr.FillRectangle(brush, box);
                    gr.DrawString(slope.ToString("f1") + " ms/m", font, Brushes.Black, box.Right + 4, box.Top - 1);
                }
            }
        }

        /// <summary>Fills each triangle of the timing triangulation with the colour of its relief (ms/m).</summary>
        public static void PrintRenderBurdenRelief(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPISDelaunayCalc calc, double maxSlope)
        {
            EVIETimingDelaunay del = calc.Delaunay;
            double max = maxSlope > 0 ? maxSlope : del.MaxSlope;
            foreach (var tri in del.Triangles.OfType<EVIETimingDelTriangle>())
            {
                if (!tri.Valid || !del.IsInternal(tri))
                    continue;
                var pts = new[] { viewport.WorldToRect(del.Vertices[tri.v[1]], rect), viewport.WorldToRect(del.Vertices[tri.v[2]], rect), viewport.WorldToRect(del.Vertices[tri.v[3]], rect) };
                using (var brush = new SolidBrush(ReliefColor(tri.slope, max)))
                    gr.FillPolygon(brush, pts);
            }
        }

        /// <summary>
        /// Draws the lines of equal firing time, one each interval ms (ten over the blast's range
        /// of times when autoContour is set).
        /// </summary>
        public static void PrintRenderTimingContours(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPISDelaunayCalc calc, bool autoContour, double interval)
        {
            EVIETimingDelaunay del = calc.Delaunay;
            if (del.Zvalues.Length < 3)
                return;
            double min = del.Zvalues[0], max = del.Zvalues[del.Zvalues.Length - 1];
            if (autoContour)
                interval = (max - min) / 10.0;
            if (interval <= 0)
                return;

            using (var pen = new Pen(Color.Blue))
            {
                for (double level = Math.Ceiling(min / interval) * interval; level <= max; level += interval)
                {
                    var lines = new List<EVPolyline>();
                    del.CalcZContour(level, 0.001, lines);
                    foreach (var line in lines)
                    {
                        if (line.CoordsList.Count > 1)
                            gr.DrawLines(pen, line.CoordsList.Select(c => viewport.WorldToRect(c, rect)).ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Draws an arrow at the centre of each triangle, arrowSize metres long, pointing down the
        /// timing gradient: the way the rock there first moves, toward the ground fired before it.
        /// </summary>
        public static void PrintRenderFirstMovement(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPISDelaunayCalc calc, EVOpenGLControl glControl, double arrowSize)
        {
            EVIETimingDelaunay del = calc.Delaunay;
            using (var pen = new Pen(Color.DarkRed) { CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(3, 4) })
            {
                foreach (var tri in del.Triangles.OfType<EVIETimingDelTriangle>())
                {
                    if (!tri.Valid || tri.slope <= 0 || !del.IsInternal(tri))
                        continue;
                    T3DVector mid = del.TriMidPt(tri);
                    var end = new T3DVector(mid.X - tri.a / tri.slope * arrowSize, mid.Y - tri.b / tri.slope * arrowSize, mid.Z);
                    gr.DrawLine(pen, viewport.WorldToRect(mid, rect), viewport.WorldToRect(end, rect));
                }
            }
        }

        #endregion
    }
}
