// Stand-in for MIConvexHull's TriangulationCell (the library is not served): a simplex of a
// triangulation, its vertices in order.
namespace MIConvexHull
{
    public abstract class TriangulationCell<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>
    {
        public TVertex[] Vertices { get; set; }
    }
}
