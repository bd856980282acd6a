/*
 * Reduces a plan accessory to ProductId and Quantity, dropping Id and VariantId.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanAccessoryV4
    {
        public Guid ProductId { get; set; }
        public int Quantity { get; set; }
    }
}
