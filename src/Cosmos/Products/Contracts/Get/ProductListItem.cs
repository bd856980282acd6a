/*
 * Summary row for a product: identity, supplier, restrictions and display data.
 */
using System;

namespace Cosmos.Products.Contracts.Get
{
    public class ProductListItem
    {
        public Guid Id { get; set; }

        public ProductType Type { get; set; }

        public string Name { get; set; }
        
        public string SupplierName { get; set; }

        public bool IsDeleted { get; set; }

        public string ShotPlusReference { get; set; }

        public ProductRestriction[] RestrictedTo { get; set; }
        
        /// <summary>
        /// Density and DensityMode are nullable here, unlike on Bulk, so a row can leave them
        /// empty; IsCed has no such option.
        /// </summary>
        public decimal? Density { get; set; }
        
        public DensityMode? DensityMode { get; set; }

        public string DisplayColor { get; set; }

        public bool IsCed { get; set; }
    }
}
