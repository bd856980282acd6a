/*
 * Variant reference inside a LinkedSite: an Id plus a deletion flag.
 */
using System;

namespace Cosmos.Products.Contracts.Get
{
    public class LinkedSiteVariant
    {
        public Guid Id { get; set; }
        public bool IsDeleted { get; set; }
    }
}
