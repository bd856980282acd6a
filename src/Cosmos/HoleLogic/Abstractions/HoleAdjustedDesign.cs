using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents a design structure for holes after applying adjustments, containing all physical specifications and loading instructions
    /// </summary>
    public class HoleAdjustedDesign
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
        public decimal? Angle { get; set; }

        /// <summary>
        /// The position of the hole in local (collar) coordinates
        /// </summary>
        public PositionOptionalZ Collar { get; set; }

        /// <summary>
        /// List of products into the hole, including charge, initiator, and inert products
        /// </summary>
        public List<DeckDesign> Decks { get; set; } = new List<DeckDesign>();

        /// <summary>
        /// List of initiators to be used in the hole
        /// </summary>
        public List<InitiatorDesign> Initiators { get; set; } = new List<InitiatorDesign>();

        /// <summary>
        /// List of charges to be used in the hole
        /// </summary>
        public List<ChargeDesign> Charges { get; set; } = new List<ChargeDesign>();

        /// <summary>
        /// Indicates whether this is a breakthrough hole
        /// </summary>
        public bool Breakthrough { get; set; }
    }
}
