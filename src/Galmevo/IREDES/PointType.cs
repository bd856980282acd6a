/*
 * Reads one profile point: coordinates from PointCoord, an inverted radius, and a segment type
 * mapped from text. The point kind is always set to Node.
 */
using System.Xml;

namespace Galmevo.IREDES
{
    /// <summary>
    /// PointType --- page 35 og the XML documentation for Measurement Services
    /// </summary>
    public class PointType
    {
        public IRPointType _Point = new IRPointType();
        public double _InvertedRadius = 0;
        public LineSegType _LineSegType = LineSegType.Bottom;
        public PointPointType _PointType;

        public PointType() { }

        public static PointType Create(XmlElement me)
        {
            PointType p = new PointType();
            p._Point = IRPointType.Create(me,"PointCoord");
            p._InvertedRadius = IredesHelpers.GetDouble(me, "InvertedRadius", 0);
            // Only the exact texts "Top" and "Bottom" are matched. Any other value, including a
            // missing one, becomes Wall, even though a constructed point defaults to Bottom.
            switch (IredesHelpers.GetValue(me, "LineSegType"))
            {
                case "Top":
                    p._LineSegType = LineSegType.Top;
                    break;
                case "Bottom":
                    p._LineSegType = LineSegType.Bottom;
                    break;
                default:
                    p._LineSegType = LineSegType.Wall;
                    break;
            }
            p._PointType = PointPointType.Node;
            return p;
        }

        public override string ToString()
        {
            // string.Format uses the current culture, so the separator may vary by locale. Under
            // an English culture, point (1.5, 2, 0) with radius 0 gives "(1.500, 2.000, 0.000)
            // invRadius:0.000".
            return string.Format("({0:f3}, {1:f3}, {2:f3}) invRadius:{3:f3}", _Point._PointX, _Point._PointY, _Point._PointZ, _InvertedRadius);
        }

    }
}
