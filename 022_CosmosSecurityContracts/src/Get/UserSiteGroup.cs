/*
 * A user's role on a named site group. The property-level DefaultIfNullConverter takes precedence
 * over the enum's own StringEnumConverter.
 */
using System;
using Newtonsoft.Json;
using Cosmos.Contracts.Api.Converter;

namespace Cosmos.Security.Contracts.Get {
  public class UserSiteGroup {
    public Guid Id { get; set; }
    public string Name { get; set; }

    [JsonConverter(typeof(DefaultIfNullConverter))]
    public ResourceRole Role { get; set; }
  }
}
