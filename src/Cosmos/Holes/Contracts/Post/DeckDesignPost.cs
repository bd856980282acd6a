/*
 * Design values for one deck: product, optional variant, length, optional weight, item count, and
 * variable and backfill flags.
 */
using System;
using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.Holes.Contracts.Post
{
    public class DeckDesignPost
    {
        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }

        public decimal Length { get; set; }

        public decimal? Weight { get; set; }

        public int ItemCount { get; set; }

        public bool? IsVariable { get; set; }

        public bool IsBackfill { get; set; }

        [ExcludeFromApiDocument("customer")]
        public decimal LoadingFactor { get; set; } = decimal.One;
    }
}
