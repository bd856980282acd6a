/*
 * Maps world points onto a print rectangle: each point is copied, run through the stored
 * transform, and its Y and Z components are scaled by the print scale and centred in the target
 * rectangle, with Z pointing up the page. The static helpers convert between millimetres, points,
 * pixels and document units with GraphicsUnitConverter. The constructor uses them to size the
 * print font in document units from a text height given in millimetres.
 */
using System;
using System.Text;
using System.Drawing;

using DevExpress.XtraPrinting;

using QuateLio;

namespace Galmevo.EVLibrary
{
    public class DefaultReportViewport : IdentityViewport
    {
        protected static double DEFAULT_PRINT_SCALE = 3.0;

        protected Rectangle _DrawRect;
        protected T3DTransform _Transform;
        protected double _PrintScale = DEFAULT_PRINT_SCALE;
        protected double _UserScale = DEFAULT_PRINT_SCALE;

        public T3DTransform Transform { get { return _Transform; } }

        public DefaultReportViewport() : base() { }

        public DefaultReportViewport(int width, int height, T3DTransform transform, double printScale, double textSize, bool blackAndWhite)
            : base()
        {
            _DrawRect = new Rectangle(0, 0, width, height);
            _Transform = transform;
            _PrintScale = printScale;
            _PrintFont = new Font("Tahoma", MMToDocument((float)textSize), GraphicsUnit.Document);
            _BlackAndWhite = blackAndWhite;
        }

        public static float MMToPixel(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Pixel);
        }

        public static float MMToDocument(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        public static float MMToPoint(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Point);
        }

        public static float PointToDocument(float point)
        {
            return GraphicsUnitConverter.Convert(point, GraphicsUnit.Point, GraphicsUnit.Document);
        }

        public override Point WorldToRect(T3DVector coords, Rectangle rect)
        {
            // Works on a copy so ApplyTransform leaves the caller's point unchanged.
            T3DVector coordsCopy = new T3DVector(coords);
            _Transform.ApplyTransform(coordsCopy);
            double x = coordsCopy.Y * _PrintScale;
            double y = coordsCopy.Z * _PrintScale;
            // Example: rect (0,0,200,100), transformed Y=10, Z=5 and scale 3 give (30+100, -15+50)
            // = (130,35); the centre sums are halved in integer arithmetic.
            double rectY = (rect.Top + rect.Bottom) / 2;
            return new Point(Convert.ToInt32(x + (rect.Left + rect.Right) / 2), Convert.ToInt32(-y + rectY));
        }

        public override double PrintScale { get { return _PrintScale; } }
    }
}
