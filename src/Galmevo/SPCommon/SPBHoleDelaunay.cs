/*
 * Builds a Delaunay triangulation from one markout point per qualifying blasthole at a chosen
 * depth. It then uses that triangulation to fill each hole's area, burden and spacing, and to map
 * a query point to a blasthole vertex. The constructor first collects and bounds all points, then
 * sets up super triangles, then inserts the points one by one, optionally recording the index each
 * hole received. FillMarkoutRec computes an area only when it is first needed. IndexOfClosest
 * finds the triangle that holds the query point and takes the nearest blasthole candidate from it
 * and its neighbours.
 */
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon
{
    public class SPBHoleDelaunay : DistanceVoronoi
    {
        public SPBHoleDelaunay(List<SPHole> holes, double depth, Dictionary<SPHole, int> delLinks = null, bool allHoles = false)
        {
            // Both break values are floored at 0.01, so a zero or negative setting still yields a
            // positive value.
            _BackBreak = Math.Max(0.01, (BlastContext.Context as SPBlast).UserSettings.BackBreak);
            _SideBreak = Math.Max(0.01, (BlastContext.Context as SPBlast).UserSettings.SideBreak);
            var bound = new T3DRectPrism();
            var allOutPts = new List<BHMarkoutPoint>();
            var benchHole = holes[0];
            // The first hole sets the shared toe depth: its length minus design subdrill, with
            // subdrill taken as 0 when unset. For example, length 12 and subdrill 1.5 give 10.5.
            var toeDepth = benchHole.Length - (benchHole.DesignSubDrill ?? 0);
            // With spacing 4 and a bottom setting of 0.5, gapDepth is 2. At depth 10, a hole of
            // length 8.5 qualifies because 1.5 < 2, but a hole of length 7 does not because 3 ≥ 2.
            var gapDepth = benchHole.GetDesignData().Spacing * (benchHole.Owner as SPBlast).UserSettings.MarkoutBlastHoleBottom;
            var avgLength = 0.0;
            foreach (var h in holes)
            {
                avgLength += h.Length;
            }
            avgLength /= holes.Count;
            foreach (var hole in holes)
            {
                T3DVector pt = null;
                // A depth above 999 means toe mode. Unless allHoles is set, only holes longer than
                // 70% of the average length, plus the first hole, get a toe point.
                if(depth > 999)
                {
                    if (allHoles || hole.Length > 0.7 * avgLength || hole == benchHole)
                    {
                        pt = hole.GetMarkoutToePt(toeDepth);
                    }
                } else if (depth - hole.Length < gapDepth)
                {
                    pt = hole.GetDesignPointDownHole(depth, true);
                }
                if (pt != null)
                {
                    var p = new BHMarkoutPoint(pt, DelPointID.BLASTHOLE, hole.HoleID, hole.Bearing, hole);
                    allOutPts.Add(p);
                    bound.Include(p);
                }
            }
            // The bound must contain every point before the super triangles are built, which is
            // why insertion happens in a separate second pass.
            SetupSuperTriangles(bound, 0.0);
            var inx_diff = 0;
            foreach (var pt in allOutPts)
            {
                InsertPoint(pt, ref inx_diff);
                // A negative inx_diff records nothing. Dictionary.Add throws if the same hole is
                // already a key.
                if (inx_diff >= 0 && delLinks != null)
                {
                    delLinks.Add(pt.Payload as SPHole, inx_diff);
                }
            }
            // The triangle reference array is sized to the final point count, including the
            // super-triangle points.
            _TriRef.FixArraySize(_Pts.Count);
        }

        public void FillMarkoutRec(int anIndex, SPMarkoutRecord markout)
        {
            BHMarkoutPoint pt = _Pts.GetPt(anIndex) as BHMarkoutPoint;
            // The area is computed lazily, only while the point lacks a valid solution.
            if (!pt.ValidSolution)
            {
                CalcOneArea(anIndex);
            }
            markout.Area = pt.GetPolyArea;
            markout.AreaBurden = pt.Burden;
            markout.AreaSpacing = pt.Spacing;
        }

        private void SimplifyPolygons(List<EVPolyline> polys)
        {
            foreach (var poly in polys)
            {
                poly.SimplifyPerpendicularDistance(0.1, 10);
            }
        }

        public override int IndexOfClosest(T3DVector p)
        {
            if(! IsPointInsideBlastBounds(p))
                {return -1;}
            var reslt = TriLocP(p, out var edgeRef, out var t);
            if (reslt == -1) { return -1; }
            List<VertDist> VD;
            // When edgeRef is 2, the result is the nearest vertex, but only if that vertex is a
            // blasthole.
            if (edgeRef == 2)
            {
                var inx = FindIndexOfNearest(p, t);
                if (GetPt(inx).FieldID != DelPointID.BLASTHOLE) { return -1; }
                return inx;
            }
            // The vector keeps the query point and a horizontal, unit-length bearing taken from
            // BarycentricBearing. It is stored in a shared field.
            _PutPointInAreaVec = new PolarVector();
            _PutPointInAreaVec.StartPt.AssignData(p);
            _PutPointInAreaVec.AssignFromAngles(BarycentricBearing(t, p), EVDelStruct.VECHORIZ, 1.0);
            // An invalid triangle is still used if the point lies within the overbreak.
            if (!t.IsValid() && !WithinOverBreak(p)) { return -1; }
            VD = new List<VertDist>();
            // Candidates are gathered in three passes: vertices that pass Rule2 but fail Rule1,
            // then vertices that pass Rule1, then blasthole vertices from neighbouring triangles
            // that pass Rule1.
            for (var i = 1; i < 4; i++)
            {
                var pt = t.GetP(i);
                if (IsBlasthole(pt))
                {
                    if (Rule2(p, pt) && !Rule1(p, pt))
                    {
                        VD.Add(new VertDist(t.GetV(i), EVGeometricAlgor.Distance2D(pt, p)));
                    }
                }
            }
            for (var i = 1; i < 4; i++)
            {
                var pt = t.GetP(i);
                if (IsBlasthole(pt))
                {
                    if (Rule1(p, pt))
                    {
                        VD.Add(new VertDist(t.GetV(i), EVGeometricAlgor.Distance2D(pt, p)));
                    }
                }
            }
            // Only edges that have a neighbour (non-zero) and touch a blasthole are checked. The
            // vertex taken is the one reached with Dec3 from the neighbour's edge matching reslt.
            for (var i = 1; i < 4; i++)
            {
                if (t.GetE(i) != 0)
                {
                    if (IsBlasthole(t.GetP(i)) || IsBlasthole(t.GetP(EVDelStruct.Inc3[i])))
                    {
                        var tri = (DelTriangle)_Tri[t.GetE(i)];
                        int pinx = tri.GetV(EVDelStruct.Dec3[tri.Edge(reslt)]);
                        Tagged3DVector pt = _Pts.GetPt(pinx);
                        if (IsBlasthole(pt))
                        {
                            if (Rule1(p, pt))
                            {
                                VD.Add(new VertDist(pinx, EVGeometricAlgor.Distance2D(pt, p)));
                            }
                        }
                    }
                }
            }
            return Nearest(VD);
        }
    }
}
