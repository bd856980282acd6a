/*
 * Wraps site list items. Sites has no initializer, so it starts null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cosmos.ExternalApi.Contracts.Get
{
    [DataContract]
    public class SiteList
    {
        [DataMember(Name = "sites")]
        public List<SiteListItem> Sites { get; set; }
    }
}
