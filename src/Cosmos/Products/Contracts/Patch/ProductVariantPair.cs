/*
 * Product Id with an optional VariantId.
 */
using System;

namespace Cosmos.Products.Contracts.Patch
{
    public class ProductVariantPair
    {
        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }
    }
}
