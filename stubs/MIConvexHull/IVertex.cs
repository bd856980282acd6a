// Stand-in for MIConvexHull's IVertex (the library is not served): a point given by its coordinates.
namespace MIConvexHull
{
    public interface IVertex
    {
        double[] Position { get; }
    }
}
