/*
 * Holds full Product objects; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class ProductsArray
    {
        public List<Product> Products { get; set; } = new List<Product>();
    }
}
