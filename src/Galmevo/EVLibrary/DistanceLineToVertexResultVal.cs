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

        /// <summary>How far along the line from its start the foot of the perpendicular lies.</summary>
        public double DistAlongLine { get; set; }

        /// <summary>True when the vertex's foot on the line falls between the segment's ends.</summary>
        public bool InsideSeg { get; set; }

        public double MinBurden { get; set; }

        public double MaxBurden { get; set; }

        public double NomBurden { get; set; }
    }
}
