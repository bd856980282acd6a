/*
 * Draws rotated text, boxed labels, rotated rectangles, pie discs and labelled arrow connectors on
 * a GDI+ Graphics. Each rotating helper saves the caller's world transform, translates to an
 * anchor, rotates by an angle given in radians and converted to degrees, draws at local
 * coordinates, then puts the saved transform back. Alignment offsets are worked out in screen
 * space from the measured string size before the rotation is applied. SpecialCordConnector
 * projects a point onto a line and passes both ends to SpecialTieConnector, which draws the arrow
 * and its label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galmevo.WinForms
{
    public class GDIGraphicsUtils
    {
        public static void RotateText(Graphics gr, Font font, Brush brush, string s, float x, float y, float angle, StringAlignment horizAlignment, StringAlignment vertAlignment)
        {
            // The angle is in radians. The text baseline runs along (cos, sin) after rotation and
            // (sin, -cos) points up from it, so the shifts below move the anchor along those two
            // axes.
            var sinAngle = (float)Math.Sin(angle);
            var cosAngle = (float)Math.Cos(angle);

            var stringSize = gr.MeasureString(s, font);
            if (horizAlignment == StringAlignment.Center)
            {
                // Near leaves the anchor at the start of the text. Example: a width of 40 at angle
                // 0 gives x -= 20 for Center. At angle π/2 it gives y -= 20 instead, because the
                // text then runs downward.
                x -= cosAngle * stringSize.Width / 2;
                y -= sinAngle * stringSize.Width / 2;
            }
            else if (horizAlignment == StringAlignment.Far)
            {
                x -= cosAngle * stringSize.Width;
                y -= sinAngle * stringSize.Width;
            }
            if (vertAlignment == StringAlignment.Center)
            {
                // At angle 0, Center moves the anchor up by half the height, so the text is
                // centred vertically on the anchor. Far moves it up by the full height, so the
                // bottom of the text sits on the anchor.
                x += sinAngle * stringSize.Height / 2;
                y -= cosAngle * stringSize.Height / 2;
            }

            else if (vertAlignment == StringAlignment.Far)
            {
                x += sinAngle * stringSize.Height;
                y -= cosAngle * stringSize.Height;
            }

            var oldTransform = gr.Transform;
            gr.TranslateTransform(x, y);
            // RotateTransform takes degrees, so the angle is converted here. The rotation comes
            // after the translation, so the text turns about the shifted anchor.
            gr.RotateTransform((float)(angle * 180 / Math.PI));

            gr.DrawString(s, font, brush, 0, 0);

            // Restoring the saved matrix keeps later drawing on gr free of this rotation.
            gr.Transform = oldTransform;
        }

        /// <summary>
        /// Uses the same anchor and alignment maths as the overload above. It fills a box with
        /// brush, outlines it with pen and writes the text in the pen's colour, and it restores the
        /// transform in a finally block.
        /// </summary>
        public static void RotateText(Graphics gr, Font font, Pen pen, Brush brush, string s, float x, float y, float angle, StringAlignment horizAlignment, StringAlignment vertAlignment)
        {
            var sinAngle = (float)Math.Sin(angle);
            var cosAngle = (float)Math.Cos(angle);

            var stringSize = gr.MeasureString(s, font);
            if (horizAlignment == StringAlignment.Center)
            {
                x -= cosAngle * stringSize.Width / 2;
                y -= sinAngle * stringSize.Width / 2;
            }
            else if (horizAlignment == StringAlignment.Far)
            {
                x -= cosAngle * stringSize.Width;
                y -= sinAngle * stringSize.Width;
            }
            if (vertAlignment == StringAlignment.Center)
            {
                x += sinAngle * stringSize.Height / 2;
                y -= cosAngle * stringSize.Height / 2;
            }

            else if (vertAlignment == StringAlignment.Far)
            {
                x += sinAngle * stringSize.Height;
                y -= cosAngle * stringSize.Height;
            }

            var oldTransform = gr.Transform;
            try
            {
                gr.TranslateTransform(x, y);
                gr.RotateTransform((float)(angle * 180 / Math.PI));

                // In rotated coordinates the box starts at (-2,-1) and is 4 wider and 2 taller
                // than the measured text. DrawRectangle takes the truncated integer rectangle, so
                // text 40.6 wide gives an outline 44 wide.
                var rect = new RectangleF(new PointF(-2, -1), new SizeF(stringSize.Width + 4, stringSize.Height + 2));
                gr.FillRectangle(brush, rect);
                gr.DrawRectangle(pen, Rectangle.Truncate(rect));

                using (var boxBrush = new SolidBrush(pen.Color))
                {
                    gr.DrawString(s, font, boxBrush, 2, 1);
                }
            }
            finally
            {
                gr.Transform = oldTransform;
            }
        }

        /// <summary>
        /// Rounds the point but truncates the size. For example, a width of 10.9 draws as 10.
        /// </summary>
        /// <summary>A disc of the given radius about the centre cut into count equal slices, slice i filled with colors[i], clockwise from the top.</summary>
        public static void DrawPie(Graphics gr, Point centre, float radius, int count, Color[] colors)
        {
            // The early return keeps 360f / count from dividing by zero.
            if (count <= 0 || radius <= 0) return;
            RectangleF r = new RectangleF(centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
            float sweep = 360f / count;
            // GDI+ angles run clockwise from the positive x axis, so -90 is the top. With count 4
            // the slices start at -90, 0, 90 and 180 degrees. The loop stops at the shorter of
            // count and colors.Length, so slices with no colour stay unfilled.
            for (int i = 0; i < count && i < colors.Length; i++)
                using (Brush b = new SolidBrush(colors[i]))
                    gr.FillPie(b, r.X, r.Y, r.Width, r.Height, -90f + i * sweep, sweep);
        }

        public static void DrawRotatedRectangle(Graphics gr, float angle, PointF pt, SizeF size, Brush brush, Pen pen)
        {
            // Example: pt (3.5, 2.4) rounds to (4, 2).
            DrawRotatedRectangle(gr, angle, Point.Round(pt), Size.Truncate(size), brush, pen);
        }
        public static void DrawRotatedRectangle(Graphics gr, float angle, Point pt, Size size, Brush brush, Pen pen)
        {

            var oldTransform = gr.Transform;
            try
            {
                // ResetTransform drops any transform the caller set, so pt is placed without it.
                // The rectangle's top-left corner sits at pt, and the rectangle turns about that
                // corner.
                gr.ResetTransform();
                gr.TranslateTransform(pt.X, pt.Y);
                gr.RotateTransform((float)(angle * 180 / Math.PI));

                var rect = new Rectangle(new Point(), size);
                if (brush != null)
                    gr.FillRectangle(brush, rect);
                if (pen != null)
                    gr.DrawRectangle(pen, rect);
            }
            finally
            {
                gr.Transform = oldTransform;
            }
        }

        public static void SpecialTieConnector(Graphics gr, Color color, Font font, string s, Point p1, Point p2)
        {
            var length = (float)Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));

            var stringSize = gr.MeasureString(s, font);

            var oldTransform = gr.Transform;
            gr.TranslateTransform(p1.X, p1.Y);
            // This turns the local negative y axis toward p2. If p2 is directly right of p1, atan2
            // gives 0 and the rotation is 90 degrees; if p2 is straight above p1, atan2 gives 90
            // and there is no rotation. Locally p2 is then at (0, -length) and the label box is
            // centred on (0, -length/2).
            gr.RotateTransform(90f - (float)(Math.Atan2(p1.Y - p2.Y, p2.X - p1.X) * 180 / Math.PI));

            using (var pen = new Pen(color))
            {
                // Draws a plain line from p1 to the near edge of the label box.
                gr.DrawLine(pen, 0, 0, 0, stringSize.Height / 2 - length / 2);

                gr.DrawRectangle(pen, -stringSize.Width / 2, -stringSize.Height / 2 - length / 2, stringSize.Width, stringSize.Height);

                pen.StartCap = LineCap.Custom;
                pen.CustomEndCap = new AdjustableArrowCap(3f, 3f);

                // The arrow cap is set only after the first line and the box are drawn, so only
                // this segment gets it; it runs from the far edge of the box to p2.
                gr.DrawLine(pen, 0, -length / 2 - stringSize.Height / 2, 0, -length);

                using (var brush = new SolidBrush(System.Drawing.Color.Black))
                {
                    gr.DrawString(s, font, brush, -stringSize.Width / 2, -stringSize.Height / 2 - length / 2);
                }
            }
            gr.Transform = oldTransform;
        }

        public static void SpecialCordConnector(Graphics gr, Color color1, Color color2, Font font, string delayStr, System.Nullable<Point> p, Point p2, Point p3)
        {
            if (p != null)
            {
                var pn = new Point(p.Value.X, p.Value.Y);

                double lx = p3.X - p2.X;
                double ly = p3.Y - p2.Y;

                // b scales the normal (-ly, lx) so that pn moved along it lands on the line
                // through p2 and p3, which makes pr the foot of the perpendicular. Example: p2
                // (0,0), p3 (10,0) and p (4,5) give b = -0.5 and pr (4,0). If p2 equals p3 this is
                // 0/0, and Convert.ToInt32 throws OverflowException on the NaN.
                var b = (lx * (p2.Y - pn.Y) - ly * (p2.X - pn.X)) / (lx * lx + ly * ly);

                var pr = new Point(Convert.ToInt32(pn.X - ly * b), Convert.ToInt32(pn.Y + lx * b));

                SpecialTieConnector(gr, color1, font, delayStr, pn, pr);
            }

            // Draws the p2–p3 line whether or not p is given. It is drawn after the connector, so
            // it lies on top where the two cross.
            using (var p4 = new Pen(color2))
            {
                gr.DrawLine(p4, p2, p3);
            }
        }
    }
}
