/*
 * Turns a JSON request body into the SiteConfigPost subclass that its type property names.
 * ReadJson loads the object, requires a type key, gets an empty instance from PostTypeConverter
 * through CreateConfig, and lets the serializer populate it. Each parse or type failure surfaces
 * as an InvalidSiteConfigException subclass with a reason code, while writing is left to normal
 * serialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Cosmos.SiteConfig.Contracts.Post
{
    public class SiteConfigPostJsonConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(SiteConfigPost).IsAssignableFrom(objectType);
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

            // A JSON null body returns null instead of throwing, which leaves that case to the
            // caller.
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
                // Broken JSON, or a non-object token such as an array, is rethrown with the
                // original message and the InvalidModel reason.
                throw new InvalidSiteConfigException(ex.Message, ErrorDetailReason.InvalidModel, null, null);
            }

            if (jObject == null)
            {
                throw new InvalidSiteConfigException();
            }

            // This check matches exact keys only, so a key spelled "TYPE" counts as missing here.
            if (jObject["type"] == null && jObject["Type"] == null)
            {
                throw new MissingSiteConfigTypeException();
            }

            SiteConfigPost siteConfigPost = CreateConfig(jObject);
            serializer.Populate(jObject.CreateReader(), siteConfigPost);
            return siteConfigPost;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        private static SiteConfigPost CreateConfig(JObject jObject)
        {
            // For example, "kpi" parses to Kpi while ignoring case and yields a KpiSiteConfigPost.
            // "Foo" fails TryParse, and a JSON null value gives a null string that also fails.
            string configType = (string) jObject.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (Enum.TryParse(configType, true, out SiteConfigType type))
            {
                try
                {
                    return PostTypeConverter.ConfigTypeToType(type);
                }
                catch (ArgumentOutOfRangeException)
                {
                    // will be handled after the if/else
                }
            }

            throw new UnsupportedSiteConfigTypeException(configType);
        }
    }
}
