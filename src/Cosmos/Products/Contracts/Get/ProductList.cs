/*
 * Wraps ProductListItem rows; Products is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class ProductList
    {
        public List<ProductListItem> Products { get; set; }
    }
}
