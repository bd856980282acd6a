using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Surface identified by an SPSurfaceType, onto which points, segments and polylines can be
    /// projected.
    /// </summary>
    public interface ISurface
    {
        SPSurfaceType SurfaceID { get; set; }
        /// <summary>
        /// triFound is passed by ref, so its value goes in and the implementation may change it.
        /// </summary>
        int FindLineIntercept(PolarVector Vec, bool forwardOnly, out T3DVector intP, ref int triFound);
        bool DrapePointOnSurface(T3DVector p);
        int CreateSegment(T3DVector P1, T3DVector P2, out List<T3DVector> resultCol);
        void CreatePolySegment(List<T3DVector> poly, out List<T3DVector> resultCol, bool closePoly);
        /// <summary>Set to skip the next strata recalculation of the surface; the calculation clears it.</summary>
        bool SkipCalculation { get; set; }
        /// <summary>True when the surface holds measured (as-built) data rather than design data.</summary>
        bool IsActual();
        /// <summary>True when p lies above the surface; isOutside when the surface has no level under p.</summary>
        bool IsAbove(T3DVector p, out bool isOutside);
        /// <summary>The point of the surface straight below (or above) p, and the triangle it lies in; 0 when found, -1 off the surface.</summary>
        int FindDownHoleGridIntercept(T3DVector p, ref T3DVector intercept, ref int triFaceIndex);
        void InvalidateCalculations();
    }
}
