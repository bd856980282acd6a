/*
 * V4 form of HoleAccessory without VariantId: a product plus recorded and assumed depths.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;

    public class HoleAccessoryV4
    {
        public Guid Id { get; set; }

        public Guid ProductId { get; set; }

        public decimal? Depth { get; set; }

        public decimal? AssumedDepth { get; set; }
    }
}
