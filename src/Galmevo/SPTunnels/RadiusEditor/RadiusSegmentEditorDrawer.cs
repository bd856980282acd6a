/*
 * Renders a radius segment model into a fixed pixel area and maps mouse positions back to segment
 * indices. The constructor fixes the world-to-screen scale and the grid spacing from the model's
 * extent. The translate helpers centre that extent in the area with world Y pointing up, and both
 * Draw and Selected depend on them.
 */
using System;
using System.Drawing;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class RadiusSegmentEditorDrawer
    {
        private RadiusSegmentEditorModel _Model;
        private double _Scale;
        private double _GridScale;
        private int _Height;
        private int _Width;
        private int _Highlighted;

        private static double[] GRID_SCALES = new double[] {0.1, 0.2, 0.5, 1.0, 2.0, 5.0, 10.0, 20.0, 50.0, 100.0 };
        private static double BEST_GRID = 80.0;

        public RadiusSegmentEditorDrawer(RadiusSegmentEditorModel m, int height, int width, int highlighted)
        {
            _Model = m;
            _Height = height;
            _Width = width;
            _Highlighted = highlighted;


            if (_Model != null && _Model.Extent != null)
            {
                double xscale = width / (_Model.Extent.MaxX - _Model.Extent.MinX);
                double yscale = height / (_Model.Extent.MaxY - _Model.Extent.MinY);
                // The tighter axis decides, and the area keeps a 10% margin; e.g. an extent 200
                // wide and 100 tall in 800 by 400 pixels gives 4 on both axes and a scale of 3.6
                // pixels per unit.
                _Scale = Math.Min(xscale, yscale) * 0.9;
            }
            else
            {
                _Scale = 1.0;
            }

            // Picks the spacing whose pixel size is nearest BEST_GRID, with earlier entries
            // winning ties; at scale 3.6, spacing 20 gives 72 pixels and wins.
            double best = Double.MaxValue;
            foreach (double grid in GRID_SCALES)
            {
                double diff = Math.Abs(grid * _Scale - BEST_GRID);
                if (diff < best)
                {
                    best = diff;
                    _GridScale = grid;
                }
            }
        }

        private int TranslateXToScreen(double worldX)
        {
            // Measures from the extent's centre, scales, and offsets to the area's centre.
            return (int)(Math.Round((worldX - _Model.Extent.MidX) * _Scale)) + _Width / 2;
        }


        private int TranslateYToScreen(double worldY)
        {
            // Subtracted because screen Y grows downward while world Y grows upward.
            return _Height / 2 - (int)(Math.Round((worldY - _Model.Extent.MidY) * _Scale));
        }

        private double TranslateXToWorld(double screenX)
        {
            return ((screenX - _Width / 2) / _Scale) + _Model.Extent.MidX;
        }

        private double TranslateYToWorld(double screenY)
        {
            return ((_Height / 2 - screenY) / _Scale) + _Model.Extent.MidY;
        }

        private double Remainder(double dividend, double divisor)
        {
            // Keeps the dividend's sign because Truncate rounds toward zero; e.g. -7.3 and 2 give
            // -1.3.
            return (dividend / divisor - Math.Truncate(dividend / divisor)) * divisor;
        }

        private double Next(double current, double interval)
        {
            // Rounds toward zero to a multiple of interval: 7.3 gives 6 and -7.3 gives -6, so the
            // first grid line may fall before or after the visible edge.
            return current - Remainder(current, interval);
        }

        public int Selected(double x, double y)
        {
            if (_Model == null || _Model.Extent == null)
                return -1;
            // Returns -1 without a model or extent, or when the model's hit test finds nothing.
            return _Model.SelectedSegment(TranslateXToWorld(x), TranslateYToWorld(y));
        }

        public void Draw(Graphics g)
        {
            if (_Model == null || _Model.Extent == null)
                return;
            using (Pen p = new Pen(Brushes.Gray))
            {
                double arg0 = TranslateXToWorld(0);
                double arg1 = TranslateXToWorld(_Width);

                for (double x = Next(arg0, _GridScale); x < arg1; x += _GridScale)
                {
                    // The tolerance absorbs drift from repeatedly adding _GridScale, so the zero
                    // line still draws solid black as an axis.
                    if (Math.Abs(x) < 0.001)
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p.Color = Color.Black;
                    }
                    else
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        p.Color = Color.Gray;
                    }

                    int screenX = TranslateXToScreen(x);
                    g.DrawLine(p, new Point(screenX, 0), new Point(screenX, _Height));
                }

                // The bottom of the area maps to the smaller world Y, so the loop runs upward from
                // there.
                arg0 = TranslateYToWorld(_Height);
                arg1 = TranslateYToWorld(0);

                for (double y = Next(arg0, _GridScale); y < arg1; y += _GridScale)
                {
                    if (Math.Abs(y) < 0.001)
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        p.Color = Color.Black;
                    }
                    else
                    {
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        p.Color = Color.Gray;
                    }
                    
                    int screenY = TranslateYToScreen(y);
                    g.DrawLine(p, new Point(0, screenY), new Point(_Width, screenY));
                }
            }

            using (Pen p = new Pen(Brushes.Red))
            {
                for (int i = 0; i < _Model.Segments.Count; i++)
                {
                    RadiusSegment s = _Model.Segments[i];

                    if (i == _Highlighted)
                    {
                        p.Width = 2.0F;
                        p.Color = Color.Red;
                    }
                    else
                    {
                        p.Width = 2.0F;
                        p.Color = Color.Black;
                    }

                    // A zero radius marks a straight segment, drawn between its end points.
                    if (s.Radius == 0)
                    {
                        g.DrawLine(p, TranslateXToScreen(s.StartX), TranslateYToScreen(s.StartY),
                                      TranslateXToScreen(s.EndX), TranslateYToScreen(s.EndY));
                    }
                    else
                    {
                        // Because Y is flipped, the circle's world top (centre Y plus radius)
                        // gives the smaller screen Y, which becomes the rectangle's top.
                        int minX = TranslateXToScreen(s.CentreX - s.Radius);
                        int minY = TranslateYToScreen(s.CentreY - s.Radius);
                        int maxX = TranslateXToScreen(s.CentreX + s.Radius);
                        int maxY = TranslateYToScreen(s.CentreY + s.Radius);

                        // Angles are converted from radians; negating them accounts for GDI+
                        // measuring arc angles clockwise on a Y-down screen.
                        g.DrawArc(p, new Rectangle(minX, maxY, (maxX - minX), (minY - maxY)), (float)(-s.StartAngle * 180.0 / Math.PI), (float)(-s.SweepAngle * 180.0 / Math.PI));
                    }
                }
            }
        }
    }
}
