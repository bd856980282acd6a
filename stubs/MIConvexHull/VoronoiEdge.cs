// Stand-in for MIConvexHull's VoronoiEdge (the library is not served): the edge of a Voronoi
// diagram between the circumcentres of two neighbouring cells.
namespace MIConvexHull
{
    public class VoronoiEdge<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>
    {
        public TCell Source { get; set; }
        public TCell Target { get; set; }

        public VoronoiEdge() { }

        public VoronoiEdge(TCell source, TCell target)
        {
            Source = source;
            Target = target;
        }
    }
}
