/*
 * V4 form of the adjusted deck design; it has the same fields as DeckAdjustedDesign except
 * VariantId.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;
    using Cosmos.Contracts.Api.Swagger;

    public class DeckAdjustedDesignV4
    {
        public int Number { get; set; }

        public Guid ProductId { get; set; }

        public decimal Length { get; set; }

        public decimal Weight { get; set; }

        public int ItemCount { get; set; }

        public bool IsVariable { get; set; }

        /// <summary>
        /// Computed from Number, so deck 0 is backfill.
        /// </summary>
        public bool IsBackfill => Number == 0;

        [ExcludeFromApiDocument(new[] { "customer" })]
        public decimal LoadingFactor { get; set; }
    }
}
