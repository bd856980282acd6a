/*
 * Wraps LinkedSite entries; Sites is null until assigned.
 */
using System.Collections.Generic;

namespace Cosmos.Products.Contracts.Get
{
    public class LinkedSitesArray
    {
        public List<LinkedSite> Sites { get; set; }
    }
}
