/*
 * A site summary whose DataMember names make "id", "name" and "type" the serialized keys instead
 * of the property names.
 */
using System;
using System.Runtime.Serialization;

namespace Cosmos.ExternalApi.Contracts.Get
{
    [DataContract]
    public class SiteListItem
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "type")]
        public SiteType Type { get; set; }
    }
}
