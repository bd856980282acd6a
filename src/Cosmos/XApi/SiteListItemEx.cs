using System;
using Cosmos.ExternalApi.Contracts.Get;

namespace Cosmos.XApi
{
    /// <summary>
    /// A site offered for export, with whether it is no Control site (its plans then take no
    /// loading rules, tolerances, deck actuals or tie-up).
    /// </summary>
    public class SiteListItemEx
    {
        public SiteListItemEx(SiteListItem site, bool notControlLite)
        {
            Id = site.Id;
            Name = site.Name;
            IsNotControl = notControlLite;
        }

        public Guid Id { get; }

        public string Name { get; }

        public bool IsNotControl { get; }
    }
}
