/*
 * V4 form of the actual deck record; it has no VariantId and keeps inferred length and horizon as
 * nullable values rather than boolean flags.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;

    public class DeckActualV4
    {
        public int Number { get; set; }

        public Guid? ProductId { get; set; }

        public decimal? Weight { get; set; }

        public decimal? Length { get; set; }

        public decimal? InferredLength { get; set; }

        public decimal? Horizon { get; set; }

        public decimal? InferredHorizon { get; set; }

        public int? ItemCount { get; set; }

        public bool NotLoaded { get; set; }

        public bool LoadedNotMeasured { get; set; }

        /// <summary>
        /// Deck number 0 is the backfill deck; the value is computed and can't be set.
        /// </summary>
        public bool IsBackfill => Number == 0;
    }
}
