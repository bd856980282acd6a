namespace Galmevo.SPCommon
{
    /// <summary>
    /// An entity owner whose timing calculations run on its inter-hole Delaunay triangulation.
    /// </summary>
    public interface ITimingCalculation
    {
        SPISDelaunayCalc DelaunayCalc { get; }
    }
}
