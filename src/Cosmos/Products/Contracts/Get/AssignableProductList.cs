/*
 * Wraps assignable items; Products stays null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class AssignableProductList
    {
        public List<AssignableProductListItem> Products { get; set; }
    }
}
