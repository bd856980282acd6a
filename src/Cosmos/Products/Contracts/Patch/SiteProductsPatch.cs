using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Patch
{
    /// <summary>
    /// This class is used to either enroll or remove a site (within a tenant) from a certain product
    /// </summary>
    public class SiteProductsPatch
    {
        /// <summary>
        /// Each entry names a product and, optionally, one of its variants.
        /// </summary>
        public List<ProductVariantPair> Products { get; set; }
    }
}
