/*
 * A user's role on one site group, given by id only. StringEnumConverter writes the role by name,
 * such as "admin" rather than 2.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Cosmos.Security.Contracts.Events.Model
{
    public class UserSiteGroup
    {
        public Guid Id { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ResourceRole Role { get; set; }
    }
}
