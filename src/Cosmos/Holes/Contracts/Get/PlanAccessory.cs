/*
 * Gives a plan-level accessory total as a product, an optional variant and a Quantity.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class PlanAccessory
    {
        /// <summary>
        /// Id is marked Obsolete, so any code that reads or writes it gets a warning.
        /// </summary>
        [Obsolete("This property will be removed in future versions, it should not be integrated on. It should be treated as randomly generated.")]
        public Guid Id { get; set; }
        public Guid ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public int Quantity { get; set; }
    }
}
