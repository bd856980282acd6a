namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// A hole carried as the payload of a triangulation point; its diameter sets the smallest
    /// extent of the Voronoi cells built around holes.
    /// </summary>
    public interface IVoronoiHole
    {
        double Diameter { get; }
    }
}
