using System;

namespace Cosmos.HoleLogic.Abstractions
{
    /// <summary>
    /// Represents an actual measured deck in the hole logic, including product, dimensions, and load status
    /// </summary>
    public class DeckMeasuredActual
    {
        /// <summary>
        /// Identifies the deck number (0 for backfill, 1+ for regular decks)
        /// </summary>
        public int Number { get; set; }
        /// <summary>
        /// The identifier of the product used in this deck
        /// </summary>
        public Guid? ProductId { get; set; }

        /// <summary>
        /// The identifier of the product variant used in this deck
        /// </summary>
        public Guid? VariantId { get; set; }

        /// <summary>
        /// The weight of the explosive in the deck
        /// </summary>
        public decimal? Weight { get; set; }

        /// <summary>
        /// The length of the deck measured
        /// </summary>
        public decimal? Length { get; set; }

        /// <summary>
        /// The horizon that this product will be used in (Inherit for non-decoupling decks)
        /// </summary>
        public decimal? Horizon { get; set; }

        /// <summary>
        /// The item count for the number of items used in a deck
        /// </summary>
        public int? ItemCount { get; set; }

        /// <summary>
        /// Identifies if the length and weight have not been loaded into the hole
        /// </summary>
        public bool NotLoaded { get; set; }

        /// <summary>
        /// Empty length that was not measured in the hole
        /// </summary>
        public decimal? LoadedNotMeasuredLength { get; set; }

        /// <summary>
        /// Gets whether this deck is the backfill deck (always number 0)
        /// </summary>
        public bool IsBackfill => Number == 0;

        /// <summary>
        /// Creates a deep copy of this <see cref="DeckMeasuredActual"/>
        /// </summary>
        public DeckMeasuredActual DeepCopy()
        {
            // Every member is a Guid, decimal, int or bool, or a nullable of one, so a
            // field-by-field copy already leaves no state shared with the source. Any
            // reference-typed member added later must be copied explicitly here, otherwise the
            // copy and the original will alias it. A new value member must also be listed, or the
            // copy silently drops it.
            return new DeckMeasuredActual()
            {
                Number = Number,
                ProductId = ProductId,
                VariantId = VariantId,
                Weight = Weight,
                Length = Length,
                Horizon = Horizon,
                ItemCount = ItemCount,
                NotLoaded = NotLoaded,
                LoadedNotMeasuredLength = LoadedNotMeasuredLength
            };
        }
    }
}
