/*
 * Holds a dry buffer and a product id; DeepCopy returns a new instance with both value-type fields
 * copied.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
    public class WetSides
    {
        public decimal DryBuffer { get; set; }

        public Guid ProductId { get; set; }

        public WetSides DeepCopy()
        {
            return new WetSides
            {
                DryBuffer = DryBuffer,
                ProductId = ProductId,
            };
        }
    }
}
