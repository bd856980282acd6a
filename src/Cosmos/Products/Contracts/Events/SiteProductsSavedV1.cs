/*
 * Event holding an id, timestamps and a ProductLink list that stays null unless assigned.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Events
{
    public class SiteProductsSavedV1
    {
        public Guid Id { get; set; }

        public List<ProductLink> Products { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }
    }
}
