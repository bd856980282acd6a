namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A blast hole's point in a distance Voronoi: its hole, bearing (radians, clockwise from
    /// north) and, once its region is worked out, the region's area, burden and spacing.
    /// </summary>
    public class BHMarkoutPoint : Tagged3DVectorPayload
    {
        public BHMarkoutPoint(T3DVector p, DelPointID id, string holeID, double bearing, object payload)
            : base(p, payload)
        {
            FieldID = id;
            HoleID = holeID;
            Bearing = bearing;
        }

        public string HoleID { get; }
        public double Bearing { get; }

        /// <summary>True once the region below has been worked out.</summary>
        public bool ValidSolution { get; set; }
        public double GetPolyArea { get; set; }
        /// <summary>The region's depth along the bearing.</summary>
        public double Burden { get; set; }
        /// <summary>The region's width across the bearing.</summary>
        public double Spacing { get; set; }
    }
}
