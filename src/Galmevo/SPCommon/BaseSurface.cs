using System.Collections.Generic;

using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A surface entity of the blast: a triangulated set of points that holes, lines and points are
    /// projected onto, registered with the surface manager under its surface ID. The blast keeps
    /// its surfaces in a list of their own, apart from the survey entities.
    /// </summary>
    public abstract class BaseSurface : BaseEntity, ISurface
    {
        protected EVDelaunay _Delaunay;
        protected SPSurfaceType _SurfaceID = SPSurfaceType.None;

        /// <summary>The triangulation of the surface.</summary>
        public EVDelaunay Delaunay
        {
            get { return _Delaunay; }
            set { _Delaunay = value; InvalidateDisplay(); }
        }

        /// <summary>The role the surface has in the blast (bench, face, a drill floor, a strata surface).</summary>
        public SPSurfaceType SurfaceID
        {
            get { return _SurfaceID; }
            set { _SurfaceID = value; }
        }

        /// <summary>Set to skip the next strata recalculation of this surface; the calculation clears it.</summary>
        public bool SkipCalculation { get; set; }

        /// <summary>True when the surface holds measured (as-built) data rather than design data.</summary>
        public abstract bool IsActual();

        public int FindLineIntercept(PolarVector Vec, bool forwardOnly, out T3DVector intP, ref int triFound)
        {
            intP = null;
            if (_Delaunay == null) return -1;
            return _Delaunay.FindLineIntercept(Vec, forwardOnly, ref intP, ref triFound);
        }

        /// <summary>Sets the point's Z to the surface's level under it; false where the point is off the surface.</summary>
        public bool DrapePointOnSurface(T3DVector p)
        {
            if (_Delaunay == null) return false;
            if (!_Delaunay.CalcElevation(p.X, p.Y, out double z)) return false;
            p.Z = z;
            return true;
        }

        public bool IsAbove(T3DVector p, out bool isOutside)
        {
            double z = 0;
            isOutside = _Delaunay == null || !_Delaunay.CalcElevation(p.X, p.Y, out z);
            return !isOutside && p.Z > z;
        }

        public int FindDownHoleGridIntercept(T3DVector p, ref T3DVector intercept, ref int triFaceIndex)
        {
            T3DVector v = new T3DVector(p);
            if (_Delaunay == null || !_Delaunay.CalcElevationSpecial(v, ref triFaceIndex)) return -1;
            intercept = v;
            return 0;
        }

        /// <summary>Drapes the segment P1-P2 over the surface; 0 when it crosses the surface.</summary>
        public int CreateSegment(T3DVector P1, T3DVector P2, out List<T3DVector> resultCol)
        {
            CreatePolySegment(new List<T3DVector> { P1, P2 }, out resultCol, false);
            return resultCol.Count > 0 ? 0 : -1;
        }

        public void CreatePolySegment(List<T3DVector> poly, out List<T3DVector> resultCol, bool closePoly)
        {
            if (_Delaunay == null)
            {
                resultCol = new List<T3DVector>();
                return;
            }
            _Delaunay.CreatePolySegment(poly, out resultCol, closePoly);
        }

        public override T3DVector GetOrigin()
        {
            return (_Delaunay != null && _Delaunay.NumPoints > 0) ? _Delaunay.GetWorldPoint(0) : new T3DVector();
        }
    }
}
