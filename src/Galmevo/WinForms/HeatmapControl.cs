/*
 * Draws everything in OnPaint. Data, Title and the two ranges are only stored, and their setters
 * do not call Invalidate, so the caller has to trigger a repaint after changing them. The ranges
 * only label the axis corners; cells always fill the plot area evenly. Cell colours are scaled
 * between the smallest and largest non-NaN values, and NaN cells are left unfilled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.WinForms
{
    /// <summary>
    /// Draws a grid of values as coloured cells (blue for the lowest, red for the highest) over
    /// an X and a Y range, with a title above.
    /// </summary>
    public class HeatmapControl : UserControl
    {
        /// <summary>
        /// With no range set, the axes are labelled 0 to 1.
        /// </summary>
        private double _XMin, _XMax = 1, _YMin, _YMax = 1;

        public HeatmapControl()
        {
            DoubleBuffered = true;
            // ResizeRedraw repaints the whole control on every resize, so the grid is laid out
            // again for the new size.
            ResizeRedraw = true;
        }

        /// <summary>
        /// The values, indexed [x, y]; null draws an empty map.
        /// </summary>
        public double[,] Data { get; set; }

        public string Title { get; set; }

        public void SetXRange(double min, double max)
        {
            _XMin = min;
            _XMax = max;
        }

        public void SetYRange(double min, double max)
        {
            _YMin = min;
            _YMax = max;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gr = e.Graphics;
            gr.Clear(BackColor);

            int titleHeight = Font.Height + 4;
            if (!string.IsNullOrEmpty(Title))
                gr.DrawString(Title, Font, Brushes.Black, 2, 2);

            int axisWidth = 40;
            // A 40 px strip is kept on the left for Y labels, the title height at the top, and one
            // font height plus 4 below for X labels; a 300 x 200 control with a 13 px font gives a
            // 256 x 166 plot at (40, 17).
            Rectangle graph = new Rectangle(axisWidth, titleHeight, Width - axisWidth - 4, Height - titleHeight - Font.Height - 4);
            if (graph.Width <= 0 || graph.Height <= 0) return;
            gr.DrawRectangle(Pens.Gray, graph);

            gr.DrawString(_XMin.ToString("0.#"), Font, Brushes.Black, graph.Left, graph.Bottom + 2);
            string xMax = _XMax.ToString("0.#");
            // The X maximum is right-aligned to the plot edge by subtracting its measured width.
            gr.DrawString(xMax, Font, Brushes.Black, graph.Right - gr.MeasureString(xMax, Font).Width, graph.Bottom + 2);
            gr.DrawString(_YMax.ToString("0.#"), Font, Brushes.Black, 2, graph.Top);
            gr.DrawString(_YMin.ToString("0.#"), Font, Brushes.Black, 2, graph.Bottom - Font.Height);

            double[,] data = Data;
            if (data == null || data.Length == 0) return;

            int xCount = data.GetLength(0), yCount = data.GetLength(1);
            double min = double.MaxValue, max = double.MinValue;
            foreach (double v in data)
            {
                if (double.IsNaN(v)) continue;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
            }
            // This holds only when every value is NaN, because min and max were never updated.
            if (min > max) return;

            float cellW = (float)graph.Width / xCount, cellH = (float)graph.Height / yCount;
            for (int x = 0; x < xCount; x++)
            {
                for (int y = 0; y < yCount; y++)
                {
                    double v = data[x, y];
                    if (double.IsNaN(v)) continue;
                    // For example, min 10 and max 30 put v = 25 at t = 0.75; when all values are
                    // equal, every cell gets t = 0.5.
                    double t = max > min ? (v - min) / (max - min) : 0.5;
                    // y counts upward from the bottom edge, and the extra pixel on the width and
                    // height covers gaps left by fractional cell sizes.
                    using (Brush brush = new SolidBrush(ColourOf(t)))
                        gr.FillRectangle(brush, graph.Left + x * cellW, graph.Bottom - (y + 1) * cellH, cellW + 1, cellH + 1);
                }
            }
        }

        // blue (0) through green to red (1)
        private static Color ColourOf(double t)
        {
            t = Math.Max(0, Math.Min(1, t));
            int r = (int)(255 * Math.Max(0, 2 * t - 1));
            int b = (int)(255 * Math.Max(0, 1 - 2 * t));
            // Green makes up the rest, so t = 0.5 gives pure green and t = 0.75 gives (127, 128,
            // 0).
            int g = 255 - r - b;
            return Color.FromArgb(r, g, b);
        }
    }
}
