/*
 * Measured state of one deck. Unlike DeckActual, it records a length for a deck that was loaded
 * but not measured, in place of a flag, and has no inferred markers.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;

    public class DeckMeasuredActual
    {
        public int Number { get; set; }

        public Guid? ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public decimal? Weight { get; set; }

        public decimal? Length { get; set; }

        public decimal? Horizon { get; set; }

        public int? ItemCount { get; set; }

        public bool NotLoaded { get; set; }

        public decimal? LoadedNotMeasuredLength { get; set; }

        /// <summary>
        /// Deck number 0 counts as backfill.
        /// </summary>
        public bool IsBackfill => Number == 0;
    }
}
