/*
 * Wraps SiteListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteList
    {
        public List<SiteListItem> Sites { get; set; } = new List<SiteListItem>();
    }
}
