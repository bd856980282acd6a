/*
 * Wraps ApplicationListItem entries in a list that is empty, not null, on a new instance.
 */
using System.Collections.Generic;

namespace Cosmos.Security.Contracts.Get
{
    public class ApplicationList
    {
        public List<ApplicationListItem> Applications { get; set; } = new List<ApplicationListItem>();
    }
}
