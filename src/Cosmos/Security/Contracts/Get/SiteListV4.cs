/*
 * Wraps SiteListItemV4 entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class SiteListV4
    {
        public List<SiteListItemV4> Sites { get; set; } = new List<SiteListItemV4>();
    }
}
