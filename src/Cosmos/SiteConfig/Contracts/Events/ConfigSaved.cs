/*
 * Base for all saved-configuration events; when reading JSON, the attached converter picks the
 * concrete subclass from the type property.
 */
using System;
using Newtonsoft.Json;

namespace Cosmos.SiteConfig.Contracts.Events
{
    [JsonConverter(typeof(ConfigSavedJsonConverter))]
    public abstract class ConfigSaved
    {
        public abstract SiteConfigType Type { get; }

        public Guid SiteId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }
    }
}
