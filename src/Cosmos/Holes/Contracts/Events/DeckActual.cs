/*
 * Holds the measured values for one deck of a hole. Most fields are nullable so unrecorded data
 * stays distinct from zero, and two flags say whether length and horizon were inferred.
 */
using System;
namespace Cosmos.Holes.Contracts.Events
{
    public class DeckActual
    {
        public int Number { get; set; }
        public Guid? ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Length { get; set; }
        public bool IsLengthInferred { get; set; }
        public decimal? Horizon { get; set; }
        public bool IsHorizonInferred { get; set; }
        public int? ItemCount { get; set; }
        public bool NotLoaded { get; set; }
        public bool LoadedNotMeasured { get; set; }
        /// <summary>
        /// Only deck number 0 counts as backfill; every other number gives false.
        /// </summary>
        public bool IsBackfill => Number == 0; // 0 = Backfill

    }
}
