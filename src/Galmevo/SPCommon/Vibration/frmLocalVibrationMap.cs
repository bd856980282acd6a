/*
 * Builds a grid of predicted values around a blast and paints it as a colour map in a panel.
 * Execute sets the blast, computes the grid once with the default constants and shows the form
 * modally. The Calculate button recomputes with the edited K, B, extent and cell count and
 * repaints. Only Calculate writes _Grid and only Draw reads it, so the panel always shows the last
 * calculation.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Vibration
{
    /// <summary>
    /// Maps the predicted ground vibration (PPV, mm/s) or airblast (dB) over a square grid around
    /// the blast as coloured cells. Each cell takes the largest value over the holes, from the
    /// site law of the scaled distance: PPV = K (D / W^0.5)^-B, airblast dB = K - B log10(D / W^(1/3)),
    /// with W the hole's explosive weight and D its distance to the cell.
    /// </summary>
    public class frmLocalVibrationMap : XtraForm
    {
        /// <summary>
        /// The four numeric boxes hold the site constants and the grid shape, and their Minimum and
        /// Maximum bound what Calculate can receive.
        /// </summary>
        private readonly NumericUpDown numK = new NumericUpDown { Left = 40, Top = 8, Width = 70, Maximum = 100000, DecimalPlaces = 1 };
        private readonly NumericUpDown numB = new NumericUpDown { Left = 140, Top = 8, Width = 60, Maximum = 100, DecimalPlaces = 2 };
        /// <summary>
        /// Extent is the side of the square grid in world units, and Cells is the number of cells
        /// along each side.
        /// </summary>
        private readonly NumericUpDown numExtent = new NumericUpDown { Left = 270, Top = 8, Width = 70, Minimum = 10, Maximum = 100000, Value = 500 };
        private readonly NumericUpDown numCells = new NumericUpDown { Left = 390, Top = 8, Width = 50, Minimum = 5, Maximum = 200, Value = 50 };
        private readonly Panel pnlMap = new Panel { Left = 8, Top = 40, Width = 500, Height = 500, BackColor = Color.White };
        private readonly bool _Airblast;
        private SPBlast _Blast;
        private double[,] _Grid;

        internal frmLocalVibrationMap(bool airblast)
        {
            _Airblast = airblast;
            Text = airblast ? "Airblast Map (dB)" : "Vibration Map (PPV mm/s)";
            ClientSize = new Size(516, 580);
            numK.Value = airblast ? 165m : 1140m;
            numB.Value = airblast ? 24m : 1.6m;
            var calc = new Button { Text = "Calculate", Left = 450, Top = 7, Width = 60 };
            // A new calculation replaces _Grid, and the panel is invalidated so that Paint redraws
            // from it.
            calc.Click += (s, e) => { Calculate(); pnlMap.Invalidate(); };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Left = 433, Top = 548, Width = 75 };
            pnlMap.Paint += (s, e) => Draw(e.Graphics);
            Controls.AddRange(new Control[] {
                new Label { Text = "K", Left = 8, Top = 11, Width = 30 }, numK,
                new Label { Text = "B", Left = 115, Top = 11, Width = 25 }, numB,
                new Label { Text = "Extent", Left = 210, Top = 11, Width = 55 }, numExtent,
                new Label { Text = "Cells", Left = 345, Top = 11, Width = 45 }, numCells, calc, pnlMap, close });
            CancelButton = close;
        }

        /// <summary>
        /// The public entry always opens the PPV map. The airblast map is reached only through the
        /// internal overload.
        /// </summary>
        public static void Execute(IWin32Window owner, SPBlast blast)
        {
            Execute(owner, blast, false);
        }

        internal static void Execute(IWin32Window owner, SPBlast blast, bool airblast)
        {
            using (var frm = new frmLocalVibrationMap(airblast) { _Blast = blast })
            {
                frm.Calculate();
                frm.ShowDialog(owner);
            }
        }

        /// <summary>The holes' collars and explosive weights, the grid centred on the blast.</summary>
        private void Calculate()
        {
            // Only holes with a positive explosive weight take part, so the scaled distance always
            // divides by a positive root.
            var holes = _Blast.Holes().OfType<BaseHole>().Where(h => h.ExplWeight > 0).ToList();
            int n = (int)numCells.Value;
            // The grid is made before the empty check. With no charged holes, Draw gets an
            // all-zero grid and, with min equal to max, paints every cell blue.
            _Grid = new double[n, n];
            if (holes.Count == 0)
                return;
            // The grid is centred on the mean of the charged collars, not on the middle of their
            // extents.
            double cx = holes.Average(h => h.Coords.X), cy = holes.Average(h => h.Coords.Y);
            double extent = (double)numExtent.Value, size = extent / n;
            double k = (double)numK.Value, b = (double)numB.Value;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    // Cell centres: with an extent of 500 and 50 cells, each cell is 10 wide, so
                    // cell i = 0 sits at cx - 250 + 5 = cx - 245.
                    double x = cx - extent / 2 + (i + 0.5) * size, y = cy - extent / 2 + (j + 0.5) * size;
                    double best = double.MinValue;
                    foreach (var h in holes)
                    {
                        // Distances below 1 are raised to 1, so a cell centre on a collar can't
                        // give an infinite or undefined value.
                        double d = Math.Max(1.0, Math.Sqrt((h.Coords.X - x) * (h.Coords.X - x) + (h.Coords.Y - y) * (h.Coords.Y - y)));
                        double v = _Airblast
                            ? k - b * Math.Log10(d / Math.Pow(h.ExplWeight, 1.0 / 3.0))
                            : k * Math.Pow(d / Math.Sqrt(h.ExplWeight), -b);
                        // Each cell keeps the largest prediction over all holes; the holes' values
                        // are not summed.
                        best = Math.Max(best, v);
                    }
                    _Grid[i, j] = best;
                }
        }

        private void Draw(Graphics g)
        {
            if (_Grid == null)
                return;
            int n = _Grid.GetLength(0);
            // The colour scale runs from the grid's own minimum to its maximum, so the same value
            // can take another colour after a new calculation.
            double min = _Grid.Cast<double>().Min(), max = _Grid.Cast<double>().Max();
            float cell = (float)pnlMap.Width / n;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    // Blue (low) to red (high) on a log scale for PPV, linear for dB.
                    double t = max <= min ? 0 : _Airblast ? (_Grid[i, j] - min) / (max - min)
                        : (Math.Log(_Grid[i, j]) - Math.Log(min)) / (Math.Log(max) - Math.Log(min));
                    // t = 0 gives RGB (0, 64, 255) and t = 1 gives (255, 64, 0). For PPV with min
                    // 1 and max 100, a cell of 10 gets t = 0.5.
                    int r = (int)(255 * t), bl = (int)(255 * (1 - t));
                    // Rows are drawn as n - 1 - j, so larger world Y appears higher on the panel.
                    // The extra pixel on each side closes gaps left by the fractional cell width.
                    using (var brush = new SolidBrush(Color.FromArgb(r, 64, bl)))
                        g.FillRectangle(brush, i * cell, (n - 1 - j) * cell, cell + 1, cell + 1);
                }
            // The range is printed from the raw min and max in the map's unit, with at most two
            // decimals.
            g.DrawString(string.Format("{0:0.##} - {1:0.##}", min, max), Font, Brushes.White, 4, 4);
        }
    }
}
