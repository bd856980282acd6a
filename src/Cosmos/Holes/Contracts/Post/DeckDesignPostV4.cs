/*
 * Deck design for the V4 contracts, matching DeckDesignPost but with no variant id; LoadingFactor
 * also stays at one when omitted.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class DeckDesignPostV4
    {
        public Guid ProductId { get; set; }

        public decimal Length { get; set; }

        public decimal? Weight { get; set; }

        public int ItemCount { get; set; }

        public bool? IsVariable { get; set; }

        public bool IsBackfill { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal LoadingFactor { get; set; } = decimal.One;
    }
}
