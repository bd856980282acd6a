/*
 * Product deletion state with an optional variant. VariantId and VariantIsDeleted are nullable, so
 * a row may carry no variant values.
 */
using System;

namespace Cosmos.Products.Contracts.Get
{
    public class ProductWithVariant
    {
        public Guid Id { get; set; }

        public bool IsDeleted { get; set; }
        
        public Guid? VariantId { get; set; }
        
        public bool? VariantIsDeleted { get; set; }

        public string DisplayColor { get; set; }
    }
}
