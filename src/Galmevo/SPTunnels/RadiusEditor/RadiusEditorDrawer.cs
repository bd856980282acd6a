/*
 * Draws a model of straight and arc segments onto a Graphics surface over a grid, and maps mouse
 * positions back to world coordinates for hover and selection. The constructor fits the model's
 * extent into the given width and height with a 10% margin, and picks a grid spacing from a fixed
 * list. Draw paints vertical and then horizontal grid lines, then every segment, colouring the
 * hovered and highlighted ones and, when Mirror is set, also drawing each segment reflected across
 * world X = 0. UpdateHover stores the index that the next Draw call shows as hovered. With no
 * model or extent, the scale is 1, Selected returns -1 and Draw paints nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class RadiusEditorDrawer
    {
        private RadiusEditorModel _Model;
        private double _Scale;
        private double _GridScale;
        private int _Height;
        private int _Width;
        private int _Highlighted;
        private int _Hover;

        /// <summary>
        /// Candidate grid spacings in world units; the constructor picks the one whose on-screen
        /// size is closest to BEST_GRID pixels.
        /// </summary>
        private static Double[] GRID_SCALES = { 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100 };
        private static Double BEST_GRID = 80;

        public RadiusEditorDrawer(RadiusEditorModel m, int height, int width, int highlighted)
        {
            _Model = m;
            _Height = height;
            _Width = width;
            _Highlighted = highlighted;
            _Hover = -1;

            if (_Model == null || _Model.Extent == null)
            {
                _Scale = 1;
                _GridScale = 1;
                return;
            }

            // determine best scaling factor
            double xScale = width / (_Model.Extent.MaxX - _Model.Extent.MinX);
            double yScale = height / (_Model.Extent.MaxY - _Model.Extent.MinY);
            // The smaller axis scale keeps the whole extent visible, and 0.9 leaves a margin.
            // Example: width 400 over an extent 10 wide gives 40, height 300 over an extent 5 high
            // gives 60, so _Scale = 36.
            _Scale = Math.Min(xScale, yScale) * 0.9;

            Double currentDist = 99999.0;
            foreach( Double d in GRID_SCALES )
            {
                // With _Scale 36, spacing 2 gives 72 px (distance 8) and 5 gives 180 px, so 2 is
                // chosen.
                double dist = Math.Abs(d * _Scale - BEST_GRID);
                if (dist < currentDist)
                {
                    currentDist = dist;
                    _GridScale = d;
                }
            }
        }

        /// <summary>
        /// Calculate the screen location of the given X
        /// </summary>
        /// <param name="worldX"></param>
        /// <returns></returns>
        private int TranslateXToScreen(double worldX)
        {
            // Centres the extent on the screen; _Width/2 is integer division. Example: MinX 0,
            // MaxX 10, _Scale 36, _Width 400: world 0 maps to 0 + 200 - 180 = 20, and world 10
            // maps to 380.
            return (int)Math.Round( (worldX - _Model.Extent.MinX) * _Scale + _Width/2 - _Scale * (_Model.Extent.MaxX - _Model.Extent.MinX) / 2);
        }

        /// <summary>
        /// Calculate the screen location of the given Y
        /// </summary>
        /// <param name="worldY"></param>
        /// <returns></returns>
        private int TranslateYToScreen(double worldY)
        {
            // Multiplies world Y by Y_DIRECTION before applying the same centring as X;
            // TranslateYToWorld applies the factor last to reverse this.
            return (int)Math.Round( ((worldY * RadiusEditorModel.Y_DIRECTION) - _Model.Extent.MinY) * _Scale + _Height / 2 - _Scale * (_Model.Extent.MaxY - _Model.Extent.MinY) / 2);
        }

        /// <summary>
        /// Calculate the world X coordinate of the given screen position
        /// </summary>
        /// <param name="screenX"></param>
        /// <returns></returns>
        private double TranslateXToWorld(double screenX)
        {
            // Inverse of TranslateXToScreen without rounding: screen 20 gives (20 + 180 - 200) /
            // 36 + 0 = 0.
            return ((screenX + _Scale * (_Model.Extent.MaxX - _Model.Extent.MinX) / 2 - _Width / 2) / _Scale) + _Model.Extent.MinX;
        }

        /// <summary>
        /// Calculate the world Y coordinate of the given screen position
        /// </summary>
        /// <param name="screenY"></param>
        /// <returns></returns>
        private double TranslateYToWorld(double screenY)
        {
            return ((screenY + _Scale * (_Model.Extent.MaxY - _Model.Extent.MinY) / 2 - _Height / 2) / _Scale + _Model.Extent.MinY) * RadiusEditorModel.Y_DIRECTION;
        }

        private double Remainder(double dividend, double divisor)
        {
            // Returns the fractional part of the quotient times the divisor, which keeps the
            // dividend's sign: Remainder(-3.7, 2) = (-1.85 + 1) * 2 = -1.7.
            return ( dividend / divisor - Math.Truncate( dividend / divisor ) ) * divisor;
        }

        private double Next(double current, double interval)
        {
            // Truncates toward zero onto a multiple of interval: Next(3.7, 2) = 2 and Next(-3.7,
            // 2) = -2, so for negative input the result lies above current.
            return current - Remainder(current, interval);
        }

        public int Selected(double x, double y)
        {
            if (_Model == null || _Model.Extent == null)
                return -1;
            // The screen point is converted to world coordinates and the model decides which
            // segment index, if any, it hits.
            return _Model.SelectedSegment(TranslateXToWorld(x), TranslateYToWorld(y));
        }

        /// <summary>
        /// Returns true only when the hovered index changes, letting the caller repaint only then;
        /// Draw reads _Hover.
        /// </summary>
        public bool UpdateHover(double x, double y)
        {
            int selected = Selected(x,y);
            if (selected != _Hover)
            {
                _Hover = selected;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Paint the tunnel on the given graphics
        /// </summary>
        /// <param name="g"></param>
        public void Draw(Graphics g)
        {
            if (_Model == null || _Model.Extent == null)
                return;
            // Draw the grid
            Pen blackPen = new Pen(Brushes.Gray);
            double minX = TranslateXToWorld(0);
            double maxX = TranslateXToWorld(_Width);
            // Starts on a multiple of the grid spacing and steps by _GridScale until it passes the
            // right edge of the view.
            double loc = Next(minX, _GridScale);
            while( loc < maxX )
            {
                // Repeated addition accumulates floating-point error, so the zero axis is detected
                // with a tolerance instead of an exact comparison.
                if (Math.Abs(loc) < 0.001)
                {
                    blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    blackPen.Color = Color.Black;
                }
                else
                {
                    blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    blackPen.Color = Color.Gray;
                }
                int screenLoc = TranslateXToScreen(loc);
                g.DrawLine(blackPen, new Point(screenLoc, 0), new Point(screenLoc, _Height));

                loc += _GridScale;
            }

            double minY = TranslateYToWorld(0);
            double maxY = TranslateYToWorld(_Height);
            // Both the step and the loop test are multiplied by Y_DIRECTION, so the walk moves in
            // the direction screen Y grows and the comparison holds for either sign of
            // Y_DIRECTION.
            loc = Next(minY, _GridScale * RadiusEditorModel.Y_DIRECTION );
            while (loc * RadiusEditorModel.Y_DIRECTION < maxY * RadiusEditorModel.Y_DIRECTION)
            {
                if (Math.Abs(loc) < 0.001)
                {
                    blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    blackPen.Color = Color.Black;
                }
                else
                {
                    blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    blackPen.Color = Color.Gray;
                }
                int screenLoc = TranslateYToScreen(loc);
                g.DrawLine(blackPen, new Point(0, screenLoc), new Point(_Width, screenLoc));
                loc += _GridScale * RadiusEditorModel.Y_DIRECTION;
            }

            // Draw the model segments
            Pen redPen = new Pen(Brushes.Red);
            for (int i = 0; i < _Model.Segments.Count; ++i)
            {
                Segment s = (Segment)_Model.Segments[i];
                // Hover is checked first, so a segment that is both hovered and highlighted is
                // drawn blue.
                if (i == _Hover)
                {
                    redPen.Width = 2;
                    redPen.Color = Color.Blue;
                    // Draw a line from the radius's centre to the startpoint and to the endpoint
                    g.DrawLine(redPen, new Point(TranslateXToScreen(s.CentreX), TranslateYToScreen(s.CentreY)), new Point(TranslateXToScreen(s.StartX), TranslateYToScreen(s.StartY)));
                    g.DrawLine(redPen, new Point(TranslateXToScreen(s.CentreX), TranslateYToScreen(s.CentreY)), new Point(TranslateXToScreen(s.EndX), TranslateYToScreen(s.EndY)));
                }
                else if ( i == _Highlighted )
                {
                    redPen.Width = 2;
                    redPen.Color = Color.Red;
                    // Draw a line from the radius's centre to the startpoint and to the endpoint
                    g.DrawLine(redPen, new Point(TranslateXToScreen(s.CentreX), TranslateYToScreen(s.CentreY)), new Point(TranslateXToScreen(s.StartX), TranslateYToScreen(s.StartY)));
                    g.DrawLine(redPen, new Point(TranslateXToScreen(s.CentreX), TranslateYToScreen(s.CentreY)), new Point(TranslateXToScreen(s.EndX), TranslateYToScreen(s.EndY)));
                }
                else
                {
                    // Ordinary segments get only their outline in black, without the lines to the
                    // centre.
                    redPen.Width = 2;
                    redPen.Color = Color.Black;
                }

                if (s.Straight)
                {
                    g.DrawLine(redPen, new Point(TranslateXToScreen(s.StartX), TranslateYToScreen(s.StartY)), new Point(TranslateXToScreen(s.EndX), TranslateYToScreen(s.EndY)));

                    // The mirrored copy is reflected across world X = 0 and is always black; the
                    // pen is set again for the next segment by the branches above.
                    if (_Model.Mirror)
                    {
                        redPen.Width = 2;
                        redPen.Color = Color.Black;
                        g.DrawLine(redPen, new Point(TranslateXToScreen(-s.StartX), TranslateYToScreen(s.StartY)), new Point(TranslateXToScreen(-s.EndX), TranslateYToScreen(s.EndY)));

                    }
                }
                else
                {
                    // Rectangle is topleft and bottom right of the arc's enclosing circle
                    int x0 = TranslateXToScreen(s.CentreX - s.Radius);
                    // The radius offset is multiplied by Y_DIRECTION to match the factor
                    // TranslateYToScreen applies, so y0 and y1 bound the circle vertically on
                    // screen.
                    int y0 = TranslateYToScreen(s.CentreY - s.Radius * RadiusEditorModel.Y_DIRECTION);
                    int x1 = TranslateXToScreen(s.CentreX + s.Radius);
                    int y1 = TranslateYToScreen(s.CentreY + s.Radius * RadiusEditorModel.Y_DIRECTION);
                    // The sweep is EndAngle - StartAngle degrees, measured from StartAngle within
                    // the circle's bounding rectangle.
                    g.DrawArc(redPen, new Rectangle(x0, y0, x1 - x0, y1 - y0), (float)s.StartAngle, (float)(s.EndAngle - s.StartAngle));

                    if (_Model.Mirror)
                    {
                        redPen.Width = 2;
                        redPen.Color = Color.Black;

                        // Rectangle is topleft and bottom right of the arc's enclosing circle
                        x0 = TranslateXToScreen(-s.CentreX - s.Radius);
                        x1 = TranslateXToScreen(-s.CentreX + s.Radius);
                        // Reflecting across the vertical axis maps angle a to 180 - a and reverses
                        // direction, so the mirrored arc starts at 180 - EndAngle with the same
                        // sweep. Example: 0 to 90 becomes start 90, sweep 90. y0 and y1 are reused
                        // because only X changes.
                        double newStart = (180 - s.EndAngle) % 360;

                        g.DrawArc(redPen, new Rectangle(x0, y0, x1 - x0, y1 - y0), (float)newStart, (float)(s.EndAngle - s.StartAngle));
                    }
                }
            }
            // Joins the last segment's end to its mirror image, closing the outline across the
            // centre line.
            if (_Model.Mirror && _Model.Segments.Count > 0)
            {
                redPen.Width = 2;
                redPen.Color = Color.Black;

                // Connect up the final points to the central line
                Segment last = (Segment)_Model.Segments[_Model.Segments.Count-1];
                g.DrawLine(redPen, new Point(TranslateXToScreen(last.EndX), TranslateYToScreen(last.EndY)), new Point(TranslateXToScreen(-last.EndX), TranslateYToScreen(last.EndY)));
            }
        }
    }
}
