/*
 * Reads a saved-configuration event from JSON into the matching concrete subclass. ReadJson
 * buffers the whole object in a JObject and checks for a type property. CreateConfigSavedEvent
 * then builds an empty instance of the right subclass, and ReadJson populates it from the buffer.
 * Writing is switched off, so these events serialize with the default serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cosmos.SiteConfig.Contracts.Events
{
    public class ConfigSavedJsonConverter : JsonConverter
    {
	    public override bool CanWrite => false;

	    public override bool CanConvert(Type objectType)
        {
            return typeof(ConfigSaved).IsAssignableFrom(objectType);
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

            // A JSON null yields a null event rather than an exception.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jObject;
            // Parse errors, such as a reader positioned on an array instead of an object, surface
            // as InvalidSiteConfigException with the InvalidModel code.
            try
            {
                jObject = JObject.Load(reader);
            }
            catch (Exception ex)
            {
                throw new InvalidSiteConfigException(ex.Message, "InvalidModel", default(Guid?), null);
            }

            if (jObject == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // Only the exact names type and Type pass this check, although the lookup in
            // CreateConfigSavedEvent ignores case.
            if ((jObject["type"] ?? jObject["Type"]) == null)
            {
                throw new ArgumentNullException("ConfigSaved does not specify property 'Type'");
            }

            // Populate fills the already-created instance directly instead of resolving a
            // converter for it, so this converter is not re-entered; Type is get-only and comes
            // from the chosen subclass.
            ConfigSaved eventDto = CreateConfigSavedEvent(jObject);
            serializer.Populate(jObject.CreateReader(), eventDto);

            return eventDto;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
	        throw new NotImplementedException();
        }

        private static ConfigSaved CreateConfigSavedEvent(JObject jObject)
        {
            // Parsing ignores case and also accepts numeric strings, so the type values tolerance,
            // Tolerance and 3 all yield ToleranceConfigSaved.
            if (Enum.TryParse((string)jObject.GetValue("type", StringComparison.OrdinalIgnoreCase), true, out SiteConfigType type))
            {
                switch (type)
                {
                    case SiteConfigType.Kpi:
                        return new KpiConfigSaved();
                    case SiteConfigType.PlanTag:
                        return new PlanTagConfigSaved();
                    case SiteConfigType.Product:
                        return new ProductConfigSaved();
                    case SiteConfigType.HotGround:
                        return new HotGroundConfigSaved();
                    case SiteConfigType.BlastControl:
                        return new BlastControlConfigSaved();
                    case SiteConfigType.Device:
                        return new DeviceSiteConfigSaved();
                    case SiteConfigType.Spatial:
                        return new SpatialConfigSaved();
                    case SiteConfigType.Tolerance:
                        return new ToleranceConfigSaved();
                    case SiteConfigType.PointOfInterest:
                        return new PointOfInterestConfigSaved();
                    case SiteConfigType.Tadpole:
                        return new TadpoleConfigSaved();
                    case SiteConfigType.RequiredPlanDocumentation:
                        return new RequiredPlanDocumentationConfigSaved();
                }
            }

            // Unparsable names and parsed values without a case above, such as Unknown or 42, fall
            // back to UnknownConfigSaved, whose base fields are still populated.
            return new UnknownConfigSaved();
        }
    }
}
