using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents the actual measured hole data including physical dimensions, collar position, and deck information
    /// </summary>
    public class HoleMeasuredActual
    {
        /// <summary>
        /// Gets or sets the diameter of the hole in metres
        /// </summary>
        public decimal? Diameter { get; set; }

        /// <summary>
        /// Gets or sets the length of the hole in metres
        /// </summary>
        public decimal? Length { get; set; }

        /// <summary>
        /// Gets or sets the collar position of the hole
        /// </summary>
        public PositionOptionalZ Collar { get; set; }

        /// <summary>
        /// Gets or sets the depth to water measurement
        /// </summary>
        public decimal? DepthToWater { get; set; }

        /// <summary>
        /// Gets or sets the depth to wet sides measurement
        /// </summary>
        public decimal? DepthToWetSides { get; set; }

        /// <summary>
        /// Gets or sets the comment associated with the hole
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the deck information for the hole
        /// </summary>
        public List<DeckMeasuredActual> Decks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hole was not drilled
        /// </summary>
        public bool NotDrilled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hole was abandoned
        /// </summary>
        public bool Abandoned { get; set; }

        /// <summary>
        /// Gets or sets the depth to first intercept measurement
        /// </summary>
        public decimal? DepthToFirstIntercept { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hole is wet
        /// </summary>
        public bool? Wet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hole is blocked
        /// </summary>
        public bool Blocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hole has breakthrough
        /// </summary>
        public bool? Breakthrough { get; set; }

        /// <summary>
        /// Creates a deep copy of this <see cref="HoleMeasuredActual"/>
        /// </summary>
        public HoleMeasuredActual DeepCopy()
        {
            // Decks and Collar are copied with ?. so a null list or collar stays null in the copy
            // rather than throwing or turning into an empty list. Each deck is copied by its own
            // DeepCopy, so the copy shares neither the list nor any deck. Comment is a string and
            // is immutable, so sharing it is harmless. Any member added to the class must be
            // listed here as well, or the copy drops it.
            return new HoleMeasuredActual()
            {
                Diameter = Diameter,
                Length = Length,
                DepthToWater = DepthToWater,
                DepthToWetSides = DepthToWetSides,
                Comment = Comment,
                Decks = Decks?.Select(x => x.DeepCopy()).ToList(),
                NotDrilled = NotDrilled,
                Abandoned = Abandoned,
                Collar = Collar?.DeepCopy(),
                DepthToFirstIntercept = DepthToFirstIntercept,
                Wet = Wet,
                Blocked = Blocked,
                Breakthrough = Breakthrough
            };
        }
    }
}
