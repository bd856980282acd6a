using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary
{
    /// <summary>Grid spacings offered to the user: one, two, three... steps of the base spacing.</summary>
    public enum EVGridDimension
    {
        One,
        Two,
        Three,
        Four,
        Five
    }

    /// <summary>
    /// The plan grid of a view: lines every GridSpacing metres in the XY plane at Z 0, which the
    /// view draws and can snap points to.
    /// </summary>
    [Serializable]
    public class EVGridObject
    {
        private static readonly double[] Spacings = { 1, 2, 5, 10, 20 };
        private EVGridDimension _GridDimension = EVGridDimension.Three;

        public bool ShowGrid { get; set; }
        public bool SnapToGrid { get; set; }
        public bool ShowGridLabels { get; set; }
        public Color GridColor { get; set; } = Color.LightGray;

        /// <summary>Spacing used when set above 0, in place of the one GridDimension gives.</summary>
        public double SimpleGridSpacing { get; set; }

        public EVGridDimension GridDimension
        {
            get { return _GridDimension; }
            set { _GridDimension = (EVGridDimension)Math.Max(0, Math.Min(Spacings.Length - 1, (int)value)); }
        }

        public double GridSpacing
        {
            get { return SimpleGridSpacing > 0 ? SimpleGridSpacing : Spacings[(int)_GridDimension]; }
        }

        /// <summary>Moves the point to the nearest grid crossing in plan when snapping is on.</summary>
        public void SnapPointToGrid(EVOpenGLControl view, T3DVector point)
        {
            if (!SnapToGrid) return;
            double s = GridSpacing;
            point.X = Math.Round(point.X / s) * s;
            point.Y = Math.Round(point.Y / s) * s;
        }

        /// <summary>Draws the grid lines across the part of the Z 0 plane the view shows.</summary>
        public void DisplayGrid(EVOpenGLControl view)
        {
            if (!ShowGrid || view.Width <= 0 || view.Height <= 0) return;
            var corners = new[]
            {
                view.ScreenToWorld(0, 0), view.ScreenToWorld(view.Width, 0),
                view.ScreenToWorld(0, view.Height), view.ScreenToWorld(view.Width, view.Height)
            };
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (T3DVector c in corners)
            {
                minX = Math.Min(minX, c.X); maxX = Math.Max(maxX, c.X);
                minY = Math.Min(minY, c.Y); maxY = Math.Max(maxY, c.Y);
            }
            double s = GridSpacing;
            // Too many lines to tell apart: the grid is not drawn.
            if ((maxX - minX) / s > 500 || (maxY - minY) / s > 500) return;
            T3DVector origin = view.Origin;
            GL.Color3(GridColor);
            GL.LineWidth(1f);
            GL.Begin(PrimitiveType.Lines);
            for (double x = Math.Floor(minX / s) * s; x <= maxX; x += s)
            {
                GL.Vertex3(x - origin.X, minY - origin.Y, -origin.Z);
                GL.Vertex3(x - origin.X, maxY - origin.Y, -origin.Z);
            }
            for (double y = Math.Floor(minY / s) * s; y <= maxY; y += s)
            {
                GL.Vertex3(minX - origin.X, y - origin.Y, -origin.Z);
                GL.Vertex3(maxX - origin.X, y - origin.Y, -origin.Z);
            }
            GL.End();
        }

        /// <summary>
        /// Prints the grid in the plane of the view (a section or elevation as well as a plan):
        /// lines GridSpacing apart along the view's horizontal and vertical, placed at multiples of
        /// the spacing measured from the world origin.
        /// </summary>
        public void PrintPlanar(Graphics gr, RectangleF rectF, IScalePrintViewport viewport, EVOpenGLControl view)
        {
            Rectangle rect = Rectangle.Round(rectF);
            if (!ShowGrid || view.Width <= 0 || view.Height <= 0) return;
            T3DVector o = view.ScreenToWorld(0, view.Height);
            T3DVector u = view.ScreenToWorld(view.Width, view.Height) - o, v = view.ScreenToWorld(0, 0) - o;
            double lu = u.Magnitude(), lv = v.Magnitude(), s = GridSpacing;
            if (lu <= 0 || lv <= 0 || lu / s > 500 || lv / s > 500) return;
            u = (1 / lu) * u;
            v = (1 / lv) * v;
            double ou = T3DVector.DotProduct(o, u), ov = T3DVector.DotProduct(o, v);
            using (var pen = new Pen(viewport.CheckPrintColor(GridColor)))
            {
                for (double k = Math.Ceiling(ou / s) * s - ou; k <= lu; k += s)
                    gr.DrawLine(pen, viewport.WorldToRect(o + k * u, rect), viewport.WorldToRect(o + k * u + lv * v, rect));
                for (double k = Math.Ceiling(ov / s) * s - ov; k <= lv; k += s)
                    gr.DrawLine(pen, viewport.WorldToRect(o + k * v, rect), viewport.WorldToRect(o + k * v + lu * u, rect));
            }
        }

        /// <summary>Prints the grid lines of the printed area.</summary>
        public void Print(Graphics gr, RectangleF rectF, IScalePrintViewport viewport, EVOpenGLControl view)
        {
            Rectangle rect = Rectangle.Round(rectF);
            if (!ShowGrid || view.Width <= 0 || view.Height <= 0) return;
            T3DVector a = view.ScreenToWorld(0, view.Height), b = view.ScreenToWorld(view.Width, 0);
            double minX = Math.Min(a.X, b.X), maxX = Math.Max(a.X, b.X), minY = Math.Min(a.Y, b.Y), maxY = Math.Max(a.Y, b.Y);
            double s = GridSpacing;
            if ((maxX - minX) / s > 500 || (maxY - minY) / s > 500) return;
            using (var pen = new Pen(viewport.CheckPrintColor(GridColor)))
            {
                for (double x = Math.Floor(minX / s) * s; x <= maxX; x += s)
                    gr.DrawLine(pen, viewport.WorldToRect(new T3DVector(x, minY, 0), rect), viewport.WorldToRect(new T3DVector(x, maxY, 0), rect));
                for (double y = Math.Floor(minY / s) * s; y <= maxY; y += s)
                    gr.DrawLine(pen, viewport.WorldToRect(new T3DVector(minX, y, 0), rect), viewport.WorldToRect(new T3DVector(maxX, y, 0), rect));
            }
        }
    }
}
