/*
 * Wraps site product items in one list, which starts empty instead of null.
 */
namespace Cosmos.Products.Contracts.Get
{
    using System.Collections.Generic;

    public class SiteProductList
    {
        public List<SiteProductListItem> Products { get; set; } = new List<SiteProductListItem>();
    }
}
