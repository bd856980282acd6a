/*
 * Site reference with a deletion flag and its variants; Variants is never null on construction.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class LinkedSite
    {
        public Guid Id { get; set; }
        public bool IsDeleted { get; set; }
        public List<LinkedSiteVariant> Variants { get; set; } = new List<LinkedSiteVariant>();
    }
}
