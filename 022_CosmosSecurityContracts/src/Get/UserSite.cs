/*
 * A user's role on a named site. The property-level DefaultIfNullConverter takes precedence over
 * the StringEnumConverter declared on ResourceRole.
 */
using System;
using Newtonsoft.Json;
using Cosmos.Contracts.Api.Converter;

namespace Cosmos.Security.Contracts.Get
{
    public class UserSite
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        [JsonConverter(typeof(DefaultIfNullConverter))]
        public ResourceRole Role { get; set; }
    }
}
