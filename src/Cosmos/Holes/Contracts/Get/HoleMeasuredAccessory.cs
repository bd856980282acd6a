/*
 * Places one accessory product in a hole; VariantId, Depth and AssumedDepth are nullable and may
 * be absent.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleMeasuredAccessory
    {
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public decimal? Depth { get; set; }
        public decimal? AssumedDepth { get; set; }
    }
}
