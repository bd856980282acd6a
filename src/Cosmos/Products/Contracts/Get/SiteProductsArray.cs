/*
 * Product list with a derived newest DateModified.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.Products.Contracts.Get
{
    public class SiteProductsArray
    {
        /// <summary>
        /// Worked out on each read. It is null when Products is null or empty; otherwise, for
        /// products modified at t1 and t2 with t1 &lt; t2, it gives t2.
        /// </summary>
        public DateTime? LatestDateModified
        {
            get
            {
                if (Products != null && Products.Any())
                {
                    return Products.Max(x => x.DateModified);
                }

                return null;
            }
        }

        public List<Product> Products { get; set; } = new List<Product>();
    }
}
