/*
 * Reads a JSON site configuration into the matching SiteConfig subclass. ReadJson loads the whole
 * object, requires a type key, gets an empty instance from CreateConfig and has the serializer
 * populate it. Unlike the Post converter, a type it cannot map yields UnknownSiteConfig rather
 * than an exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Cosmos.SiteConfig.Contracts.Get
{
    public class GetSiteConfigJsonConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Newtonsoft serializes SiteConfig objects normally and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(SiteConfig).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }

            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jObject;
            try
            {
                jObject = JObject.Load(reader);
            }
            catch (Exception ex)
            {
                throw new InvalidSiteConfigException(ex.Message, ErrorDetailReason.InvalidModel, null, null);
            }

            if (jObject == null)
            {
                throw new InvalidSiteConfigException();
            }

            // This check matches exact keys only: a key spelled "TYPE" is reported missing here,
            // even though CreateConfig would read it while ignoring case.
            if (jObject["type"] == null && jObject["Type"] == null)
            {
                throw new MissingSiteConfigTypeException();
            }

            SiteConfig siteConfig = CreateConfig(jObject);
            serializer.Populate(jObject.CreateReader(), siteConfig);
            return siteConfig;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        private static SiteConfig CreateConfig(JObject jObject)
        {
            // GetValue ignores case, and TryParse ignores case and also accepts numeric text, so
            // "kpi", "KPI" and a number all parse.
            var configType = (string)jObject.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (Enum.TryParse(configType, true, out SiteConfigType type))
            {
                try
                {
                    // Only ArgumentOutOfRangeException is caught; any other exception from the
                    // factory propagates.
                    return TypeConverter.ConfigTypeToType(type);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // will be handled after the if/else
                }
            }

            // ReadJson still populates this fallback instance from the JSON.
            return new UnknownSiteConfig();
        }
    }
}
