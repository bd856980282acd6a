/*
 * Sets up a view transform from an eye position, a centre of view and an up vector, and filters
 * lines against hulls and faces in that view. RemoveHiddenLines transforms every line, face and
 * hull, then keeps only the lines that cross the union of the hulls' projected outlines. It cuts
 * each of those lines to the pieces inside that outline. Finally it drops any piece with an
 * endpoint that falls within a face's projected triangle on the negative side of that face's
 * normal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.EVLibrary.Clipper;

namespace Galmevo.EVLibrary.Classes
{
    public class HiddenSurfaceCalculator
    {
        private readonly T3DTransform _Transform;

        public HiddenSurfaceCalculator(T3DVector eyePosition, T3DVector centreView, T3DVector upVector)
        {
            _Transform = new T3DTransform(eyePosition, centreView, upVector, true);
        }

        public List<HiddenDrawableLine> RemoveHiddenLines(List<HiddenDrawableLine> lines, List<HiddenDrawableFace> faces, List<HiddenDrawableHull> hulls)
        {
            foreach (HiddenDrawableLine line in lines)
            {
                line.Transform(_Transform);
            }
            foreach (HiddenDrawableFace face in faces)
            {
                face.Transform(_Transform);
            }
            foreach (HiddenDrawableHull hull in hulls)
            {
                hull.Transform(_Transform);
            }

            var clipper = new LinePolygonIntersectionClipper(hulls);
            // RemoveAll works on the caller's list, so the list passed in is changed.
            lines.RemoveAll(x => !clipper.LineSegmentIntersects(x.TransStart, x.TransEnd));

            var secondVrsn = new List<HiddenDrawableLine>();
            foreach (var line in lines)
            {
                var intsc = clipper.LineSegmentIntersection(line.TransStart, line.TransEnd);
                if (intsc == null || intsc.Count == 0)
                {
                    continue;
                }
                foreach (var psect in intsc)
                {
                    // Each inside piece is mapped back to world space from its first two
                    // coordinates and transformed again, so its Trans* values are set for the test
                    // below.
                    var new3DLine = new HiddenDrawableLine(line.Color, line.Tag, line.PenWidth, _Transform.Invert(psect.CoordsList[0]), _Transform.Invert(psect.CoordsList[1]));
                    new3DLine.Transform(_Transform);
                    secondVrsn.Add(new3DLine);
                }
            }
            secondVrsn.RemoveAll(x => !DrawHiddenLine(x.TransStart, x.TransEnd, x.Tag));

            return secondVrsn;

            bool DrawHiddenLine(T3DVector p0, T3DVector p1, string tag)
            {
                // A piece whose ends both lie above every face's highest transformed Z is kept
                // without the per-face tests.
                if (faces.All(x => p0.Z > x.TransVertices.Max(y => y.Z) && p1.Z > x.TransVertices.Max(y => y.Z)))
                {
                    return true;
                }

                foreach (var face in faces)
                {
                    // Only the two endpoints are tested against each face, not the points between
                    // them.
                    if (face.IsPointWithin2D(p0) && T3DVector.DotProduct(face.TransNormal, p0 - face.TransMidPt) < 0)
                    {
                        return false;
                    }
                    if (face.IsPointWithin2D(p1) && T3DVector.DotProduct(face.TransNormal, p1 - face.TransMidPt) < 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

    }
}
