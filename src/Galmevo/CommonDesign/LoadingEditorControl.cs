/*
 * Hit-test regions, plotting series and small data holders for an interactive loading editor that
 * draws depth-based charts. BaseHotspot and its two subclasses describe areas of the chart that
 * can be picked with the mouse. Each one tests a point against its own rectangle, picks a drag
 * cursor from its movement direction and draws its marker with the current value printed at a left
 * margin. XYSeries holds points and plots them with data X running down the chart and data Y
 * running across, optionally with dotted min and max limit lines. LoadingEditorUpdateEventArgs
 * carries a changed hole to event handlers.
 */
using Galmevo.EVLibrary.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Base for pickable chart regions. Its virtual members do nothing by default: HitTest is
    /// always false, the cursor is the default one and Draw draws nothing, so a plain BaseHotspot
    /// can never be picked.
    /// </summary>
    public class BaseHotspot
    {
        public Rectangle Limits { get; set; }

        public HotSpotMovementDir Direction { get; set; }

        public object Target { get; set; }

        public string Info { get; set; }
        public int Rank { get; set; }

        public virtual Cursor MoveCursor(ILoadingEditor editor)
        {
            return Cursors.Default;
        }

        public virtual void Draw(Graphics g, Point loc, double value, int margin, Font font) { }

        public virtual bool HitTest(Point pt)
        {
            return false;
        }

        /// <summary>
        /// True only for an Info that is neither null nor empty.
        /// </summary>
        public bool HasInfo()
        {
            return Info != null && Info != "";
        }

        /// <summary>
        /// Splits Info on '|' and appends each piece in order, so "Depth|Max" adds "Depth" then
        /// "Max". An empty Info adds one empty entry, while a null list or a null Info adds
        /// nothing.
        /// </summary>
        public virtual void AddInformation(List<string> info)
        {
            if (info == null || Info == null) return;
            string[] parts = Info.Split('|');
            foreach (string s in parts)
            {
                info.Add(s);
            }
        }
    }

    /// <summary>
    /// Point-like hotspot whose hit area is exactly Position.
    /// </summary>
    public class HotSpot : BaseHotspot
    {
        public Rectangle Position { get; set; }

        public HotSpot(int rank, object target, Rectangle position, Rectangle limits, HotSpotMovementDir direction, int tol, string info)
        {
            Rank = rank;
            Position = position;
            position.Inflate(new Size(tol, tol));
            Limits = limits;
            Direction = direction;
            Target = target;
            Info = info;
        }

        /// <summary>
        /// Rectangle.Contains includes the left and top edges but excludes the right and bottom
        /// ones.
        /// </summary>
        public override bool HitTest(Point pt)
        {
            return Position.Contains(pt);
        }

        /// <summary>
        /// Only a Vertical hotspot reads the editor, so editor may be null for the other
        /// directions.
        /// </summary>
        public override Cursor MoveCursor(ILoadingEditor editor)
        {
            if (Direction == HotSpotMovementDir.Horizontal) return Cursors.VSplit;
            if (Direction == HotSpotMovementDir.Vertical) return editor.MovePtCur;
            return Cursors.Default;
        }

        /// <summary>
        /// Draws a circle whose diameter is Position.Width, placed at Position.X and centred
        /// vertically on loc.Y rather than on Position. It then prints value with one decimal at x
        /// = margin, so 2.345 shows as "2.3".
        /// </summary>
        public override void Draw(Graphics g, Point loc, double value, int margin, Font font)
        {
            int sz = Position.Width;
            Rectangle r = new Rectangle(Position.X, loc.Y - (sz / 2), sz, sz);
            g.DrawEllipse(Pens.Red, r);

            // The height of a sample string is used to centre the label vertically on loc.Y.
            SizeF strSize = g.MeasureString("1.1", font);
            g.DrawString(value.ToString("F1"), font, Brushes.Red, margin, loc.Y - (strSize.Height / 2));
        }
    }

    /// <summary>
    /// Line-shaped hotspot between StartPos and EndPos. Its hit area is the bounding box of the two
    /// points grown by tol on every side.
    /// </summary>
    public class Stretcher : BaseHotspot
    {
        public Point StartPos { get; set; }

        public Point EndPos { get; set; }

        /// <summary>
        /// Hit rectangle computed once in the constructor; changing StartPos or EndPos afterwards
        /// does not move it.
        /// </summary>
        private Rectangle _Position;

        public Stretcher(int rank, object target, Point start, Point end, Rectangle limits, HotSpotMovementDir direction, int tol, string info)
        {
            Rank = rank;
            StartPos = start;
            EndPos = end;
            Limits = limits;
            Direction = direction;
            Target = target;

            // res0 becomes the top-left corner and res1 the bottom-right corner of the two points,
            // whatever order they are given in.
            Point res0 = new Point(start.X, start.Y);
            Point res1 = new Point(start.X, start.Y);
            if (end.X < res0.X) res0.X = end.X;
            if (end.Y < res0.Y) res0.Y = end.Y;
            if (end.X > res1.X) res1.X = end.X;
            if (end.Y > res1.Y) res1.Y = end.Y;

            // The +1 makes the far edge inclusive under Rectangle.Contains. For example, start
            // (10,20), end (30,5) and tol 2 give X=8, Y=3, width 25 and height 20, so x from 8 to
            // 32 and y from 3 to 22 hit.
            _Position = new Rectangle(res0.X - tol, res0.Y - tol, res1.X - res0.X + 2 * tol + 1, res1.Y - res0.Y + 2 * tol + 1);
            Info = info;
        }

        public override bool HitTest(Point pt)
        {
            return _Position.Contains(pt);
        }

        public override Cursor MoveCursor(ILoadingEditor editor)
        {
            if (Direction == HotSpotMovementDir.Horizontal) return Cursors.VSplit;
            if (Direction == HotSpotMovementDir.Vertical) return Cursors.HSplit;
            return Cursors.Default;
        }

        /// <summary>
        /// Draws a dotted red horizontal line at loc.Y from x = 0 to EndPos.X, then the value label
        /// at the margin; the using block disposes the pen.
        /// </summary>
        public override void Draw(Graphics g, Point loc, double value, int margin, Font font)
        {
            using (var pen = new Pen(Color.Red))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                g.DrawLine(pen, 0, loc.Y, EndPos.X, loc.Y);

                SizeF strSize = g.MeasureString("1.1", font);
                g.DrawString(value.ToString("F1"), font, Brushes.Red, margin, loc.Y - (strSize.Height / 2));
            }
        }
    }

    public class XYPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Plain holder of four values for one depth; nothing here checks or relates them.
    /// </summary>
    public class BurdenPoint
    {
        public double Depth { get; set; }
        public double Burden { get; set; }
        public double BurdenAbs { get; set; }
        public double Burden3D { get; set; }
        public BurdenPoint(double depth, double burden, double burdenabs, double burden3d)
        {
            Depth = depth;
            Burden = burden;
            BurdenAbs = burdenabs;
            Burden3D = burden3d;
        }
    }

    /// <summary>
    /// A named point series with an optional limit band. Callers add to Points directly, and all
    /// drawing reads the points in list order.
    /// </summary>
    public class XYSeries
    {
        public enum XYSeriesType { Line, Cross, X, Square, Scatter };

        public XYSeriesType SeriesType { get; set; }
        public List<XYPoint> Points = new List<XYPoint>();

        /// <summary>
        /// MinLimit and MaxLimit are on the same scale as the Y values. Equal values, such as both
        /// zero, turn the limit lines off in Draw.
        /// </summary>
        public double MaxLimit;
        public double MinLimit;
        public Color SeriesColor { get; set; }
        public string Name;

        public XYSeries(XYSeriesType seriesType, Color color, double minLimit, double maxLimit)
        {
            SeriesType = seriesType;
            SeriesColor = color;
            MinLimit = minLimit;
            MaxLimit = maxLimit;
        }

        /// <summary>
        /// Multiplies every Y and both limits by factor in place and leaves X unchanged. With
        /// factor 2, a Y of 1.5 with limits 1 and 3 becomes 3 with limits 2 and 6.
        /// </summary>
        public void YScaleData(double factor)
        {
            MinLimit = MinLimit * factor;
            MaxLimit = MaxLimit * factor;

            foreach (XYPoint p in Points)
            {
                p.Y = p.Y * factor;
            }
        }

        /// <summary>
        /// Returns a new list that keeps each X and replaces each Y with the median-filtered value
        /// at the same index. Points itself is not changed, and the loop needs the filter to return
        /// at least Points.Count values.
        /// </summary>
        public List<XYPoint> FilterData(int filterWidth)
        {
            List<XYPoint> clean = new List<XYPoint>();
            double[] dirty = Points.Select(x => x.Y).ToArray<double>();
            double[] median = MedianFilter.FilterNoReflection(dirty, filterWidth);
            for (int i = 0; i < Points.Count; i++)
            {
                clean.Add(new XYPoint(Points[i].X, median[i]));
            }

            return clean;
        }

        /// <summary>
        /// Data X maps to the vertical pixel offset and data Y to the horizontal one: X 5 with
        /// xStart 0 and xScale 10 lies 50 pixels below rect.Top. Convert.ToInt32 rounds halves to
        /// the even integer.
        /// </summary>
        private Point GetPoint(int i, Rectangle rect, double xStart, double xScale, double yStart, double yScale)
        {
            // Flip x and y
            int y = Convert.ToInt32((Points[i].X - xStart) * xScale);
            int x = Convert.ToInt32((Points[i].Y - yStart) * yScale);
            Point loc = new Point(rect.Left + x, rect.Top + y);
            return loc;
        }

        /// <summary>
        /// The caller's clip is replaced by rect while drawing and restored in finally, even if
        /// drawing throws.
        /// </summary>
        public void Draw(Graphics g, Rectangle rect, double xStart, double xScale, double yStart, double yScale)
        {
            Region oldClip = g.Clip;
            try
            {
                // Make it easy to clip graph data to prevent points going beyond axis lines
                g.Clip = new Region(rect);

                // Draw Line
                using (var p = new Pen(SeriesColor, 2))
                {
                    switch (SeriesType)
                    {
                        case XYSeriesType.Line:
                            // Joins consecutive points in list order, so a series with fewer than
                            // two points draws no line.
                            for (int i = 0; i < Points.Count - 1; i++)
                            {
                                g.DrawLine(p, GetPoint(i, rect, xStart, xScale, yStart, yScale), GetPoint(i + 1, rect, xStart, xScale, yStart, yScale));
                            }
                            break;

                        case XYSeriesType.Square:

                            // Each marker is an 8-pixel square, cross or X centred on the point's
                            // pixel position; the clip cuts markers that lie near the edge.
                            for (int i = 0; i < Points.Count; i++)
                            {
                                Point loc = GetPoint(i, rect, xStart, xScale, yStart, yScale);
                                g.DrawLine(p, loc.X - 4, loc.Y - 4, loc.X + 4, loc.Y - 4);
                                g.DrawLine(p, loc.X + 4, loc.Y - 4, loc.X + 4, loc.Y + 4);
                                g.DrawLine(p, loc.X + 4, loc.Y + 4, loc.X - 4, loc.Y + 4);
                                g.DrawLine(p, loc.X - 4, loc.Y + 4, loc.X - 4, loc.Y - 4);
                            }
                            break;

                        case XYSeriesType.Cross:
                            for (int i = 0; i < Points.Count; i++)
                            {
                                Point loc = GetPoint(i, rect, xStart, xScale, yStart, yScale);
                                g.DrawLine(p, loc.X - 4, loc.Y, loc.X + 4, loc.Y);
                                g.DrawLine(p, loc.X, loc.Y - 4, loc.X, loc.Y + 4);
                            }
                            break;

                        case XYSeriesType.X:
                            for (int i = 0; i < Points.Count; i++)
                            {
                                Point loc = GetPoint(i, rect, xStart, xScale, yStart, yScale);
                                g.DrawLine(p, loc.X - 4, loc.Y - 4, loc.X + 4, loc.Y + 4);
                                g.DrawLine(p, loc.X + 4, loc.Y - 4, loc.X - 4, loc.Y + 4);
                            }
                            break;

                    }
                }

                // Limit lines are vertical because Y values run across the chart, and each line's
                // x position uses the same mapping as GetPoint.
                if (MinLimit != MaxLimit)
                {
                    using (Pen pMaxLimit = new Pen(Color.Red, 2), pMinLimit = new Pen(Color.Blue, 2))
                    {
                        pMaxLimit.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        pMinLimit.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        // Draw Max Limit Line
                        int y = Convert.ToInt32((MaxLimit - yStart) * yScale) + rect.Left;
                        // Spans the full height of rect.
                        g.DrawLine(pMinLimit, y, rect.Top, y, rect.Bottom);

                        // Draw Min Limit Line
                        y = Convert.ToInt32((MinLimit - yStart) * yScale) + rect.Left;
                        g.DrawLine(pMaxLimit, y, rect.Top, y, rect.Bottom);
                    }
                }

            }
            finally
            {
                // Restore Clip
                g.Clip = oldClip;
            }

        }

    }

    /// <summary>
    /// Event data carrying the hole passed to the constructor; Hole is read-only.
    /// </summary>
    public class LoadingEditorUpdateEventArgs : EventArgs
    {
        private BaseHole _Hole;
        public LoadingEditorUpdateEventArgs(BaseHole hole)
        {
            _Hole = hole;
        }

        public BaseHole Hole
        {
            get { return _Hole; }
        }
    }
}
