namespace Cosmos.Holes.Contracts.Get
{
    using System;

    /// <summary>
    /// Actual loading of one deck in a hole: product, amount and position, with flags for inferred
    /// values and for decks left empty or loaded without measurement.
    /// </summary>
    public class DeckActual
    {
        public int Number { get; set; }

        public Guid? ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public decimal? Weight { get; set; }

        public decimal? Length { get; set; }

        /// <summary>
        /// A flag only; DeckActualV4 holds a separate InferredLength value instead.
        /// </summary>
        public bool IsLengthInferred { get; set; }

        public decimal? Horizon { get; set; }

        public bool IsHorizonInferred { get; set; }

        public int? ItemCount { get; set; }

        public bool NotLoaded { get; set; }

        public bool LoadedNotMeasured { get; set; }

        /// <summary>
        /// Computed from Number and get-only, so deck 0 always counts as backfill.
        /// </summary>
        public bool IsBackfill => Number == 0;
    }
}
