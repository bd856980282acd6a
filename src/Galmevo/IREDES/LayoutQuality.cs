/*
 * Reads the point and line tables of a layout and flattens them into polylines, replacing each arc
 * with points spaced 5 degrees apart. PointTable treats its points as a closed ring in which each
 * point may start an arc to the next one. LineTable handles separate segments, and when link
 * numbers chain them it walks the chain first so segments come out in linked order. Both polyline
 * methods append to a caller-owned list and map a point (X, Y, Z) to (X, Z, -Y), while arc points
 * carry 0 as their third coordinate.
 */
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galmevo.IREDES
{
    public class PointTable : IBaseIredesClass
    {
        public int _NumPoints;
        public string _LayerName = "";
        public List<PointType> _Points = new List<PointType>();

        public PointTable()
        {
        }

        public static PointTable Create(XmlElement parent)
        {
            PointTable pt = new PointTable();
            XmlElement lparent = IredesHelpers.Get(parent, "PointTable");

            pt._LayerName = IredesHelpers.GetValue(lparent, "LayerName");
            // The declared count is stored as read and is not used to size or check _Points.
            pt._NumPoints = IredesHelpers.GetInt(lparent, "NumberOfPoints");
            var node = IredesHelpers.GetList(lparent, "Point");
            foreach (XmlNode sub in node)
            {
                if (sub.Name == "Point")
                    pt._Points.Add(PointType.Create(sub as XmlElement));
            }


            return pt;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every path returns true; results are appended to aPoly, so a reused list keeps its
        /// earlier contents.
        /// </summary>
        public bool PolylineFromPointTable(List<T3DVector> aPoly)
        {
            if (_Points.Count == 0)
                return true;

            double delta = 5 * Math.PI / 180;
            for (int index = 0; index < _Points.Count; index++)
            {
                PointType pt = _Points[index];
                aPoly.Add(new T3DVector(pt._Point._PointX, pt._Point._PointZ, -pt._Point._PointY));

                PointType qt;
                if (pt._InvertedRadius == 0)
                    continue;
                // The modulo closes the ring, so the last point's arc runs back to the first
                // point.
                qt = _Points[(index + 1) % _Points.Count];
                double radius = 1 / (pt._InvertedRadius);
                double dfx = qt._Point._PointX - pt._Point._PointX;
                double dfy = qt._Point._PointZ - pt._Point._PointZ;
                // d is half the chord between the two points in the X-Z plane; a zero chord, or a
                // radius no longer than d, leaves the point without an arc.
                double d = Math.Sqrt(dfx * dfx + dfy * dfy) / 2;
                if (d == 0 || Math.Abs(radius) <= d)
                    continue;
                // f is the distance from the chord midpoint to the centre and angle is the sweep;
                // e.g. points (0,0) and (2,0) with inverted radius 0.5 give radius 2, d 1, f about
                // 1.732 and angle 60 degrees.
                double f = Math.Sqrt(radius * radius - d * d);
                double angle = 2 * Math.Asin(d / Math.Abs(radius));
                double cx, cy;
                // The sign of the radius picks which side of the chord holds the centre: in the
                // example a positive radius puts it at (1, -1.732) and a negative one at (1,
                // 1.732).
                if (radius > 0)
                {
                    cx = (pt._Point._PointX + qt._Point._PointX) / 2 + (dfy * f) / (2 * d);
                    cy = (pt._Point._PointZ + qt._Point._PointZ) / 2 - (dfx * f) / (2 * d);
                }
                else
                {
                    cx = (pt._Point._PointX + qt._Point._PointX) / 2 - (dfy * f) / (2 * d);
                    cy = (pt._Point._PointZ + qt._Point._PointZ) / 2 + (dfx * f) / (2 * d);
                }
                double angRad = 0;
                double ox = 0, oy = 0;
                // The start point is rotated about the centre in 5 degree steps, in the direction
                // opposite to the radius sign, from 0 up to the sweep; the first sample equals the
                // start point, and the last can fall short of the end point by less than one step.
                do
                {
                    EVGeometricAlgor.RotatePointAroundCentre(pt._Point._PointX, pt._Point._PointZ,
                                                             cx, cy,
                                                             -Math.Sign(radius) * angRad,
                                                             out ox, out oy);
                    aPoly.Add(new T3DVector(ox, oy, 0));
                    angRad += delta;
                } while (angRad <= angle);

            }
            return true;
        }
    }

    public class LineTable : IBaseIredesClass
    {
        public List<IRLineType> _Line = new List<IRLineType>();

        public LineTable()
        {
        }

        public static LineTable Create(XmlElement parent)
        {
            LineTable lt = new LineTable();
            XmlElement lparent = IredesHelpers.Get(parent, "LineTable");
            // A missing LineTable element gives an empty table, not an error.
            if (lparent != null)
            {
                var node = IredesHelpers.GetList(lparent, "Line");
                foreach (XmlNode sub in node)
                {
                    if (sub.Name == "Line")
                        lt._Line.Add(IRLineType.Create(sub as XmlElement));
                }
            }

            return lt;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {

            // An empty table writes no element at all; otherwise each line goes into its own Line
            // wrapper.
            if (_Line.Count == 0)
                return;

            XmlElement ltnode = IredesHelpers.CreateElement(doc, "LineTable", Namespaces.NONE);
            foreach (IRLineType li in _Line)
            {
                XmlElement child = IredesHelpers.CreateElement(doc, "Line", Namespaces.NONE);
                li.Generate(doc, child, version);
                ltnode.AppendChild(child);
            }
            target.AppendChild(ltnode);
        }

        /// <summary>
        /// True only when at least one line has a link number and every link number matches the
        /// segment ID of some line in the table.
        /// </summary>
        private bool IsLinkedTable()
        {
            IRLineType final = null;

            foreach (IRLineType li in _Line)
                if (li._LinkNumber.Value != "")
                {
                    final = li;
                    //
                    // Find this segment
                    //
                    bool found = false;
                    foreach (IRLineType lij in _Line)
                        if (lij._LineSegID.Value == li._LinkNumber.Value)
                        {
                            found = true;
                            break;
                        }
                    if (!found)
                        return false;
                }
            return final != null;
        }

        /// <summary>
        /// Starts at the first line that has a link number, follows each link to the line whose
        /// segment ID matches it, and stops after a line whose link is empty; it depends on
        /// IsLinkedTable having confirmed that every link resolves.
        /// </summary>
        private List<IRLineType> LinkedLine()
        {
            List<IRLineType> linkedline = new List<IRLineType>();
            IRLineType startline = null;
            foreach (IRLineType li in _Line)
                if (li._LinkNumber.Value != "")
                {
                    startline = li;
                    break;
                }
            IRLineType currentnode = startline;
            linkedline.Add(startline);
            do
            {
                IRLineType target = null;
                foreach (IRLineType li in _Line)
                    if (li._LineSegID.Value == currentnode._LinkNumber.Value)
                    {
                        target = li;
                        break;
                    }
                currentnode = target;
                linkedline.Add(target);
            } while (currentnode._LinkNumber.Value != "");
            return linkedline;

        }

        public bool PolylineFromLineTable(List<T3DVector> aPoly)
        {
            if (_Line.Count == 0)
                return true;


            List<IRLineType> lines;
            // Unlinked tables keep file order; linked ones use the chain, which holds only the
            // lines reached from the first linked line.
            if (IsLinkedTable())
                lines = LinkedLine();
            else
                lines = _Line;

            const double delta = 5 * Math.PI / 180;
            IRLineType currentLine = lines[0];
            // Only the first line's start point is emitted; every later vertex comes from a line's
            // end point, so consecutive lines are joined end to start.
            aPoly.Add(new T3DVector(currentLine._StartPoint._PointX, currentLine._StartPoint._PointZ, -currentLine._StartPoint._PointY));
            for (int index = 0; index < lines.Count; index++)
            {
                currentLine = lines[index];
                if (currentLine._InvertedRadius.Value != 0)
                {
                    double radius = 1 / (currentLine._InvertedRadius.Value);
                    double dfx = currentLine._EndPoint._PointX - currentLine._StartPoint._PointX;
                    double dfy = currentLine._EndPoint._PointZ - currentLine._StartPoint._PointZ;
                    double d = Math.Sqrt(dfx * dfx + dfy * dfy) / 2;
                    // A chord too long for the radius is drawn straight: the end point is added
                    // here, and the continue skips the end-point step below so it is not added
                    // twice.
                    if (Math.Abs(radius) <= Math.Abs(d))
                    {
                        aPoly.Add(new T3DVector(currentLine._EndPoint._PointX, currentLine._EndPoint._PointZ, -currentLine._EndPoint._PointY));
                        continue;
                    }
                    double f = Math.Sqrt(radius * radius - d * d);
                    double angle = 2 * Math.Asin(d / Math.Abs(radius));
                    double cx, cy;
                    if (radius > 0)
                    {
                        cx = (currentLine._StartPoint._PointX + currentLine._EndPoint._PointX) / 2 + (dfy * f) / (2 * d);
                        cy = (currentLine._StartPoint._PointZ + currentLine._EndPoint._PointZ) / 2 - (dfx * f) / (2 * d);
                    }
                    else
                    {
                        cx = (currentLine._StartPoint._PointX + currentLine._EndPoint._PointX) / 2 - (dfy * f) / (2 * d);
                        cy = (currentLine._StartPoint._PointZ + currentLine._EndPoint._PointZ) / 2 + (dfx * f) / (2 * d);
                    }
                    double angRad = 0;
                    double ox = 0, oy = 0;
                    do
                    {
                        EVGeometricAlgor.RotatePointAroundCentre(currentLine._StartPoint._PointX, currentLine._StartPoint._PointZ, cx, cy, -Math.Sign(radius) * angRad, out ox, out oy);
                        aPoly.Add(new T3DVector(ox, oy, 0));
                        angRad += delta;
                    } while (angRad <= angle);
                }
                // Straight lines and arcs both finish on the exact end point, which also closes
                // any gap left by the 5 degree sampling.
                aPoly.Add(new T3DVector(currentLine._EndPoint._PointX, currentLine._EndPoint._PointZ, -currentLine._EndPoint._PointY));
            }
            return true;
        }
    }
}
