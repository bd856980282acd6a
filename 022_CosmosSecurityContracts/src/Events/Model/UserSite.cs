/*
 * A user's role on one site, given by site id only. StringEnumConverter writes the role by name,
 * such as "write" rather than 1.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Cosmos.Security.Contracts.Events.Model
{
    public class UserSite
    {
        public Guid Id { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ResourceRole Role { get; set; }
    }
}
