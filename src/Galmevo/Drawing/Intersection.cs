namespace Galmevo.Drawing
{
    /// <summary>
    /// Defines how a two rectangles interact (intersect) with one another..
    /// </summary>
    public enum Intersection
    {
        /// <summary>
        /// Where two boxes cross over
        /// </summary>
        Cross,

        /// <summary>
        /// Where a boxes sides touch
        /// </summary>
        Touch,

        /// <summary>
        /// BBox overlaps but Points are outside BBox
        /// </summary>
        Overlap,

        /// <summary>
        /// Bounding Box is inside the Area
        /// </summary>
        Contain,

        /// <summary>
        /// Bounding box is completely outside the area
        /// </summary>
        Disjoint
    }
}
