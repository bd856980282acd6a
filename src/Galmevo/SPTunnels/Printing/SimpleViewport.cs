/*
 * Maps world coordinates onto a device rectangle so that a given 3D extent is centred in the
 * rectangle and scaled to fit it.
 */
using System.Drawing;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Printing
{
   public class SimpleViewport : IdentityViewport
   {
        private T3DVector _Centre = null;
        private double _Scale = 1;

        public SimpleViewport()
        {
        }

        public SimpleViewport(T3DRectPrism extents, RectangleF rect)
        {
            _Centre = extents.Centre();
            // The smaller of the two axis ratios is used so the whole extent fits both ways. For
            // example, a 200 by 100 rectangle over extents of 50 by 10 gives ratios 4 and 10, so
            // the scale is 4.
            _Scale = rect.Width / extents.XExtent < rect.Height / extents.YExtent ? rect.Width / extents.XExtent : rect.Height / extents.YExtent;
        }

        public override System.Drawing.Point WorldToRect(T3DVector coords, System.Drawing.Rectangle rect)
        {
            float xPos(double x)
            {
                return (rect.Left + rect.Right) / 2 + (float)((x - _Centre.X) * _Scale);
            }

            float yPos(double y)
            {
                // Screen y grows downward, so the offset is subtracted to place larger world y
                // values higher up.
                return (rect.Top + rect.Bottom) / 2 - (float)((y - _Centre.Y) * _Scale);
            }

            return System.Drawing.Point.Truncate(new PointF(xPos(coords.X), yPos(coords.Y)));
        }
   }
}
