/*
 * Identifies a deck by hole name, ring name and Number, with optional product, variant, length,
 * weight, item count and horizon values that stay null when omitted; both flags default to false.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class ActualDeckPost
    {
        public string HoleName { get; set; }

        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }
        public int Number { get; set; }
        public Guid? ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public decimal? Length { get; set; }
        public decimal? Weight { get; set; }
        public int? ItemCount { get; set; }
        public decimal? Horizon { get; set; }
        public bool NotLoaded { get; set; }
        public bool LoadedNotMeasured { get; set; }
    }
}
