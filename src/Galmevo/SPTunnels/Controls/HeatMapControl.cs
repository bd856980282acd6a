/*
 * Draws a grid of Z values as a colour map, with an optional colour legend, X and Y axis ticks and
 * titles, and dashed contour lines. On each paint the control rebuilds its colour provider from
 * the chosen type, recomputes the graph and legend rectangles and the contour levels, and then
 * Render draws the frame, legend and axes, followed by either a message or the coloured cells and
 * contours. A colour provider must receive the data range through SetMinMax before GetColor is
 * used. The rainbow provider spreads that range over hue, while the saturation provider makes it
 * symmetric about zero and shades negative values red and positive values blue. XToScreen and
 * YToScreen put each grid point at the centre of its cell. Contours come from splitting every cell
 * into two triangles and interpolating along their edges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Controls
{
    /// <summary>
    /// Control to show a SPHeatMap
    /// </summary>
    public class HeatMapControl : DevExpress.XtraEditors.XtraUserControl
    {
        private bool _ShowXAxis;
        private bool _ShowYAxis;
        private bool _ShowContours;
        private ColourProviderType _ColourProviderType;
        private UnitType _UnitType;
        /// <summary>
        /// Both rectangles are recomputed by CalculateRectangles on Load and on every paint, and
        /// HitTest and GetRealCursorPos read them, so they stay Rectangle.Empty until one of those
        /// events has run.
        /// </summary>
        private Rectangle _GraphRect;
        private Rectangle _LegendRect;

        /// <summary>
        /// Starts as the built-in test grid, so a control with no assigned data still shows a
        /// sample map.
        /// </summary>
        private IHeatMapData _Data = new TestHeatmapSource();
        private bool _ShowLegend = true;
        private string _XAxisText = "";
        private string _YAxisText = "";
        private Font _LegendFont = new Font("Tahoma", 8);
        /// <summary>
        /// The paint handler replaces this object with a new one built from _ColourProviderType
        /// each time, and its stored min/max range is reset by the legend and by DrawHeatmapImage
        /// before colours are read.
        /// </summary>
        private IColourProvider _ColourProvider;
        private Pen _ContourPen = new Pen(Color.Black);
        /// <summary>
        /// Contour start and increment are in the units given by UnitsMgr.Convert for _UnitType;
        /// drawing code turns them back with UnitsMgr.ConvertExternal before comparing them with Z.
        /// _ContourNumIncr is the number of levels that DrawContours draws.
        /// </summary>
        private double _ContourStartTic;
        private double _ContourTicIncre;
        private int _ContourNumIncr;
        private int _ContourNumMinor;
        /// <summary>
        /// MARGIN also serves as the tick count on placeholder axes.
        /// </summary>
        private const int MARGIN = 10;
        private const int X_AXIS_MARGIN = 15;
        private const int Y_AXIS_MARGIN = 25;
        private const int LEGEND_RECT_WIDTH = 12;
        /// <summary>
        /// The colour bar stays 250 pixels tall whatever the height of _LegendRect.
        /// </summary>
        private const int LEGEND_RECT_HEIGHT = 250;
        private const int LEGEND_WIDTH = 70;
        private IContainer components;

        public HeatMapControl()
        {
            InitializeComponent();
            _ContourPen.DashStyle = DashStyle.Dash;
            _ColourProvider = new RainbowProvider();
        }

        #region Properties

        /// <summary>
        /// Assigning Data does not call Invalidate, so the caller must trigger a repaint. A null
        /// value is accepted, and Render then shows the resource no-data message.
        /// </summary>
        [Browsable(false)]
        public IHeatMapData Data //note : If no data is needed, the TestHeatmapSource class can be used
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// Holds the layout computed at the last Load or paint; it changes with the size of the
        /// control and the axis and legend options.
        /// </summary>
        [Browsable(false)]
        public Rectangle GraphRect
        {
            get { return _GraphRect; }
        }

        [DefaultValue(true)]
        public bool ShowLegend
        {
            get { return _ShowLegend; }
            set { SetShowLegend(value); }
        }

        [DefaultValue(false)]
        public bool ShowXAxis
        {
            get { return _ShowXAxis; }
            set { SetShowXAxis(value); }
        }

        [DefaultValue(false)]
        public bool ShowYAxis
        {
            get { return _ShowYAxis; }
            set { SetShowYAxis(value); }
        }

        [DefaultValue(false)]
        public bool ShowContours
        {
            get { return _ShowContours; }
            set { SetShowContours(value); }
        }

        /// <summary>
        /// Stores only the provider type; the provider object is built from it in the setter and
        /// again on each paint.
        /// </summary>
        [DefaultValue(ColourProviderType.Rainbow)]
        public ColourProviderType ColourProvider
        {
            get { return _ColourProviderType; }
            set { SetColourProviderType(value); }
        }

        [DefaultValue("")]
        public string XAxisText
        {
            get { return _XAxisText; }
            set { SetXAxisText(value); }
        }

        [DefaultValue("")]
        public string YAxisText
        {
            get { return _YAxisText; }
            set { SetYAxisText(value); }
        }

        [DefaultValue(default(UnitType))]
        public UnitType UnitType
        {
            get { return _UnitType; }
            set { SetUnitType(value); }
        }

        #endregion Properties

        #region Code Region

        /// <summary>
        /// Layout and contour levels have to be current before Render, because the legend, axes,
        /// contours and coordinate mapping all read _GraphRect, _LegendRect and the contour fields.
        /// </summary>
        private void HeatMapControl_Paint(object sender, PaintEventArgs e)
        {

            if (_ColourProviderType == ColourProviderType.Rainbow)
                _ColourProvider = new RainbowProvider();
            else
                _ColourProvider = new SaturationProvider();
            CalculateRectangles();
            CalculateContourLevels();
            Render(e.Graphics);
        }

        /// <summary>
        /// Draws a text message in the centre of heatmap control
        /// </summary>
        /// <param name="gr">The graphics object to use for drawing</param>
        /// <param name="missingDataMessage">The message to display</param>
        private void DrawMessage(Graphics gr, String missingDataMessage)
        {
            // An empty message draws nothing. Otherwise each non-empty line is drawn in red from
            // the top-left of the graph, inset by MARGIN, and advanced by the measured height of
            // one character.
            if (missingDataMessage == "")
                return;
            SizeF charHeight = gr.MeasureString("A", _LegendFont);
            PointF pos = new PointF(_GraphRect.Left + MARGIN, _GraphRect.Top + MARGIN);
            string[] lines = missingDataMessage.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                gr.DrawString(line, _LegendFont, Brushes.Red, pos);
                pos.Y += charHeight.Height;
            }
        }

        /// <summary>
        /// Refresh repaints at once, and the paint handler then recomputes the layout for the new
        /// size.
        /// </summary>
        private void HeatMapControl_SizeChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Computing the layout before the first paint lets HitTest, GetRealCursorPos and GraphRect
        /// answer right away.
        /// </summary>
        private void HeatMapControl_Load(object sender, EventArgs e)
        {
            CalculateRectangles();
            CalculateContourLevels();
        }

        private void DrawXAxis(Graphics gr, IHeatMapData data)
        {
            // Ticks run 3 pixels down from the bottom edge of the graph.
            int sp = _GraphRect.Bottom;
            int ep = sp + 3;
            if (data == null || !data.ValidData)
            {
                // With no usable data, ten ticks are spaced evenly at cell centres; a width of 200
                // gives spacing 20 and ticks at Left+10, 30, … 190.
                int numTics = MARGIN;
                double spacing = (double)(_GraphRect.Width / (double)numTics);
                for (int i = 0; i < numTics; i++)
                {
                    int x = Convert.ToInt32((i + 0.5) * spacing) + _GraphRect.Left;
                    gr.DrawLine(Pens.Black, x, sp, x, ep);
                }
            }
            else
            {
                double start, incr;
                int titlesDrawn, minorTitles;
                // ScaleData receives the first and last X values rounded to three decimals, plus
                // NumX, and returns a start value, an increment and a count that serves as the
                // last loop index, so titlesDrawn+1 ticks are tried.
                Utilities.ScaleData(Math.Round(data.GetX(0),3), Math.Round(data.GetX(data.NumX - 1),3), data.NumX, out start, out incr, out titlesDrawn, out minorTitles);
                string fmt = AxisFormat(data.GetX(data.NumX - 1));
                for (int i = 0; i <= titlesDrawn; i++)
                {
                    double val = start + i*incr;

                    int x = XToScreen(val, data);
                    // Ticks that map outside the graph are skipped, because the start value from
                    // ScaleData can fall before the first X value.
                    if (x < _GraphRect.Left || x > _GraphRect.Right)
                        continue;
                    gr.DrawLine(Pens.Black, x, sp, x, ep);
                    string numToPrint = val.ToString(fmt);
                    System.Drawing.SizeF strWidth = gr.MeasureString(numToPrint, _LegendFont);
                    gr.DrawString(numToPrint, _LegendFont, Brushes.Black, x - strWidth.Width / 2, ep);
                }
            }
            // The title is centred under the graph and sits 2 pixels above the bottom of the
            // control.
            if (_XAxisText != "")
            {
                System.Drawing.SizeF strWidth = gr.MeasureString(_XAxisText, _LegendFont);
                gr.DrawString(_XAxisText, _LegendFont, Brushes.Black, (_GraphRect.Left + _GraphRect.Right - strWidth.Width) / 2, Height - strWidth.Height - 2);
            }
        }

        private void DrawYAxis(Graphics gr, IHeatMapData data)
        {
            // Ticks run 3 pixels to the left of the graph. Labels are right-aligned to the end of
            // the tick and centred on it vertically.
            int sp = _GraphRect.Left;
            int ep = sp - 3;
            if (data == null || !data.ValidData)
            {
                int numTics = MARGIN;
                double spacing = ((double)_GraphRect.Height / (double)numTics);
                for (int i = 0; i < numTics; i++)
                {
                    int y = Convert.ToInt32((i + 0.5) * spacing) + _GraphRect.Top;
                    gr.DrawLine(Pens.Black, sp, y, ep, y);
                }
            }
            else
            {
                double start, incr;
                int titlesDrawn, minorTitles;
                Utilities.ScaleData(Math.Round(data.GetY(0), 3), Math.Round(data.GetY(data.NumY - 1), 3), data.NumY, out start, out incr, out titlesDrawn, out minorTitles);
                string fmt = AxisFormat(data.GetY(data.NumY - 1));
                for (int i = 0; i <= titlesDrawn; i++)
                {
                    double val = start + i * incr;
                    int y = YToScreen(val, data);
                    if (y < _GraphRect.Top || y > _GraphRect.Bottom)
                        continue;
                    gr.DrawLine(Pens.Black, sp, y, ep, y);
                    string numToPrint = val.ToString(fmt);
                    System.Drawing.SizeF strWidth = gr.MeasureString(numToPrint, _LegendFont);
                    gr.DrawString(numToPrint, _LegendFont, Brushes.Black, ep - strWidth.Width, y - strWidth.Height / 2);
                }
            }
            // RotateText gets x = 1, the vertical centre of the graph and an angle of −π/2, so the
            // title reads along the left edge.
            if (_YAxisText != "")
                GDIGraphicsUtils.RotateText(gr, _LegendFont, Brushes.Black, _YAxisText, 1, (_GraphRect.Top + _GraphRect.Bottom) / 2, (float)(-Math.PI / 2), StringAlignment.Center, StringAlignment.Near);
        }

        #region Legend

        /// <summary>
        /// Draws into this control's own legend rectangle using its current provider, contour
        /// levels and unit type.
        /// </summary>
        private void DrawLegend(Graphics gr, IHeatMapData data)
        {
            DrawLegend(gr, data, _LegendRect, _LegendFont, _ColourProvider, _ContourStartTic, _ContourTicIncre, _UnitType);
        }

        /// <summary>
        /// Lets a caller draw a control's legend into another rectangle. It reads that control's
        /// last computed provider and contour levels, so the control should have painted or loaded
        /// first.
        /// </summary>
        public static void DrawLegend(Graphics gr, Rectangle legendRect, HeatMapControl heatMapControl)
        {
            DrawLegend(gr, heatMapControl._Data, legendRect, heatMapControl._LegendFont, heatMapControl._ColourProvider, heatMapControl._ContourStartTic, heatMapControl._ContourTicIncre, heatMapControl._UnitType);
        }

        private static void DrawLegend(Graphics gr, IHeatMapData data, Rectangle legendRect, Font legendFont, IColourProvider colourProvider, double contourStartTic, double contourTicIncre, UnitType unitType)
        {
            // Uses the data range, or the placeholder −1..1 when data is null or invalid.
            double minVal, maxVal;
            GetMinMaxValues(data, out minVal, out maxVal);

            System.Drawing.SizeF charHeight = gr.MeasureString("A", legendFont);

            Rectangle rc = new Rectangle(legendRect.Left, legendRect.Top, LEGEND_RECT_WIDTH, LEGEND_RECT_HEIGHT);

            using (Pen p = new Pen(Color.Empty))
            {
                colourProvider.SetMinMax(minVal, maxVal);
                // The range is read back because SaturationProvider widens it to be symmetric
                // about zero; data from −2 to 5 becomes −5 to 5, and the bar and labels span that
                // wider range.
                colourProvider.GetMinMax(out minVal, out maxVal);
                for (int i = 0; i < LEGEND_RECT_HEIGHT; i++)
                {
                    // Row 0 gets maxVal and lower rows step down by 1/250 of the range, so the top
                    // of the bar is the maximum and the bottom row lies just above the minimum.
                    double val = minVal + ((double)LEGEND_RECT_HEIGHT - i)/(double)LEGEND_RECT_HEIGHT*(maxVal - minVal);
                    p.Color = colourProvider.GetColor(val);
                    gr.DrawLine(p, legendRect.Left, legendRect.Top + i, legendRect.Left + LEGEND_RECT_WIDTH, legendRect.Top + i);
                }
            }
            gr.DrawRectangle(Pens.Black, rc);

            //Draw contours
            double dVal = UnitsMgr.ConvertExternal(contourStartTic, unitType);
            double tic = UnitsMgr.ConvertExternal(contourTicIncre, unitType);

            // Steps down from the contour start until at or below minVal, then up once if below,
            // to reach the first tic not less than minVal. With minVal −5, start 0 and tic 2 the
            // steps go 0, −2, −4, −6 and end at −4.
            while (dVal > minVal)
                dVal -= tic;
            if (dVal < minVal)
                dVal += tic;

            while (dVal <= maxVal)
            {
                // A label's height is proportional to its distance below maxVal across the
                // 250-pixel bar.
                int yPosn = legendRect.Top + Convert.ToInt32((maxVal - dVal)/(maxVal - minVal)*LEGEND_RECT_HEIGHT);
                if (yPosn < legendRect.Top || yPosn > legendRect.Top + LEGEND_RECT_HEIGHT)
                    continue;
                gr.DrawLine(Pens.Black, rc.Right, yPosn, rc.Right + 3, yPosn);

                // The number format comes from the magnitude of maxVal, so all legend labels share
                // the same number of decimals.
                string s = UnitsMgr.DisplayStrWithUnits(dVal, unitType, AxisFormat(maxVal));
                System.Drawing.SizeF strWidth = gr.MeasureString(s, legendFont);
                gr.DrawString(s, legendFont, Brushes.Black, rc.Right + 5, yPosn - strWidth.Height / 2);
                dVal += tic;
            }
        }

        #endregion Legend

        /// <summary>
        /// Picks a .NET numeric format string from the magnitude of d. For example 0.05 gives "f3"
        /// ("0.050"), 12.3 gives "f1", 500 gives "f0", and 5000 gives "n0" with group separators.
        /// Values below 0.01 or from 10000 up use general "g".
        /// </summary>
        private static string AxisFormat(double d)
        {
            double absD = Math.Abs(d);
            if (absD < 0.01)
                return "g";
            if (absD < 0.1)
                return "f3";
            if (absD < 3)
                return "f2";
            if (absD < 30)
                return "f1";
            if (absD < 300)
                return "f0";
            if (absD < 3000)
                return "f0";
            if (absD < 10000)
                return "n0";
            return "g";
        }

        /// <summary>
        /// Formats d itself, with thresholds at powers of ten rather than the 3/30/300 steps of
        /// AxisFormat. Zero always gives "0.0", 0.5 gives "0.50" and 5 gives "5.0".
        /// </summary>
        private static string AxisLabel(double d)
        {
            double absD = Math.Abs(d);
            if (absD == 0)
                return "0.0";
            if (absD  < 0.01)
                return d.ToString("g");
            if (absD  < 0.1)
                return d.ToString("f3");
            if (absD  < 1)
                return d.ToString("f2");
            if (absD  < 10)
                return d.ToString("f1");
            if (absD  < 100)
                return d.ToString("f0");
            if (absD  < 1000)
                return d.ToString("f0");
            if (absD  < 10000)
                return d.ToString("n0");
            return d.ToString("g");
        }

        /// <summary>
        /// This is the primary function that draws the heatmap
        /// </summary>
        private void Render(Graphics graphics)
        {
            // The frame, legend and axes are drawn before the data checks, so they appear even
            // when there is no valid data, using placeholder ticks and the −1..1 range.
            graphics.DrawRectangle(Pens.Black, _GraphRect);

            IHeatMapData data = GetData();

            if (_ShowLegend) DrawLegend(graphics, data);
            if (_ShowXAxis) DrawXAxis(graphics, data);
            if (_ShowYAxis) DrawYAxis(graphics, data);

            //Don't draw anything else if there is no valid data
            if (data == null)
            {
                DrawMessage(graphics, strResources.stHeatmapNoDataToDisplay);
                return;
            }
            // Invalid data shows its own message only when that message is non-empty; otherwise
            // the graph stays blank.
            if (!data.ValidData)
            {
                if (data.MissingDataMessage != "")
                    DrawMessage(graphics, data.MissingDataMessage);
                return;
            }

            // Contours go on top of the colour cells.
            DrawHeatmap(graphics, data);
            if (_ShowContours) DrawContours(graphics, data);
        }

        private void DrawContours(Graphics graphics, IHeatMapData data)
        {
            // The work is levels × (NumX−1) × (NumY−1) × 2 triangles, and grids with fewer than
            // two points on an axis have no cells, so they draw no contours.
            for (int i = 0; i < _ContourNumIncr; i++)
            {
                double contourVal = UnitsMgr.ConvertExternal((_ContourStartTic + i*_ContourTicIncre), _UnitType);
                for (int x = 0; x < data.NumX - 1; x++)
                {
                    for (int y = 0; y < data.NumY - 1; y++)
                    {
                        // Each cell is split along its diagonal from (x, y) to (x+1, y+1) into two
                        // triangles. Adjacent triangles share edges, so their line segments meet
                        // into continuous contours.
                        DrawOneContour(graphics, data,
                             new T3DVector(data.GetX(x), data.GetY(y), data.GetZ(x, y)),
                             new T3DVector(data.GetX(x + 1), data.GetY(y + 1), data.GetZ(x + 1, y + 1)),
                             new T3DVector(data.GetX(x), data.GetY(y + 1), data.GetZ(x, y + 1)),
                             contourVal);
                        DrawOneContour(graphics, data,
                             new T3DVector(data.GetX(x), data.GetY(y), data.GetZ(x, y)),
                             new T3DVector(data.GetX(x + 1), data.GetY(y), data.GetZ(x + 1, y)),
                             new T3DVector(data.GetX(x + 1), data.GetY(y + 1), data.GetZ(x + 1, y + 1)),
                             contourVal);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the segment where level z crosses one triangle whose vertices carry grid X, Y and
        /// Z values.
        /// </summary>
        private void DrawOneContour(Graphics graphics, IHeatMapData data, T3DVector p1, T3DVector p2, T3DVector p3, double z)
        {
            //  Exit if the heading is outside the range of this triangle
            double minZ = Math.Min(p1.Z, Math.Min(p2.Z, p3.Z));
            double maxZ = Math.Max(p1.Z, Math.Max(p2.Z, p3.Z));
            if (z <= minZ || z >= maxZ)
                return;      // next triangle    

            // Heading is contained in the range of the 3Dvertexes of this triangle
            // Find two points of intersection between the contour value line
            // and the triangle sides.
            T3DVector i1 = null;
            T3DVector i2 = null;
            // FindIntermediate receives the fraction of the way from the first vertex to the
            // second at which z falls. With Z values 2 and 6 and z = 3 the fraction is 0.25.
            // Strict comparisons mean an edge whose endpoint equals z gives no crossing.
            if ((z > p1.Z && z < p2.Z) || (z > p2.Z && z < p1.Z))
                i1 = T3DVector.FindIntermediate(p1, p2, (z - p1.Z) / (p2.Z - p1.Z));
            if ((z > p2.Z && z < p3.Z) || (z > p3.Z && z < p2.Z))
            {
                // The casts to object compare references, so any == operator that T3DVector
                // defines is bypassed. Two crossings fill i1 and i2; if only one edge crosses,
                // nothing is drawn.
                if ((object)i1 == null)
                    i1 = T3DVector.FindIntermediate(p2, p3, (z - p2.Z) / (p3.Z - p2.Z));
                else
                    i2 = T3DVector.FindIntermediate(p2, p3, (z - p2.Z) / (p3.Z - p2.Z));
            }
            if ((z > p3.Z && z < p1.Z) || (z > p1.Z && z < p3.Z))
                i2 = T3DVector.FindIntermediate(p3, p1, (z - p3.Z) / (p1.Z - p3.Z));

            //  draw part of the contour line
            if ((object)i1 != null && (object)i2 != null)
                graphics.DrawLine(_ContourPen, XToScreen(i1.X, data), YToScreen(i1.Y, data), XToScreen(i2.X, data), YToScreen(i2.Y, data));
        }

        private void DrawHeatmap(Graphics graphics, IHeatMapData data)
        {
            // The bitmap is one pixel smaller than the graph and is drawn one pixel in, so the
            // black frame stays visible around it.
            using (Bitmap bmp = GetBitmap(new Size(_GraphRect.Width - 1, _GraphRect.Height - 1), data))
                graphics.DrawImage(bmp, _GraphRect.Left + 1, _GraphRect.Top + 1);
        }

        /// <summary>
        /// Returns a bitmap image for this heatmap.
        /// </summary>
        /// <param name="size">The desired size of the bitmap.</param>
        /// <returns>A Bitmap with a heat map drawn on it.</returns>
        public Bitmap GetBitmap(Size size, IHeatMapData data)
        {
            // The caller owns the returned bitmap and has to dispose it. The control's colour
            // provider has its range reset from this data along the way.
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics gr = Graphics.FromImage(bmp))
                DrawHeatmapImage(gr, data, bmp.Size);
            return bmp;
        }

        /// <summary>
        /// The provider is reset to this data's range, and each grid value becomes a filled
        /// rectangle scaled into bounds.
        /// </summary>
        private void DrawHeatmapImage(Graphics gr, IHeatMapData data, Size bounds)
        {
            double minZ, maxZ;
            GetMinMaxValues(data, out minZ, out maxZ);
            _ColourProvider.SetMinMax(minZ, maxZ);
            using (Pen p = new Pen(Color.Black))
            {
                using (SolidBrush brush = new SolidBrush(Color.Empty))
                {
                    // Scales are fractional; a width of 199 with 20 columns gives 9.95 pixels per
                    // column.
                    double xScale = (double)bounds.Width / (double)data.NumX;
                    double yScale = (double)bounds.Height / (double)data.NumY;
                    for (int i = 0; i < data.NumX; i++)
                    {
                        for (int j = 0; j < data.NumY; j++)
                        {
                            // j counts screen rows from the top and j1 is the matching data row,
                            // so data row 0 is drawn at the bottom, matching YToScreen.
                            int j1 = data.NumY - j - 1;
                            // The left edge is rounded and the width is the truncated scale plus
                            // one. Column 3 in the example starts at round(29.85) = 30 and is 10
                            // wide, and the overlap with the next cell leaves no gaps.
                            Rectangle rect = new Rectangle((int)Math.Round(i * xScale), (int)Math.Round(j * yScale), (int)xScale + 1, (int)yScale + 1);
                            // The last column and row are stretched or trimmed so they end one
                            // pixel inside bounds.
                            if (i == data.NumX - 1)
                                rect.Width = Convert.ToInt32(bounds.Width - rect.Left - 1);
                            if (j == data.NumY - 1)
                                rect.Height = Convert.ToInt32(bounds.Height - rect.Top - 1);
                            // The outline is drawn as well as the fill because DrawRectangle
                            // covers one more pixel right and down than FillRectangle, so
                            // neighbouring cells close up. Missing values give Color.Empty, which
                            // has zero alpha and paints nothing.
                            Color color = WhatColor(i, j1);
                            p.Color = color;
                            brush.Color = color;
                            gr.DrawRectangle(p, rect);
                            gr.FillRectangle(brush, rect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks about eight contour intervals over the data range, expressed in the display units
        /// of _UnitType.
        /// </summary>
        private void CalculateContourLevels()
        {
            IHeatMapData data = GetData();
            double minValue, maxValue;
            GetMinMaxValues(data, out minValue, out maxValue);
            minValue = UnitsMgr.Convert(minValue, _UnitType);
            maxValue = UnitsMgr.Convert(maxValue, _UnitType);

            //Scale up small values to have 3 digits to simplify the scaling process
            bool rescaled = false;
            // For example 0.002 to 0.05 becomes 0.2 to 5 for ScaleData, and the start and
            // increment it returns are divided back by 100. The level counts are left as they are.
            if (Math.Abs(minValue) < 0.1 && Math.Abs(maxValue) < 0.1)
            {
                minValue *= 100;
                maxValue *= 100;
                rescaled = true;
            }

            Utilities.ScaleData(minValue, maxValue, 8, out _ContourStartTic, out _ContourTicIncre, out _ContourNumIncr, out _ContourNumMinor);

            //Scale the values back
            if (rescaled)
            {
                _ContourStartTic /= 100;
                _ContourTicIncre /= 100;
            }
        }

        private static void GetMinMaxValues(IHeatMapData data, out double minValue, out double maxValue)
        {
            // Null or invalid data gets the placeholder range −1..1. Widening an equal range, for
            // example 3..3 to 2..4, keeps RainbowProvider.SetMinMax from throwing.
            minValue = (data == null || !data.ValidData) ? -1 : data.MinZ;
            maxValue = (data == null || !data.ValidData) ? 1 : data.MaxZ;
            // Data whose values are all equal is given a range of one either side of that value.
            if (minValue == maxValue)
            {
                minValue -= 1;
                maxValue += 1;
            }
        }

        /// <summary>
        /// Figures out where to put rectangles according to showLegend, xAxisText, and yAxisText.
        /// </summary>
        private void CalculateRectangles()
        {
            //Set left margin
            int left = MARGIN;
            // The left inset is 10, plus 25 for Y axis labels, plus 10 more when a Y title is
            // shown.
            if (_ShowYAxis)
                left += Y_AXIS_MARGIN;
            if (_ShowYAxis && _YAxisText != "")
                left += MARGIN;

            //Set top margin
            int top = MARGIN;

            // The graph height is the control height minus 20 for the top and bottom margins,
            // minus 15 for X axis labels and 10 more for an X title. A 400×300 control with both
            // axes, both titles and the legend gets a graph at left 45 that is 275 wide and 255
            // tall.
            int xAxisLen = Height - 20;
            if (_ShowXAxis)
                xAxisLen -= X_AXIS_MARGIN;
            if (_ShowXAxis && _XAxisText != "")
                xAxisLen -= MARGIN;

            int legendWidth = _ShowLegend ? LEGEND_WIDTH : 0;
            // The legend occupies the rightmost 70 pixels at the graph's height; without a legend
            // its rectangle is empty, so HitTest never returns Legend.
            _GraphRect = new Rectangle(left, top, Width - legendWidth - MARGIN - left, xAxisLen);
            _LegendRect = _ShowLegend ? new Rectangle(Width - LEGEND_WIDTH, top, LEGEND_WIDTH, xAxisLen) : Rectangle.Empty;
        }

        private Color WhatColor(int i, int j)
        {
            IHeatMapData data = GetData();
            if (data == null)
                return Color.Empty;
            // i is the data column and j the data row. A value of double.MinValue marks a missing
            // point and gets Color.Empty.
            if (data.GetZ(i, j) != double.MinValue)
                return _ColourProvider.GetColor(data.GetZ(i, j));
            return Color.Empty;
        }

        /// <summary>
        /// Returns −1 for null data. Otherwise maps an X value linearly between the first and last
        /// grid X and puts grid point k at the centre of column k.
        /// </summary>
        public int XToScreen(double x, IHeatMapData data)
        {
            if (data == null)
                return -1;

            //Calculate how many pixels across each datapoint takes up
            double pixelsPerData = _GraphRect.Width / (double)data.NumX;

            //Calculate difference between points
            double start = data.GetX(0);
            // With width 200 and 20 points, each point takes 10 pixels; the first X maps to 0.5 ×
            // 10 = Left + 5 and the last to 19.5 × 10 = Left + 195.
            double end = data.GetX(data.NumX - 1);

            //Calculate the left position of the given x value
            double xPosition = (((x - start) / (end - start) * (data.NumX - 1)) + 0.5) * pixelsPerData;

            return _GraphRect.Left + Convert.ToInt32(xPosition);
        }

        /// <summary>
        /// Works like XToScreen, except the offset is measured up from the bottom of the graph, so
        /// the first Y is at the bottom.
        /// </summary>
        public int YToScreen(double y, IHeatMapData data)
        {
            if (data == null)
                return -1;

            //Calculate how many pixels across each datapoint takes up
            double pixelsPerData = _GraphRect.Height / (double)data.NumY;

            //Calculate difference between points
            double start = data.GetY(0);
            double end = data.GetY(data.NumY - 1);

            //Calculate the offset from the bottom of the given y value
            double xPosition = (((y - start) / (end - start) * (data.NumY - 1)) + 0.5) * pixelsPerData;

            return _GraphRect.Bottom - Convert.ToInt32(xPosition);
        }

        /// <summary>
        /// In the designer the test grid is always shown instead of any assigned data.
        /// </summary>
        private IHeatMapData GetData()
        {
            if (DesignMode)
                return new TestHeatmapSource();
            return _Data;
        }

        #region Getters and Setters

        /// <summary>
        /// Each setter stores the value and calls Invalidate; layout and contour levels are
        /// recomputed on the following paint.
        /// </summary>
        private void SetShowLegend(bool value)
        {
            _ShowLegend = value;
            Invalidate();
        }

        private void SetShowXAxis(bool value)
        {
            _ShowXAxis = value;
            Invalidate();
        }

        private void SetShowYAxis(bool value)
        {
            _ShowYAxis = value;
            Invalidate();
        }

        private void SetShowContours(bool value)
        {
            _ShowContours = value;
            Invalidate();
        }

        /// <summary>
        /// Any value other than Rainbow selects the saturation provider.
        /// </summary>
        private void SetColourProviderType(ColourProviderType value)
        {
            _ColourProviderType = value;
            if (_ColourProviderType == ColourProviderType.Rainbow)
                _ColourProvider = new RainbowProvider();
            else
                _ColourProvider = new SaturationProvider();
            Invalidate();
        }

        private void SetXAxisText(string value)
        {
            _XAxisText = value;
            Invalidate();
        }

        private void SetYAxisText(string value)
        {
            _YAxisText = value;
            Invalidate();
        }

        private void SetUnitType(UnitType value)
        {
            _UnitType = value;
            Invalidate();
        }

        #endregion Getters and Setters

        #region Hit Testing
        /// <summary>
        /// The graph is tested before the legend. Axis areas, titles and margins all return Margin,
        /// as does every point before the first layout.
        /// </summary>
        public HeatMapRegion HitTest(Point p)
        {
            if (_GraphRect.Contains(p))
                return HeatMapRegion.Graph;
            if (_LegendRect.Contains(p))
                return HeatMapRegion.Legend;
            return HeatMapRegion.Margin;
        }

        /// <summary>
        /// Converts a pixel inside the graph to grid indices, with −1 and false outside the graph
        /// or for null data.
        /// </summary>
        public Boolean GetRealCursorPos(Point p, out int x, out int y)
        {
            x = -1;
            y = -1;
            if (!_GraphRect.Contains(p))
                return false;
            IHeatMapData data = GetData();
            if (data == null)
                return false;

            // If any step throws, the method returns false, and x may already hold a computed
            // value.
            try
            {
                // Integer division bins the pixel into a column; with width 200 and 20 columns, an
                // offset of 57 gives 57×20/200 = 5. Contains excludes the right and bottom edges,
                // so indices stay below NumX and NumY.
                x = ((p.X - _GraphRect.Left)*data.NumX)/_GraphRect.Width;
                y = ((p.Y - _GraphRect.Top)*data.NumY)/_GraphRect.Height;
                // The row is flipped because data row 0 is drawn at the bottom.
                y = data.NumY - y - 1;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion #region Hit Testing

        #endregion Code Region

        /// <summary>
        /// Disposes the designer component container when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the resources and wires the Load, Paint and SizeChanged handlers that drive
        /// layout and drawing.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HeatMapControl));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "HeatMapControl";
            Load += new EventHandler(HeatMapControl_Load);
            Paint += new PaintEventHandler(HeatMapControl_Paint);
            SizeChanged += new EventHandler(HeatMapControl_SizeChanged);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Holds the value range used by GetColor. GetMinMax returns the stored range, which subclasses
    /// may have adjusted from what SetMinMax received.
    /// </summary>
    internal abstract class BaseColourProvider : IColourProvider
    {
        protected double _Min;
        protected double _Max;
        public abstract Color GetColor(double z);

        public virtual void SetMinMax(double min, double max)
        {
            _Min = min;
            _Max = max;
        }

        public void GetMinMax(out double min, out double max)
        {
            min = _Min;
            max = _Max;
        }
    }

    /// <summary>
    /// Spreads the range over hue from red at the minimum to blue at the maximum.
    /// </summary>
    internal class RainbowProvider : BaseColourProvider
    {
        /// <summary>
        /// Throws when min is not below max. The values are stored before the check, so an invalid
        /// range remains set.
        /// </summary>
        public override void SetMinMax(double min, double max)
        {
            base.SetMinMax(min, max);
            if (_Min >= _Max)
                throw new ArgumentException("Invalid min/max values");
        }

        public override Color GetColor(double z)
        {
            // The minimum maps to hue 0 and the maximum to hue 2/3. FromValue clamps to 0..1, so
            // values below the minimum stay red and values above the maximum move on around the
            // hue circle until clamped.
            return RainbowColor.FromValue((z - _Min) / (_Max - _Min) * 0.6666666666666666);
        }
    }

    /// <summary>
    /// Shades negative values red and positive values blue, fading to white at zero.
    /// </summary>
    internal class SaturationProvider : BaseColourProvider
    {
        /// <summary>
        /// Makes the range symmetric about zero: 0..8 and 3..8 become −8..8, −6..−1 becomes −6..6,
        /// and −2..5 becomes −5..5.
        /// </summary>
        public override void SetMinMax(double min, double max)
        {
            if (min >= 0 && max > 0)
                base.SetMinMax(-max, max);
            else if (min < 0 && max <= 0)
                base.SetMinMax(min, -min);
            else if (min == 0 && max == 0)
                base.SetMinMax(-1, 1);
            else
            {
                double newMax = Math.Max(Math.Abs(min), Math.Abs(max));
                base.SetMinMax(-newMax, newMax);
            }
            
            if (_Min >= 0 || _Max <= 0)
                throw new ArgumentException("Invalid min/max values");
        }

        public override Color GetColor(double z)
        {
            // Positive values are blue, with lightness falling from 1 (white) near zero to 0.5
            // (full blue) at the maximum; with a maximum of 8, z = 4 gives lightness 0.75.
            if (z > 0)
                return RainbowColor.HSL2RGB(0.6666666666666666, 1.0, 0.5*(1 + (_Max - z)/(_Max - 0)));
            // Zero and negative values are red, with lightness 1 at zero and 0.5 at the minimum.
            return RainbowColor.HSL2RGB(0, 1.0, 0.5*(1 + (z - _Min)/(0 - _Min)));
        }
    }

    /// <summary>
    /// Static conversions between HSL and RGB, with each component in the range 0..1.
    /// </summary>
    internal class RainbowColor
    {
        /// <summary>
        /// Normalises d to its position within min..max and passes that to FromValue, so min gives
        /// red.
        /// </summary>
        public static Color FromRange(double d, double min, double max)
        {
            return FromValue((d - min)/(max - min));
        }

        /// <summary>
        /// Clamps d to 0..1 and uses it as the hue at full saturation and lightness 0.5.
        /// </summary>
        public static Color FromValue(double d)
        {
            return HSL2RGB(Math.Max(0, Math.Min(d, 1)), 1.0, 0.5);
        }

        public static Color HSL2RGB(double h, double sl, double l)
        {
            double v;
            double r = l;
            double g = l;
            double b = l;
            // v is the largest channel and m the smallest; for h = 0, s = 1 and l = 0.5 these are
            // 1 and 0, giving pure red.
            v = (l <= 0.5) ? (l*(1.0 + sl)) : (l + sl - l*sl);
            if (v > 0)
            {
                var m = l + l - v;
                var sv = (v - m)/v;
                // The hue is split into six sextants, and each one raises or lowers one channel
                // between m and v by the fractional part.
                h *= 6.0;
                int sextant = (int) h;
                var fract = h - sextant;
                var vsf = v*sv*fract;
                var mid1 = m + vsf;
                var mid2 = v - vsf;
                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;
                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }
            // Channels are scaled from 0..1 to bytes; Convert.ToByte rounds rather than truncates.
            return Color.FromArgb((Convert.ToByte(r*255.0)), (Convert.ToByte(g*255.0)), (Convert.ToByte(b*255.0)));
        }

        /// <summary>
        /// Reverses HSL2RGB. Pure blue gives h = 4/6 ≈ 0.667, s = 1 and l = 0.5, and any grey
        /// returns early with h and s at 0.
        /// </summary>
        public static void RGB2HSL(Color rgb, out double h, out double s, out double l)
        {
            double r = rgb.R/255.0;
            double g = rgb.G/255.0;
            double b = rgb.B/255.0;
            double v;
            double m;
            double vm;
            double r2, g2, b2;

            h = 0; // default to black
            s = 0;
            l = 0;
            v = Math.Max(r, g);
            v = Math.Max(v, b);
            m = Math.Min(r, g);
            m = Math.Min(m, b);
            l = (m + v)/2.0;
            if (l <= 0.0)
                return;
            vm = v - m;
            s = vm;
            if (s > 0.0)
                s /= (l <= 0.5) ? (v + m) : (2.0 - v - m);
            else
                return;
            r2 = (v - r)/vm;
            g2 = (v - g)/vm;
            b2 = (v - b)/vm;
            // The hue sextant comes from which channel is the largest, with r2, g2 and b2 giving
            // the position within it.
            if (r == v)
                h = (g == m ? 5.0 + b2 : 1.0 - g2);
            else if (g == v)
                h = (b == m ? 1.0 + r2 : 3.0 - b2);
            else
                h = (r == m ? 3.0 + g2 : 5.0 - r2);
            h /= 6.0;
        }
    }

    /// <summary>
    /// A 20×20 grid on integer coordinates 0..19, whose Z forms a cone peaking at the centre (9.5,
    /// 9.5).
    /// </summary>
    internal class TestHeatmapSource : IHeatMapData
    {
        /// <summary>
        /// The reported bounds are wider than the real grid values: the value nearest the centre is
        /// about 6.44 and the corners reach only about −6.29.
        /// </summary>
        public double MaxZ
        {
            get { return Math.Sqrt(200) - 7; }
        }

        public double MinZ
        {
            get { return -7; }
        }

        public int NumX
        {
            get { return 20; }
        }

        public int NumY
        {
            get { return 20; }
        }

        public bool ValidData
        {
            get { return true; }
        }

        public double GetX(int i)
        {
            return i;
        }

        public double GetY(int i)
        {
            return i;
        }

        public double GetZ(int i, int j)
        {
            double xMiddle = (GetX(0) + GetX(NumX - 1))/2;
            double yMiddle = (GetY(0) + GetY(NumY - 1))/2;
            // Z is √200 minus the distance from the centre, minus 7, so it falls by one unit for
            // each unit away from the centre.
            return Math.Sqrt(200) - Math.Sqrt(Math.Pow(GetX(i) - xMiddle, 2) + Math.Pow(GetY(j) - yMiddle, 2)) - 7;
        }

        public string MissingDataMessage
        {
            get { return "No data available"; }
        }
    }
}
