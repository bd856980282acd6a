namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents a design structure for holes after applying adjustments, containing drill length adjusted diameter, length, angle, and collar position
    /// </summary>
    public class HoleDrillAdjustedDesign
    {
        /// <summary>
        /// The diameter of the hole in metres
        /// </summary>
        public decimal Diameter { get; set; }

        /// <summary>
        /// The length of the hole in metres
        /// </summary>
        public decimal Length { get; set; }

        /// <summary>
        /// The angle of the hole from the vertical position (0 for vertical)
        /// </summary>
        public decimal Angle { get; set; }

        /// <summary>
        /// The position of the hole in local (collar) coordinates
        /// </summary>
        public Position Collar { get; set; }

        /// <summary>
        /// Creates a deep copy of this <see cref="HoleDrillAdjustedDesign"/>
        /// </summary>
        public HoleDrillAdjustedDesign DeepCopy()
        {
            // Collar is deep-copied so that changes to the copy's position never reach the
            // original. The call is made without a null check, so Collar must be set before
            // copying, or this throws NullReferenceException.
            return new HoleDrillAdjustedDesign()
            {
                Diameter = Diameter,
                Length = Length,
                Angle = Angle,
                Collar = Collar.DeepCopy()
            };
        }
    }
}
