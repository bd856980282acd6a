/*
 * Lightweight row that pairs a product Id with an optional VariantId.
 */
using System;

namespace Cosmos.Products.Contracts.Get
{
    public class AssignableProductListItem
    {
        public Guid Id { get; set; }

        public Guid? VariantId { get; set; }

        public ProductType Type { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Nullable, unlike Bulk.Density, so a row can leave density and its mode empty.
        /// </summary>
        public decimal? Density { get; set; }

        public DensityMode? DensityMode { get; set; }

        public string DisplayColor { get; set; }
    }
}
