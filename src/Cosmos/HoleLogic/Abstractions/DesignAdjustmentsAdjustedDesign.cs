using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents a design structure for holes after applying adjustment, containing all physical specifications and loading instructions
    /// </summary>
    public class DesignAdjustmentsAdjustedDesign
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
        /// Indicates whether this is a breakthrough hole
        /// </summary>
        public bool Breakthrough { get; set; }

        /// <summary>
        /// This is a actually a design operation product, but has been used in the design adjustments.
        /// List of charges to be used in the hole
        /// </summary>
        public List<DesignAdjustmentsChargeDesign> Charges { get; set; } = new List<DesignAdjustmentsChargeDesign>();
        /// <summary>
        /// This is a actually a design operation product, but has been used in the design adjustments.
        /// List of initiators to be used in the hole
        /// </summary>
        public List<InitiatorDesign> InertDeckInitiators { get; set; } = new List<InitiatorDesign>();
        /// <summary>
        /// This is a actually a design operation product, but has been used in the design adjustments.
        /// List of products to be used in the hole
        /// </summary>
        public List<DesignAdjustmentsInertDeck> InertDecks { get; set; } = new List<DesignAdjustmentsInertDeck>();
    }

    /// <summary>
    /// Gives a Nullable-style HasValue check for the reference-typed InferableMeasurement, so
    /// calling code reads the same whether a measurement is a decimal? or inferable.
    /// </summary>
    public static class InferableMeasurementExtensions
    {
        /// <summary>
        /// Being an extension method, this can be called on a null reference without throwing and
        /// returns false. Only a missing object counts as "no value"; an instance holding zero,
        /// inferred or not, still returns true.
        /// </summary>
        public static bool HasValue(this InferableMeasurement value)
        {
            return value != null;
        }
    }

}
