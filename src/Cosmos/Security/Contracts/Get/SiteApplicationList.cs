/*
 * Wraps SiteApplicationListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteApplicationList
    {
        public List<SiteApplicationListItem> Applications { get; set; } = new List<SiteApplicationListItem>();
    }
}
