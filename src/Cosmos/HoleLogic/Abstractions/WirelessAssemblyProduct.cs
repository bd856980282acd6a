/*
 * Pairs a product's Guid identifier with its name and has no behaviour.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
    public class WirelessAssemblyProduct
    {
        public Guid ProductId { get; set; }

        public string Name { get; set; }
    }
}
