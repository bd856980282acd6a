/*
 * Same as HoleMeasuredAccessory but without VariantId; both depths remain nullable.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleMeasuredAccessoryV4
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public decimal? Depth { get; set; }
        public decimal? AssumedDepth { get; set; }
    }
}
