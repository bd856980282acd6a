/*
 * Wraps DomainListItem entries in a list that starts empty on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class DomainList
    {
        public List<DomainListItem> Domains { get; set; } = new List<DomainListItem>();
    }
}
