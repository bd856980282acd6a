namespace Galmevo.EVLibrary
{
    /// <summary>
    /// One surface vertex found near a line by EVDelaunay.DistanceFromLineToVertex: its index, its
    /// perpendicular distance from the line, whether it lies beside the segment, and the burden
    /// limits the caller gives it.
    /// </summary>
    public class DistanceLineToVertexResultVal
    {
        public int VertexIndex { get; set; }

        public double PerpDist { get; set; }

        /// <summary>True when the vertex's foot on the line falls between the segment's ends.</summary>
        public bool InsideSeg { get; set; }

        public double MinBurden { get; set; }

        public double MaxBurden { get; set; }

        public double NomBurden { get; set; }
    }
}
